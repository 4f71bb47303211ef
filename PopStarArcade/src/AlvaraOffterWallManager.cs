/*
 * Keeps one shared instance that turns a status string into the hidestatus flag and starts the
 * offer-wall managers it names. Start publishes the instance and calls FileData.loadFile.
 * getOffterWallStatus splits the string on '-'. A first field of "1" sets hidestatus and sends the
 * comma-separated names in the second field to judgeOffterWall.
 */
using UnityEngine;
using System;

public class AlvaraOffterWallManager : MonoBehaviour {
	
	
	/// <summary>
	/// Assigned in Start, so components reading it during their own Start depend on this Start
	/// running first.
	/// </summary>
	public static AlvaraOffterWallManager instance;
	[HideInInspector] public bool hidestatus;
	[HideInInspector] public string[] offterwalls;
	// Use this for initialization
	void Start () {
		instance = this;
		FileData.loadFile();
	}
	
	
	void getOffterWallStatus(string statustr)
	{
		Logger.Log("----------------"+ statustr);
		// For example, "1-duomeng,youmi" gives ["1", "duomeng,youmi"], and the second part later
		// splits into two wall names.
		string[] statuss = statustr.Split('-');
		if(statuss != null && statuss.Length > 0)
		{
			if (statuss[0]=="1" || statuss[0].Equals("1"))
			{
				hidestatus = true;
				string offterWallsAll = statuss[1];
				if (offterWallsAll != null)
				{
					offterwalls = offterWallsAll.Split(',');
					judgeOffterWall(offterwalls);
				}
			}
			else
			{
				// Any first field other than "1" clears the flag and leaves offterwalls unchanged.
				hidestatus = false;
			}
		}
	}
	
	//进行墙的初始化
	void judgeOffterWall(string[] offterwalls)
	{
		Logger.Log("----------------offterWall init");
		// Names are matched exactly, so unknown names are skipped, and a repeated name runs that
		// manager's init again.
		foreach(string offterwall in offterwalls)
		{
			if(offterwall == "duomeng")
			{
				DMOfferWallManagerUnity.instance.offerwallInit();
				DMOfferWallManagerUnity.isActive = true;
			}
			else if(offterwall == "dianru")
			{
				DianRuManagerUnity.instance.offerwallInit();
				DianRuManagerUnity.isActive = true;
			}
			else if(offterwall == "limei")
			{
				LimeiManagerUnity.instance.offerwallInit();
				LimeiManagerUnity.isActive = true;
			}
			else if(offterwall == "youmi")
			{
				YouMiManagerUnity.instance.offerwallInit();
				YouMiManagerUnity.isActive = true;
			}
			else if(offterwall == "wanpu")
			{
				WapsManagerUnity.instance.offerwallInit();
				WapsManagerUnity.isActive = true;
			}
		}
	}
}
