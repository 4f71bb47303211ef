/*
 * Holds the static instance and isActive flag that GetCion and ControlOffterWall read; SpendPoint
 * only stores its argument in cionnum.
 */
using UnityEngine;

public class YouMiManagerUnity : MonoBehaviour {

    	string appid = "YOUR_YOUMI_APP_ID";
	    string appkey = "YOUR_YOUMI_APP_KEY";
	
	[HideInInspector]
	public int cionnum;

    public static bool isActive;

    public static YouMiManagerUnity instance = null;

    void Start()
    {
        instance = this;

    }

    public void offerwallInit()
    {
    }

    public void OpenWall()
    {
    }

    public void QueryPoint()
    {
    }

    public void SpendPoint(int connum)
    {
        cionnum = connum;
    }

	
}
