/*
 * Wraps ImmobManager for four ad slots that use this GameObject's name as their callback target,
 * and turns wall scores into saved coins. offerwallInit registers all four slots and shows the
 * interstitial straight away. RequestImmobView asks for the wall and sets AdType to 2, so the
 * ready callback checks, places and displays the wall. A score-query reply stores the score in
 * coinnum and asks to subtract it. When the subtract reply reports status 1, coinnum is added to
 * FileData.coinstring and saved.
 */
using UnityEngine;

public class LimeiManagerUnity : MonoBehaviour {
	
	/// <summary>
	/// Slot names passed to each ImmobManager call to choose which of the four views is meant.
	/// </summary>
	static private string Banner = "Banner";
	static private string AdWall = "AdWall";
	static private string FullScreen = "FullScreen";
	static private string Interstitial = "Interstitial";

	static private string BannerAdId = "YOUR_LIMEI_BANNER_AD_ID";
	static private string AdWallAdId = "YOUR_LIMEI_ADWALL_AD_ID";
	static private string FullScreenAdId = "YOUR_LIMEI_FULLSCREEN_AD_ID";	
	static private string InterstitialAdId = "YOUR_LIMEI_INTERSTITIAL_AD_ID";

    public static LimeiManagerUnity instance;

    public static bool isActive;

	string labelString = "Click The Button";
	/// <summary>
	/// Selects the slot ImmobViewDidReceiveAd checks: 1 banner, 2 wall, 3 full screen. With 4 or
	/// the starting 0 nothing is checked, so adready stays 0.
	/// </summary>
	int AdType ;

	int coinnum;

	void Start()
	{
		instance = this;
	}

	public void offerwallInit()
	{
		ImmobManager.InitializeImmob(BannerAdId, gameObject.name, null, Banner);
		ImmobManager.InitializeImmob(AdWallAdId, gameObject.name, null, AdWall);
		ImmobManager.InitializeImmob(FullScreenAdId, gameObject.name, null, FullScreen);
		ImmobManager.InitializeImmob(InterstitialAdId, gameObject.name, null, Interstitial);

		ImmobManager.RequestImmobView(Interstitial);
		ImmobManager.ImmobAddAdViewOntoParentView(Interstitial, 0, 0);

	}

	public void RequestImmobView()
	{
		AdType = 2;

		ImmobManager.RequestImmobView(AdWall);
		ImmobManager.ImmobGetUDID(AdWall);

	}

	public void ImmobScoreQuery()
	{
		ImmobManager.ImmobScoreQuery(AdWallAdId, null, AdWall);
	}

	public void ImmobScoreSubstract(int score)
	{
		ImmobManager.ImmobScoreSubstract(score, AdWallAdId, null, AdWall);
	}

	public void ImmobViewDidReceiveAd(string adunitID)
	{
		labelString = "done";
		
		int adready = 0;

		switch (AdType) 
		{

		case 1:
			adready = ImmobManager.ImmobGetIsAdReady(Banner);
			break;

		case 2:
			adready = ImmobManager.ImmobGetIsAdReady(AdWall);
			break;

		case 3:
			adready = ImmobManager.ImmobGetIsAdReady(FullScreen);
			break;

		case 4:
			break;
		}

		
		
		// Only a ready value of exactly 1 places and displays the view.
		if (adready == 1)
		{
			labelString = "Ad Ready " + adunitID;

			switch (AdType) 
			{
				
			case 1:
				ImmobManager.ImmobAddAdViewOntoParentView(Banner, 0, 0);
				ImmobManager.DisplayImmobView(Banner); 
				break;
				
			case 2:
				ImmobManager.ImmobAddAdViewOntoParentView(AdWall, 0, 0);
				ImmobManager.DisplayImmobView(AdWall); 
				break;
				
			case 3:
				ImmobManager.ImmobAddAdViewOntoParentView(FullScreen, 0, 0);
				ImmobManager.DisplayImmobView(FullScreen); 
				break;
				
			case 4:
				break;
			}

		}
		else
		{
			labelString = "Ad Not Ready";
		}
	}
	
	public void ImmobOnDismissScreen(string adunitID)
	{
		labelString = "ImmobOnDismissScreen " + adunitID;
	}

	public void ImmobViewQueryScore(string adInfo)
	{
		
		// Only the first comma-separated field is used; for "30,x" coinnum becomes 30 and 30 is
		// requested for subtraction, while a non-numeric field throws in int.Parse.
		string[] strs = adInfo.Split(',');
		string point = strs[0];
                coinnum = int.Parse(point);
		
		
		Logger.Log("limei-------ImmobScoreQuery------ back -----------");
		ImmobScoreSubstract(int.Parse(point));
		
		labelString =  "Current Score: " + point;

	}
	
	public void ImmobViewReduceScore(string adInfo)
	{
		
		string[] strs = adInfo.Split(',');
		string state = strs[0];
		int result = 0;
		int.TryParse(state,out result);
		
		Logger.Log("limei-------ImmobViewReduceScore-----------------" + adInfo);
		// The amount credited is coinnum from the latest query reply, not a value carried in this
		// reply.
		if (result == 1)
		{
			labelString = "Reduce Score Success";
			FileData.coinstring = ((int.Parse(FileData.coinstring))+coinnum).ToString();
			
			FileData.saveFile();
		}
		else
		{
			labelString = "Reduce Score Fail";	
		}
		
	}
}
