/*
 * Dialog holding a rank. Setting invitation stores the value and publishes the change through
 * UpdateData under the key "invitation".
 */
using UnityEngine;

using NorneFen;
using NorneFen.UI;
using NorneFen.Network;

namespace PopStarArcade
{
public class UIDlgRanking : UIDialogBase {
	public Rank rank;
	private bool mInvitation;

	[DataObservable]
	public bool invitation
	{
		get { return mInvitation; }
		set
		{
			mInvitation = value;
			UpdateData("invitation", value);
		}
	}
}
}
