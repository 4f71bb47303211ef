/*
 * Shows the pending coin balance from FileData and asks every active offer-wall manager for its
 * points, once at start and then every 30 seconds. On click it moves the pending coins into the
 * game's coin item. Queries run only when OffterWallManagerPlugin reports a connection, and the
 * managers' reply callbacks add the points to FileData.coinstring.
 */
using UnityEngine;
using System.Collections;
using PopStarArcade;
using NorneFen;
using System.Collections.Generic;


public class GetCion :  MonoBehaviour {

	public UILabel offerwallCionNum;

	private float f_time = 0.0f;

	// Use this for initialization
	void Start () {

		offerwallCionNum.text = FileData.coinstring;

		StartCoroutine(getCoinNum());
	}

	/// <summary>
	/// 领取游戏币
	/// </summary>
	void OnClick()
	{
		ItemTemplate template = ItemManager.instance.GetRandomItemTemplate(ItemType.Coin);
		int num = ItemManager.instance.CountItem(template);

		// Pending coins are added to the current coin item count before the balance is reset to
		// "0" and saved, so each coin is claimed once.
		ItemManager.instance.SetItemCount(template, int.Parse(FileData.coinstring) + num);

		FileData.coinstring = "0";
		FileData.saveFile();
	}

	void Update()
	{
		f_time += Time.deltaTime;
		// Frame time accumulates until 30 seconds have passed, then the timer restarts from zero.
		if(f_time >= 30.0f )
		{  
			StartCoroutine(getCoinNum());
			f_time = 0;
		}
	}

	/// <summary>
	/// 领取游戏里面的游戏币 的值
	/// </summary>
	IEnumerator  getCoinNum()
	{
		bool isconnection = OffterWallManagerPlugin.isConnectionInternet();
		Logger.Log("isconnection : "+isconnection);
		if(isconnection)
		{
			Logger.Log("Get Coin.......");

			if(DianRuManagerUnity.isActive)
			{
				Logger.Log("DianRuManagerUnity.......");
				DianRuManagerUnity.instance.DQueryPoint();
			}
			
			if(DMOfferWallManagerUnity.isActive)
			{
				Logger.Log("DMOfferWallManagerUnity.......");
				DMOfferWallManagerUnity.instance.CheckPoint();
			}
			
			if(LimeiManagerUnity.isActive)
			{
				Logger.Log("LimeiManagerUnity.......");
				LimeiManagerUnity.instance.ImmobScoreQuery();
			}
			if(YouMiManagerUnity.isActive)
			{
				Logger.Log("YouMiManagerUnity.......");
				YouMiManagerUnity.instance.QueryPoint();
			}
			
			if(WapsManagerUnity.isActive)
			{
				Logger.Log("WapsManagerUnity.......");
				WapsManagerPlugin.getPointsAction();
			}

			// The label is set before the one-second wait, so replies arriving during the wait
			// appear at the next poll; the balance is saved after the wait.
			offerwallCionNum.text = FileData.coinstring;
			yield return new WaitForSeconds(1);

			Logger.Log("FileData.coinstring  :  "+FileData.coinstring);
			FileData.saveFile();
		}
	}

}
