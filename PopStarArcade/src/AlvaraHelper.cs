/*
 * Bridges the game and a Java plugin class on Android. Static methods call a named static Java
 * method through AndroidJavaClass, and public instance methods take the plugin's replies as single
 * strings, often '|'-separated fields that are split and parsed here. A purchase goes like this:
 * buyProduct or BuyGold asks the plugin to pay, then U3dPayInfoCallBack or PurchaseCallBack hands
 * the product to BillingManager and re-enables the purchase dialog's input. Start fills two tables
 * keyed by product id that the purchase path reads, so it must run before any purchase. Static
 * flags hold the billboard state the plugin reports, and the sound replies store a flag in
 * PlayerPrefs.
 */
using UnityEngine;
using NorneFen.SNS;
using PopStarArcade;
using NorneFen;
using System.Collections.Generic;
using System;
using NorneFen.Billing;
using NorneFen.FX;
using NorneFen.UI;

// Alvara SDK Plugin .
public class AlvaraHelper : MonoBehaviour
{
	/// <summary>
	/// Java class that every plugin call resolves; AndroidPlugin and AndroidPluginReturnString open
	/// a new AndroidJavaClass for it on each call and dispose it afterwards.
	/// </summary>
	private const string SDK_JAVA_CLASS = "com.alvara.U3Dhelper.U3dPlugin";

	/// <summary>
	/// Assigned in Start, so it stays null until this component has started.
	/// </summary>
	public static AlvaraHelper Instance;

	/// <summary>
	/// Price per product id, filled in Start. buyProduct and PurchaseCallBack read it with
	/// TryGetValue, so an unknown id gives 0.
	/// </summary>
	private static Dictionary<string, double> currencyAmount;

	/// <summary>
	/// Coin count per product id, with the same keys as currencyAmount.
	/// </summary>
	private static Dictionary<string, double> virtualCurrencyAmount;
		
	/// <summary>
	/// Label written by buyProduct from the price; for example, price 2 gives "2元计费点".
	/// </summary>
	public static string currentProduct;
	
	private static string mOrderId;
	
	private static string mChannel = "unknow";

	/// <summary>
	/// PlayerPrefs key under which SetMusicEnable and U3dgetMusicCallBack store a 0 or 1 value.
	/// </summary>
	private static string hasGetCMCCSound = "hasGetCMCCSound";

	/// <summary>
	/// Billboard state flags. Only U3DISBillboardCallBack and U3DShowBillboard write them.
	/// </summary>
	public static bool u3DBillboardIsOn = false;
	public static bool u3dIsBillboardPage = false; 
	
	//是否是后台模板显示广告牌
	public static bool u3dBillboardFromFWQ = false;

	public static bool u3dBillboardCallBack = false;

	private static Dictionary<string, int> hm;

	private static Dictionary<string, int> hn;

	/// <summary>
	/// Builds both tables anew each time. Dictionary.Add throws on a duplicate id, so each id must
	/// appear once. For example, the id ending in .3 costs 6 and gives 108 coins.
	/// </summary>
	void Start ()
	{
		
		Instance = this;

		currencyAmount = new Dictionary<string, double>();
		virtualCurrencyAmount = new Dictionary<string,double>();
		currencyAmount.Add("com.popstar2.psaitem.coin.1", 2);
		currencyAmount.Add("com.popstar2.psaitem.coin.2", 4);
		currencyAmount.Add("com.popstar2.psaitem.coin.3", 6);
		currencyAmount.Add("com.popstar2.psaitem.coin.4", 10);
		currencyAmount.Add("com.popstar2.psaitem.coin.5", 20);
		currencyAmount.Add("com.popstar2.psaitem.coin.6", 30);
		
		virtualCurrencyAmount.Add("com.popstar2.psaitem.coin.1", 30);
		virtualCurrencyAmount.Add("com.popstar2.psaitem.coin.2", 66);
		virtualCurrencyAmount.Add("com.popstar2.psaitem.coin.3", 108);
		virtualCurrencyAmount.Add("com.popstar2.psaitem.coin.4", 195);
		virtualCurrencyAmount.Add("com.popstar2.psaitem.coin.5", 420);
		virtualCurrencyAmount.Add("com.popstar2.psaitem.coin.6", 675);
	}

	/// <summary>
	/// Disables the purchase dialog's input, which stays off until a pay reply re-enables it, then
	/// asks the plugin to pay. It reads currencyAmount, so Start must already have run. Afterwards
	/// it asks the plugin for the mute state, and the answer comes back through
	/// U3dgetMusicCallBack.
	/// </summary>
	public static void buyProduct(string ProductID)
	{
		LockingOrReleaseOperation(false);
		//为了准备查钱运算
		double dollar;
		currencyAmount.TryGetValue(ProductID, out dollar);
		
		double virtualCurrency;
		virtualCurrencyAmount.TryGetValue(ProductID,out virtualCurrency);

		// An unknown id leaves dollar at 0, so the label becomes "0元计费点".
		currentProduct = dollar.ToString() + "元计费点";
		AndroidPlugin("U3dPay", ProductID);

		GetMute ();
	}

	private void TestCallBack(string str)
	{
		Logger.Log("XXXX:"+str);
	}
	
	public static void AndoirdCall(string funcName, params System.Object[] obj)
	{
	}
	
	/// <summary>
	/// Calls a static Java method that returns a string. Any exception is logged and an empty
	/// string is returned, so callers cannot tell a failed call from an empty answer.
	/// </summary>
	public static string AndroidPluginReturnString(string funcName, params System.Object[] obj)
	{
		try
		{
			using (AndroidJavaClass jcarsdk = new AndroidJavaClass(SDK_JAVA_CLASS))
				return jcarsdk.CallStatic<string>(funcName, obj);
		}
		catch (Exception e)
		{
			Logger.Log( e.Message);
		}
		return string.Empty;
	}
	
	//QQ登录
	public static void QQLogin()
	{
		AndroidPlugin("QQLogin");
	}
	
	//微信登录
	public static void WeiXiLogin()
	{
		AndroidPlugin("WeiXiLogin");
	}
	
	//获取机型
	public static string GetModel()
	{
		return AndroidPluginReturnString("GetModel");
	}

	//获取手机识别码
	public static string GetDevice()
	{
		return AndroidPluginReturnString("GetDevice");
	}
	
	//邀请好友
	public static void Invite()
	{
		AndroidPlugin("Invite");
	}
	
	//分享给微信好友
	public static void ShareToFriends(string path, int shareType)
	{
		AndroidPlugin("ShareToFriends", path, shareType);
	}
	
	//分享到微信朋友圈
	public static void ShareToFriendsCircle(string path, int shareType)
	{
		AndroidPlugin("ShareToFriendsCircle", path, shareType);
	}
	
	//返回主菜单
	public static void ReturnTitleScenesCallBack(string str)
	{
		Debug.Log("XXXXXXXX" + str);
		// Clears LoginManager's login when the plugin reports a return to the title screen.
		LoginManager.instance.ClearLogin();
		Logger.Log("AlvaraHelper.ReturnTitleScenesCallBack() info : " + str);
	}
	
	//礼物
	public static void SendToFriends(string openID)
	{
		AndroidPlugin("SendToFriends", openID);
	}
	
	public static void LogOut()
	{
		AndroidPlugin("LogOut");
	}
	
	public static bool IsNetWork()
	{
		// Checks only Unity's reachability flag, not whether any server answers.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("not Network");
			return false;
		}
		return true;
	}
	
	public void GetUserInfoCallBack(string userInfo)
	{
		Debug.Log("GetUserInfoCallBack:" + userInfo);
		// Passes the raw user-info JSON on to SNSApi.InitUserInfo. If SNSManager or its api is not
		// there yet, the info is dropped silently.
		if (SNSManager.instance != null)
		{
			Debug.Log("SNSManager.instance not null");	
			if (SNSManager.instance.api != null)
			{
				Debug.Log("SNSManager.instance not null");
				SNSManager.instance.api.InitUserInfo(userInfo);
			}
		}
		Debug.Log("GetUserInfoCallBack finish");
	}

	public void ShareCallBack(string str)
	{
		Debug.Log("XXXXX:" + str);
		UIDlgCommon dlg = PopStarArcade.UIManager.instance.OpenDialog<UIDlgCommon>(DialogType.Common);
		dlg.title = string.Empty;
		dlg.showCloseButton = false;
		// The plugin's reply is appended to "Message/" to form the dialog text.
		dlg.text = "Message/" + str;
		dlg.AddLabelButton("Button/OK", true, null);
	}

	public void CDKeyCallBack(string coinsInfo)
	{
		Logger.Log("Enter into Unity CDKeyCallBack");
		// Expects "type|count". For example, "2|50" adds 50 diamonds through
		// UIDlgExchangeCode.cdKey, type 1 adds coins, and any other type changes nothing. Fewer
		// than two fields, or fields that are not numbers, make this throw before anything is
		// added.
		string[] infoArray = coinsInfo.Split('|');
		int coinType = int.Parse(infoArray[0]);
		int coinsCount = int.Parse(infoArray[1]);
		Logger.Log("Enter into Unity CDKeyCallBack coinsInfo is :"+coinsInfo);
		Logger.Log("Enter into Unity CDKeyCallBack coinsType is :"+coinType);
		Logger.Log("Enter into Unity CDKeyCallBack coinsCount is :"+coinsCount);
		if(coinType == 1)
		{
			//奖励软妹币
			UIDlgExchangeCode.cdKey.AddExchangeCoin(coinsCount);
		}else if (coinType == 2)
		{
			//奖励 星钻
			UIDlgExchangeCode.cdKey.AddExchangeDiamond(coinsCount);
		}
	}

	public void PurchaseCallBack(string productID)
	{
		// Reply "0" and reply "1" only release the dialog. Any other string is taken as a product
		// id: its price goes out as a statistics event (the id ending in .4 sends "10￥") and
		// BillingManager is told the product was bought. The input is re-enabled in every case.
		Logger.Log("PurchaseCallBack="+productID);
		if (productID == "0")
		{
		}
		else if(productID == "1")
		{//元宝计费点
			
		}else {
			string orderId = null;
			string iccId = null;
			string goodId = null;
			string goodName = null;
			string uuid = null;
			string payType = null;
			double money = 0 ;
			currencyAmount.TryGetValue(productID, out money);
			double virtualCurrency ;
			virtualCurrencyAmount.TryGetValue(productID,out virtualCurrency);
			
			string str_ = money + "￥";
			EventCount(str_);

			ManagerBase<BillingManager>.instance.OnProductPurchased(productID);
		}
		
		LockingOrReleaseOperation(true);
	}
	
	public void OnErrorInvitation()
	{
		UIDlgCommon error = PopStarArcade.UIManager.instance.OpenErrorDialog();
		error.title = "Dialog/Error/Invitation/Title";
		error.text = "Dialog/Error/Invitation/Content";
	}
	
	//功能测试回调
	public void Test()
	{
		// Sends an upload with all eight fields empty.
		PHUploadPurchaseStar.instance.RequestUploadPurchaseStar(string.Empty,
		                                                        string.Empty,
		                                                        string.Empty,
		                                                        string.Empty,
		                                                        string.Empty,
		                                                        string.Empty,
		                                                        string.Empty,
		                                                        string.Empty);
	}
	
	//上传统计数值
	public void PurchaseSuccessCallBack(string productInfo)
	{
		// Expects eight '|'-separated fields in the order orderId, iccId, goodId, goodName, uuid,
		// payType, cash, version, and uploads them in that same order. Fewer fields throw
		// IndexOutOfRangeException, and any extra fields are ignored.
		Logger.Log("XXXXXX PurchaseSuccess Data From Java: "+ productInfo);
		string[] str=productInfo.Split('|');
		
		string orderId=str[0];
		string iccId=str[1];
		string goodId=str[2];
		string goodName=str[3];
		string uuid=str[4];
		string payType=str[5];
		string cash=str[6];
		string version=str[7];
		
		//测试
		Logger.Log("XXXXXX PurchaseSuccess: "+orderId+" , "+iccId+" , "+goodId+" , "+goodName+" , "+uuid+" , "+payType+" , "+cash+" , "+version);
		
		PHUploadPurchaseStar.instance.RequestUploadPurchaseStar(orderId,
		                                                        iccId,
		                                                        goodId,
		                                                        goodName,
		                                                        uuid,
		                                                        payType,
		                                                        cash,
		                                                        version);
	}
	
	//微信QQ没安装弹出
	public void NotInstallApplicationCallBack(string str)
	{
		// Clears the login first. Only "QQ" or "WeChat" opens an error dialog; any other string
		// just clears the login.
		LoginManager.instance.ClearLogin();
		Logger.Log("NotInstallApplicationCallBack XXXXXXX" + str);
		if(str == "QQ")
		{
			UIDlgCommon QQNotInstalled =  PopStarArcade.UIManager.instance.OpenErrorDialog();
			QQNotInstalled.title = "Dialog/Error/QQInstall/Title";
			QQNotInstalled.text = "Dialog/Error/QQInstall/Content";
		}else if(str =="WeChat"){
			UIDlgCommon QQNotInstalled =  PopStarArcade.UIManager.instance.OpenErrorDialog();
			QQNotInstalled.title = "Dialog/Error/WeChatInstall/Title";
			QQNotInstalled.text = "Dialog/Error/WeChatInstall/Content";
		}
	}
	
	public void handleFunction(String func)
	{
		Logger.Log("handleFunction="+func);
		// Only "finishGameExit" does anything; every other name is logged and ignored.
		switch(func)
		{
		case "finishGameExit":
			finishGameExit();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The three overloads send one, two or three strings to the same plugin method name. Unity
	/// matches the Java method by the number and types of the arguments.
	/// </summary>
	public static void EventCount(string eventId)
	{
		AndroidPlugin("eventStatistics", eventId);
		Logger.Log("Excute EventCount XXXXXX");
	}
	
	public static void EventCount(string eventId, string value)
	{
		AndroidPlugin("eventStatistics", eventId, value);
	}
	
	public static void EventCount(string eventId, string value, string str)
	{
		AndroidPlugin("eventStatistics", eventId, value, str);
	}
	
	public static void TD_Event_OfferWallCount(string offerWallCount, string offerWallName) 
	{
	}
	
	static public string getOrderId()
	{
		// A millisecond timestamp of 17 digits followed by Random.Range(0, 1000), which gives 0 to
		// 999 with no padding. The id is therefore 18 to 20 digits long, and it differs between
		// calls only when the timestamp or the random part differs.
		string orderId = DateTime.Now.ToString("yyyyMMddHHmmssfff") + UnityEngine.Random.Range(0, 1000).ToString();
	
		return orderId;
	}
	
	static internal void LockingOrReleaseOperation(bool status)
	{
		// false disables and true re-enables the UICamera on the first UIDlgPurchaseItem found.
		// When no such dialog exists, nothing happens.
		UIDlgPurchaseItem dlg = FindObjectOfType<UIDlgPurchaseItem>();
		if(dlg)
		{
			dlg.GetComponent<UICamera>().enabled = status;
		}
	}
	
	static public void OnGameStart()
	{}

	public void SetMusicEnable(String arg)
	{
		Logger.Log("SetMusicEnable:" + arg);
		bool enable = false;
		// "1" turns all four sound types off and any other value turns them on. Either way the
		// stored flag is set to 1.
		if (arg == "1")
		{
			enable = false;
		}else{
			enable = true;
		}
		SoundManager.instance.ToggleSound(SoundType.BGM, enable);
		SoundManager.instance.ToggleSound(SoundType.FX, enable);
		SoundManager.instance.ToggleSound(SoundType.Ambience, enable);
		SoundManager.instance.ToggleSound(SoundType.UI, enable);

			
		PlayerPrefs.SetInt(hasGetCMCCSound , 1);
			
	}
	
	static public bool OnGameExit()
	{
		// Hands the exit to the plugin and returns true only when the channel is "zy001";
		// otherwise nothing is sent and the method returns false.
		if (mChannel == "zy001")
		{
			AndroidPlugin("onGameExit");
			return true;
		}
		return false;
	}
	public static void finishGameExit()
	{
		Logger.Log("TD_End:finishGameExit");
		Application.Quit();
	}
	
	static public void OnClickMoreGame()
	{
		AndroidPlugin("onMoreGame");	
	}
	
	static public void OnNotices()
	{
		AndroidPlugin("OnNotices");
	}
	
	static public int GetAdvState()
	{
		return 0;
	}
	
	static public int GetAdvDuration()
	{
		return 0;
	}
	
	static public int GetAdvFrequency()
	{
		return 0;
	}
	
	static public UnityEngine.Object LoadAsset(string assetName)
	{
		// Resources.Load returns null when no asset has that name under a Resources folder.
		return Resources.Load(assetName);
	}
	
	//清除关卡数据
	public static void ClearLevel(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
	
	//购金币
	public static void BuyGold(string ProductID)
	{
		// Unlike buyProduct, this neither disables the dialog nor asks for the mute state, yet
		// U3dPayInfoCallBack will still re-enable the input.
		Debug.Log("AlvaraHelper-BuyGold:" + ProductID);
		AndroidPlugin("U3dPay", ProductID);
	}

	public void U3dPayInfoCallBack(string payinfo)
	{
		Debug.Log("AlvaraHelper-U3dPayInfoCallBack:"+payinfo);
		// Expects "status|productId" or "status|a|b". With exactly three fields, the last two are
		// joined back together, so "0|x|y" gives the pay point "x|y". With four or more fields
		// only the second is kept, and fewer than two fields throw. Status "0" reports the
		// purchase and counts it; every status ends by re-enabling the input.
		string[] infoArray = payinfo.Split('|');
		string status = infoArray[0];
		string mPayPoint = infoArray[1];
		// 在这之前项目无法进行Pop星星多个星星的计费点
		if(infoArray.Length == 3)
		{
			mPayPoint = infoArray[1] +"|" + infoArray[2];
		}
		Debug.Log("AlvaraHelper.U3dPayInfoCallBack:paypoint="+mPayPoint);
		if (status == "0")
		{
			ManagerBase<BillingManager>.instance.OnProductPurchased(mPayPoint);
			// Gets the whole reply string, so the shop events in IsGiftBagCoin match only the
			// exact two-field form.
			IsGiftBagCoin(payinfo);
		}else if(status == "1")
		{
		}
		else if (status =="2")
		{
			
		}
		LockingOrReleaseOperation(true);
	}

	private void IsGiftBagCoin(string infoPay)
	{
		// When the gift-bag flag is set, it is cleared and one event is counted. Otherwise the
		// whole reply picks the shop event: "0|com.popstar2.psaitem.coin.3" counts the 108-coin
		// purchase, and any other string counts nothing.
		if(UIDlgPurchaseCoin.isGiftBag)
		{//true的时候 存在推荐物品的情况
			UIDlgPurchaseCoin.isGiftBag = false;
			U3DEventCount("金币不足时，弹出金币计费点后购买成功的次数");
		}else {
			switch(infoPay)
			{
			case "0|com.popstar2.psaitem.coin.1":
				U3DEventCount("在商城中购买30金币成功");
				break;
			case "0|com.popstar2.psaitem.coin.2":
				U3DEventCount("在商城中购买66金币成功");
				break;
			case "0|com.popstar2.psaitem.coin.3":
				U3DEventCount("在商城中购买108金币成功");
				break;
			case "0|com.popstar2.psaitem.coin.4":
				U3DEventCount("在商城中购买195金币成功");
				break;
			case "0|com.popstar2.psaitem.coin.5":
				U3DEventCount("在商城中购买420金币成功");
				break;
			case "0|com.popstar2.psaitem.coin.6":
				U3DEventCount("在商城中购买675金币成功");
				break;
			default:
				break;
			}
		}
	}

	//显示广告牌（可点击进入）
	public static void Billboard()
	{
		Debug.Log("AlvaraHelper-Billboard");
		AndroidPlugin("Billboard");
	}
	
	/// <summary>
	/// 退出时弹出广告
	/// </summary>
	public static void ShowPopAD()
	{
		Debug.Log("AlvaraHelper-ShowPopAD");
		AndroidPlugin("U3dAdvertisementPop");
	}
	
	public static void GetMute()
	{
		Debug.Log("ZplayerHelper-GetMute");
		// The answer arrives later through U3dgetMusicCallBack.
		AndroidPlugin("U3dgetMusic");
	}
	
	public void U3dgetMusicCallBack(string str)
	{
		Debug.Log("ZplayerHelper-U3dgetMusicCallBack" + str);
		// "0" turns the sound off and stores 0, and "1" turns it on and stores 1. Any other reply
		// keeps the defaults, so the sound is turned on but 0 is stored.
		bool isMusic = true;
		int isMute = 0 ;
		if (str == "0")
		{
			isMusic = false;
			isMute = 0;
		}else if (str == "1")
		{
			isMusic = true;
			isMute = 1;
		}
		SoundManager.instance.ToggleSound(SoundType.BGM, isMusic);
		SoundManager.instance.ToggleSound(SoundType.FX, isMusic);
		SoundManager.instance.ToggleSound(SoundType.Ambience, isMusic);
		SoundManager.instance.ToggleSound(SoundType.UI, isMusic);
		PlayerPrefs.SetInt(hasGetCMCCSound , isMute );
	}

	// 上传 统计码到TD服务器
	public static void U3DEventCount(string strCmd)
	{
		Debug.LogWarning("AlvaraHelper-EventStatistics:   " + strCmd);
		AndroidPlugin("U3dEventStatistics", strCmd);
	}
	
	public static void U3DExitFun()
	{
		Debug.Log("U3dexit-Fun");
		AndroidPlugin("U3dexit");
	}
	
	public void U3DExitFunCallBack(string isExitStr)
	{
		Debug.Log("U3dexit-Quit-----");
		Application.Quit();
	}
	
	public void U3DISBillboardCallBack(string isBill)
	{
		// Both arrival flags are set first. Then "0" turns the billboard on together with its
		// page, "1" turns it off and leaves the page flag as it was, and any other value turns it
		// on without the page.
		u3dBillboardFromFWQ = true;
		u3dBillboardCallBack = true;
		Debug.LogWarning("BillboardCallBack"+isBill);
		if (isBill == "0")
		{
			u3DBillboardIsOn = true;
			u3dIsBillboardPage = true;
		}
		else if (isBill == "1")
		{
			u3DBillboardIsOn = false;
		}
		else
		{
			u3DBillboardIsOn = true;
			u3dIsBillboardPage = false;
		}
	}
	
	public static void U3DBillboardRequest()
	{
		Debug.Log("U3DBillboardRequest");
		AndroidPlugin("BillboardRequest");
	}
	
	
	public static void U3DShowBillboard()
	{
		Debug.Log("U3DShowBillboardPage");
		AndroidPlugin("Billboard");
		// Clears the page flag that a "0" reply set, so the page is shown once for each such
		// reply.
		u3dIsBillboardPage = false;
	}

	//调用安卓平台
	public static void AndroidPlugin(string funcName, params System.Object[] obj)
	{
		// Every void plugin call goes through here. Any exception is logged and swallowed, so
		// callers never learn that a call failed.
		Logger.Log("XXXXXXX Call Android");
		
		try 
		{
			using (AndroidJavaClass jcarsdk = new AndroidJavaClass(SDK_JAVA_CLASS ))
				jcarsdk.CallStatic(funcName, obj);
		} catch (System.Exception e) {
			Logger.LogError("XXXXXXX Call Android: " + e.Message);
		}
	}

	public static void U3DTest()
	{
		Debug.Log("ZplayerHelper-U3DTest");
		AndroidPlugin("Test");
	}

	public static void U3DTestPara(string str)
	{
		Debug.Log("ZplayerHelp-U3DTestPara");
		AndroidPlugin("TestPara", str);
	}

	public static void U3DTestCallBack()
	{
		Debug.Log("ZplayerHelp-U3DTestCallBack");
		AndroidPlugin("TestCallBack");
	}

	public void UnityCallBack(string str)
	{
		Debug.Log("ZplayerHelp-UnityCallBack"+str);
	}
}
