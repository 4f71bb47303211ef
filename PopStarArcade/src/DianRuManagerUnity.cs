/*
 * Receives score query and spend results and credits the score to FileData. A query result above
 * zero calls DSpendPoint with one less than the score. A later successful spend adds that stored
 * value plus one, so the full score is credited: "7" stores 6 and then credits 7.
 */
using UnityEngine;

public class DianRuManagerUnity : MonoBehaviour
{
    static private string appid ="YOUR_DIANRU_APP_ID"; 
    public static DianRuManagerUnity   instance;

    public static bool isActive;

    [HideInInspector]
    public int cionnum;

    void Start()
    {
        instance = this;  
    }

    public void offerwallInit()
    {
    }

    public void DisplayDianRuAdWall()
    {       
    }

    public void DQueryPoint()
    {
    }

    public void DSpendPoint(int cionnum)
    {
        this.cionnum = cionnum;
    }

    public void didReceiveGetScoreResult(string point)
    {
        Logger.Log("dianru-----------didReceiveGetScoreResult-----huidiao------------"+point);

        // Null or "0" skips spending, and text that is not a number throws in int.Parse.
        if(point != null && point != "0")
        {
            DSpendPoint(int.Parse(point)-1);
        }
    }
    
    public void didReceiveSpendScoreResult(string issuccess)
    {
        Logger.Log("dianru-----------didReceiveSpendScoreResult-----huidiao------------"+issuccess);

        // Only the exact string "true" counts as success.
        if (issuccess == "true")
        {
            FileData.coinstring = ((int.Parse(FileData.coinstring))+cionnum+1).ToString();
            FileData.saveFile();
        }  
    }
}
