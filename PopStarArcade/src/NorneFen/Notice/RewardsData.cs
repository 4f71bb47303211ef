/*
 * Holds one notice record: its id, body text and title.
 */
using UnityEngine;


namespace NorneFen.Notice
{
    public class RewardsData
    {
		public string noticeId;
        public string content;
        public string title;
	}
}
