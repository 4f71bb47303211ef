/*
 * Reads an advertising state and banner timings from AlvaraHelper in Awake, then cycles a banner
 * and credits wall points to FileData. Flag 1 or 3 opens the banner one second after Start.
 * openBaner and closeBanner schedule each other, so the banner stays up for hide_time seconds and
 * down for show_time seconds. getIsActive sets isActive for flag 2 or 3.
 */
using UnityEngine;

public class WapsManagerUnity : MonoBehaviour {

	public static bool isActive;

	public static int flag ;
    public static WapsManagerUnity instance = null;

    float show_time = 5;
    float hide_time = 60;

    private bool status;

    void Awake()
    {
        flag = AlvaraHelper.GetAdvState();
        
		show_time = AlvaraHelper.GetAdvDuration();
        hide_time =  AlvaraHelper.GetAdvFrequency();
		Logger.Log("flag is "+flag);
    }

	void Start () {
        instance = this;

    	if (flag == 1 || flag == 3)
		{
			Logger.Log("flag is ---------"+flag);
 			Invoke ("openBaner",1f);
		}
	}

    public void offerwallInit()
    {
        WapsManagerPlugin.init();
    }

	public static void getIsActive()
	{
		if (flag == 2 || flag == 3) {

						isActive = true;
				}
	}
	
	
	private void updatePoints(string str) {
		
		// Expects text such as "x:25"; the field after the first colon is added to the balance and
		// saved, then that amount is spent on the wall.
		string[] strs = str.Split (':');
		
		if (strs != null && strs.Length>1)
		{
			FileData.coinstring = ((int.Parse(FileData.coinstring))+int.Parse(strs[1])).ToString();
			FileData.saveFile();
			WapsManagerPlugin.spendPointsAction(int.Parse(strs[1]));
		}
        
	}
	
	void openBaner()
	{
		Logger.Log("---------openBaner");
        WapsManagerPlugin.showBanner();
        Invoke ("closeBanner",hide_time);
	}
	void closeBanner()
	{
		Logger.Log("---------closeBanner");
        WapsManagerPlugin.closeBanner();
        Invoke ("openBaner",show_time);
	}


}
