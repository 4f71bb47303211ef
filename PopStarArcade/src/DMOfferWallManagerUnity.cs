/*
 * Receives point-check and consume replies as comma-separated strings and turns consumed points
 * into saved coins. instance is assigned in Start, so callers such as ControlOffterWall and
 * GetCion need this component to have started first. A check reply computes the unspent points and
 * passes them to ConsumeWithPoint. A consume reply with status 1 adds its consumed count to
 * FileData.coinstring and saves the file; every other status only resets cionnum to zero.
 */
using UnityEngine;
using System;

public class DMOfferWallManagerUnity : MonoBehaviour {
	
	private static string OfferWall="OfferWall"; 
	private static string PublisherId="YOUR_DOMOB_PUBLISHER_ID";

    /// <summary>
    /// Holds whichever component ran Start last and is null until one has.
    /// </summary>
    public static DMOfferWallManagerUnity instance;
	
	[HideInInspector]
	public int cionnum;

    /// <summary>
    /// Read by GetCion to decide whether to poll this wall; nothing in this class assigns it.
    /// </summary>
    public static bool isActive;

	void Start()
	{
		instance = this;
	}

    public void offerwallInit()
    {
    }
    
    public void ConsumeWithPoint(int coinnum)
    {
    }
    
    public void CheckPoint()
    {
    }
    
    public void DisplayDMOfferWall()
    {
    }

    /// <summary>
    /// Return a string containing user's total integral and Consumed integral
    /// </summary>
    /// <param name="adInfo">"100,20"</param>
    public void offerWallDidFinishCheckPointWithTotalPoint(string adInfo)
    {
        // The reply needs at least two comma-separated fields, and a field that is not a number
        // parses as 0.
        string[] strs = adInfo.Split(',');
        int totalPoint = 0;
        int consumed = 0;
        int.TryParse(strs[0], out totalPoint);
        int.TryParse(strs[1], out consumed);
        // For "100,20" this gives 100 - 20 = 80, the points still unspent.
        int point = totalPoint - consumed;

        Logger.Log("Point:"+point);

        Logger.Log("duomeng-------offerWallDidFinishCheckPointWithTotalPoint-----chaxu back------------"+ adInfo);


        ConsumeWithPoint(point);

    }

    /// <summary>
    /// Return a string containing error message when something is wrong with the check Point request
    /// </summary>
    /// <param name="error">Error message is string in NSError</param>
    public void offerWallDidFailCheckPointWithError(string error)
    {
        Logger.Log("check point :"+error);
    }

    /// <summary>
    /// Return a string containing   The status code after consume, consumed points and lefting points
    /// integral consumed successfully:status:1   totalPoint:40  consumed:20  
    /// Present a alert to user consume  integral successfully
    /// not enough point:status:2   totalPoint:40  consumed:20  
    /// Present a alert to user don't have enough point which need to consume
    /// unkonwn error:status:0   totalPoint:40  consumed:20  
    /// Prsent a alert to user unknown error occurs
    /// </summary>
    /// <param name="adInfo">user has finished a consume  point request</param>
    public void offerWallDidFinishConsumePointWithStatusCode(string adInfo)
    {

        string[] strs = adInfo.Split(',');
        int state = 0;
        int totalPoint = 0;
        int consumed = 0;
        // Fields are status, total and consumed; for "1,40,20" the status is 1 and 20 points are
        // credited.
        int.TryParse(strs[0], out state);
        int.TryParse(strs[1], out totalPoint);
        int.TryParse(strs[2], out consumed);
        Logger.Log("state:" + state + " totalPoint:" + totalPoint + " consumed:" + consumed);
        Logger.Log("duomeng-------offerWallDidFinishConsumePointWithStatusCode-------xiaohao back----------" + adInfo);

        switch (state)
        {
            case 1:
                cionnum = consumed;
                ConsumeWithPoint(cionnum);
			// The balance is kept as text, so it is parsed, increased and written back; a stored
			// "5" plus 20 becomes "25" and is saved at once.
			FileData.coinstring = ((int.Parse(FileData.coinstring))+cionnum).ToString();
			FileData.saveFile();
                Logger.Log("consume sucess!");
                break;
            case 2:
			cionnum = 0;
                Logger.Log("not enough point!");
                break;
            default:
		        cionnum = 0;
                Logger.Log("consume unknow error!");
                break;
        }
    }

    /// <summary>
    /// Return a string containing error message when something is wrong with the consume Point request
    /// </summary>
    /// <param name="error">Error message is string in NSError </param>
    public void offerWallDidFailConsumePointWithError(string error)
    {
        Logger.Log("consume point:"+error);
    }


    
}
