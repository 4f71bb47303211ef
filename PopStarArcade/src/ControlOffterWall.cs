/*
 * Looks up the wall identifier stored at slot index in
 * AlvaraOffterWallManager.instance.offterwalls, opens the matching manager's wall, and records the
 * click with AlvaraHelper.
 */
using UnityEngine;

public class ControlOffterWall : MonoBehaviour {

	public int index;
	void OnClick()
	{
		string[] offers = AlvaraOffterWallManager.instance.offterwalls;
		Logger.Log("offterwalls : "+offers);
		if (offers[index] == "duomeng")
		{     
			DMOfferWallManagerUnity.instance.DisplayDMOfferWall();
		}
		else if(offers[index] == "dianru")
		{
			DianRuManagerUnity.instance.DisplayDianRuAdWall();
		}
		else if(offers[index] == "limei")
		{
			LimeiManagerUnity.instance.RequestImmobView();
		}
		else if(offers[index] == "youmi")
		{
			YouMiManagerUnity.instance.OpenWall();
		}
		else if(offers[index] == "wanpu")
		{
			WapsManagerPlugin.offerShowAction();
		}

		// The slot is reported one-based, so index 0 is sent as "1"; an identifier matching no
		// branch opens nothing but is still recorded.
		AlvaraHelper.TD_Event_OfferWallCount((index+1)+string.Empty,offers[index]);
	}
}
