/*
 * Exercises item purchases, coin and cash shops, exchange codes and resurrection against
 * ItemManager, billing callbacks and a local TestServer. Setup builds the UI, the item, billing
 * and sound managers, a coin-purchase dialog prefab and AlvaraHelper. The tests then open dialogs,
 * press their buttons and read item counts, Player.log, Server.log and dialog labels.
 * JavaSide.PayNextPurchase lets the next cash payment go through. ExchangeProxy decides where HTTP
 * requests go, so a test can point them at the test server or at an unreachable port.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using NorneFen;
using NorneFen.Billing;
using NorneFen.UI;
using PopStarArcade;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class ItemTests
    {
        // As http_proxy does for the host: the exchange host (fixed in UIDlgExchangeCode) goes to Target, loopback direct.
        class ExchangeProxy : IWebProxy
        {
            /// <summary>
            /// When null, every request goes direct; when set, all non-loopback requests go there.
            /// It is static, so a test that sets it clears it again, as the exchange test does.
            /// </summary>
            public static Uri Target;
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri uri) { return Target; }
            public bool IsBypassed(Uri uri) { return Target == null || uri.IsLoopback; }
        }

        /// <summary>
        /// Runs once when the test assembly loads, before any test, so every HttpClient left on the
        /// default proxy goes through ExchangeProxy.
        /// </summary>
        [ModuleInitializer]
        internal static void UseExchangeProxy() { HttpClient.DefaultProxy = new ExchangeProxy(); }

        static ItemManager items { get { return ItemManager.instance; } }
        static ItemEntry coins { get { return ItemManager.instance.singleCoinItem; } }
        static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
        /// <summary>
        /// True when any Player.log line contains the text as a substring.
        /// </summary>
        static bool Logged(string text) { return Player.log.Exists(l => l.Contains(text)); }
        static T Add<T>(GameObject parent, string name) where T : Component { return TestScene.Child(parent, name).AddComponent<T>(); }

        /// <summary>
        /// Ends with one frame so the new components have run a frame before a test uses them.
        /// </summary>
        static AlvaraHelper Setup()
        {
            TestScene.CreateUI();
            GameObject go = new GameObject("Items");
            go.AddComponent<ItemManager>();
            go.AddComponent<BillingManager>();
            go.AddComponent<NorneFen.FX.SoundManager>();
            UIDlgPurchaseCoin buy = TestScene.AddDialogPrefab<UIDlgPurchaseCoin>(DialogType.PurchaseCoin);
            buy.spriteCoin = buy.gameObject.AddComponent<UISprite>();
            AlvaraHelper helper = new GameObject("AlvaraHelper").AddComponent<AlvaraHelper>();
            Player.Frame();
            return helper;
        }

        static UIDlgPurchaseButton[] OpenShop(string itemId)
        {
            // The shop prefab has no dialog type and is opened through items.purchaseItemDialog.
            // Its UICamera lets a test watch input being turned off during a purchase, and Row
            // gives purchaseButton the sprite and price label the assertions read.
            UIDlgPurchaseItem shop = TestScene.AddDialogPrefab<UIDlgPurchaseItem>(null);
            items.purchaseItemDialog = shop.gameObject;
            shop.gameObject.AddComponent<UICamera>();
            shop.purchaseButton = Add<UIDlgPurchaseButton>(shop.gameObject, "Row");
            GameObject row = shop.purchaseButton.gameObject;
            shop.purchaseButton.spriteItem = row.AddComponent<UISprite>();
            shop.purchaseButton.labelPrice = new[] { Add<UILabel>(row, "Price") };
            items.OpenShop(itemId);
            Player.Frame();
            // Reads the first UIDlgPurchaseItem found; when a second shop is open, the test picks
            // it out of FindObjectsOfType itself.
            return Find<UIDlgPurchaseItem>().GetComponentsInChildren<UIDlgPurchaseButton>();
        }

        [Fact]
        public void PurchaseItemSellsForCoinsOrCashAndOpensCoinShopWhenShort()
        {
            Player.Reset();
            Setup();
            coins.itemCount = 50;
            UIDlgPurchaseButton[] rows = OpenShop("heart");
            // With 50 coins the heart shop lists three rows priced 10, 45 and 80, stacked 110
            // units apart downward. Buying the 45 row leaves 50 - 45 = 5 coins and 5 hearts.
            Assert.Equal(new[] { "10", "45", "80" }, Array.ConvertAll(rows, b => b.price));
            Assert.Equal(new[] { 0f, -110f, -220f }, Array.ConvertAll(rows, b => b.transform.localPosition.y));
            rows[1].OnClick();
            Assert.Equal(5, coins.itemCount);
            Assert.Equal(5, items.heartItem.itemCount);

            // In the GamePlay level the 80-coin row costs more than the 5 coins left, so it opens
            // a second shop with six cash rows from ￥2 to ￥30.
            Application.LoadLevel("GamePlay");
            OpenShop("heart")[2].OnClick();
            Player.Frame();
            UIDlgPurchaseItem shop = Object.FindObjectsOfType<UIDlgPurchaseItem>()[1];
            rows = shop.GetComponentsInChildren<UIDlgPurchaseButton>();
            Assert.Equal("￥  2", rows[0].price);
            Assert.Equal("￥30", rows[5].price);
            // Without PayNextPurchase the cash row changes nothing. With it, and isGiftBag
            // cleared, the same row adds 30 coins (5 + 30 = 35) and reports the purchase through
            // the Java side.
            rows[0].OnClick();
            Player.Frame();
            Assert.Equal(5, coins.itemCount);
            JavaSide.PayNextPurchase();
            UIDlgPurchaseCoin.isGiftBag = false;
            Assert.Contains("[java] U3dEventStatistics(在商城中购买30金币成功)", TestScene.Output(() => { rows[0].OnClick(); Player.Frame(); }));
            Assert.Equal(35, coins.itemCount);

            // buyProduct turns the shop's UICamera off until the next frame, and the pay-info
            // callback logged names coin.4.
            shop.OnClickPurchaseSNS();
            AlvaraHelper.buyProduct("com.popstar2.psaitem.coin.2");
            UICamera camera = Find<UIDlgPurchaseItem>().GetComponent<UICamera>();
            Assert.False(camera.enabled);
            Player.Frame();
            Assert.True(camera.enabled);
            Assert.True(Logged("U3dPayInfoCallBack:1|com.popstar2.psaitem.coin.4"));
        }

        [Fact]
        public void PurchaseDialogsBuyByLoginAndCallBacksGrantAndUpload()
        {
            Player.Reset();
            AlvaraHelper helper = Setup();
            TestServer.Connect(TestServer.Start());
            new GameObject("SNS").AddComponent<SNSManager>();
            UIDlgPurchaseCoin dlg = PopStarArcade.UIManager.instance.OpenDialog<UIDlgPurchaseCoin>(DialogType.PurchaseCoin);
            Player.Frame();
            // On open the coin dialog shows icon_coin and is in gift-bag mode; a paid purchase
            // brings coins to 195, leaves gift-bag mode and logs the statistic.
            Assert.Equal("icon_coin", dlg.spriteCoin.spriteName);
            Assert.True(UIDlgPurchaseCoin.isGiftBag);
            JavaSide.PayNextPurchase();
            dlg.OnClickPurchase();
            Player.Frame();
            Assert.Equal(195, coins.itemCount);
            Assert.False(UIDlgPurchaseCoin.isGiftBag);
            Assert.True(Logged("金币不足时，弹出金币计费点后购买成功的次数"));
            // Once signed in to SNSQQ, the same button logs a pay-info callback for diamond.4.
            SNSManager.instance.SetUser(new NorneFen.SNS.SNSUser("u1001", "Player", ""), new List<NorneFen.SNS.SNSUser>(), "SNSQQ");
            dlg.OnClickPurchase();
            Player.Frame();
            Assert.True(Logged("U3dPayInfoCallBack:1|com.popstar2.psaitem.diamond.4"));

            // An inactive Title set to WeixinLogin is in the scene when the resurrect purchase
            // runs, and the paid purchase credits 100 SNS coins.
            GameObject title = new GameObject("Title");
            title.AddComponent<Title>().login = Title.LoginType.WeixinLogin;
            title.SetActive(false);
            JavaSide.PayNextPurchase();
            new GameObject("Dlg").AddComponent<UIDlgPurchaseResurrect>().OnClickPurchase();
            Player.Frame();
            Assert.Equal(100, items.snsCoinItem.itemCount);

            // The three PurchaseCallBack calls together add 66 coins to the 195. The success
            // callback's pipe-separated order fields reach the server within 0.1 s, with OrderId
            // and Cash in the logged request.
            helper.PurchaseCallBack("0");
            helper.PurchaseCallBack("1");
            helper.PurchaseCallBack("com.popstar2.psaitem.coin.2");
            Assert.Equal(195 + 66, coins.itemCount);
            helper.PurchaseSuccessCallBack("order7|icc|coin.2|66 coins|uu|sms|4|1.0");
            Player.Wait(0.1f);
            Assert.Contains(Server.log, l => l.Contains("OrderId=order7") && l.Contains("Cash=4"));
        }

        [Fact]
        public void ExchangeCodeChecksAndRedeemsCodes()
        {
            Player.Reset();
            AlvaraHelper helper = Setup();
            new GameObject("SNS").AddComponent<SNSManager>();
            GameObject go = new GameObject("Exchange");
            // The object stays inactive while the dialog is added and filled. By Unity's rule its
            // Awake and OnEnable wait until activation, so they see the filled fields.
            go.SetActive(false);
            UIDlgExchangeCode dlg = TestScene.Fill(go.AddComponent<UIDlgExchangeCode>());
            go.SetActive(true);
            Assert.Equal(LocalizationManager.instance.Get("Dialog/ExchangeCode/Title"), dlg.labelTitle.text);
            // An empty code shows an error tip that reverts to the input prompt within 2.1 s; a
            // three-character code gets the wrong-length tip.
            dlg.inputCode.text = "";
            dlg.OnClickPurchase();
            Assert.Equal("兑换码不能为空", dlg.tipsLabel.text);
            Player.Wait(2.1f);
            Assert.StartsWith("请在下方白框中输入兑换码", dlg.tipsLabel.text);
            dlg.inputCode.text = "ABC";
            dlg.OnClickPurchase();
            Assert.Equal("您输入的兑换码位数错误", dlg.tipsLabel.text);

            string url = TestServer.Start();
            string[] tips = new string[3];
            // The ten-character code is sent three times. Twice it goes through the proxy to the
            // test server, which accepts it once for 100 coins and then reports it used. The third
            // time it goes to port 1, where the failed connection shows the network tip.
            dlg.inputCode.text = "ABCDE12345";
            for (int i = 0; i < 3; i++)
            {
                ExchangeProxy.Target = i < 2 ? new Uri(url) : new UriBuilder(url) { Port = 1 }.Uri;
                dlg.OnClickPurchase();
                Player.Wait(0.1f);
                tips[i] = dlg.tipsLabel.text;
            }
            // Cleared so later HTTP requests go direct again.
            ExchangeProxy.Target = null;
            Assert.Equal(new[] { "你成功兑换金币数:100个", "您输入的兑换码已无效", "请连接网络！" }, tips);
            Assert.Equal(100, coins.itemCount);

            // The first field picks the currency: 1|5 adds 5 coins (100 + 5 = 105), and 2|7 adds 7
            // SNS coins.
            helper.CDKeyCallBack("1|5");
            helper.CDKeyCallBack("2|7");
            Assert.Equal(105, coins.itemCount);
            Assert.Equal(7, items.snsCoinItem.itemCount);
        }

        /// <summary>
        /// Builds a game already in GameResult, logs in as login and waits for it. It adds an exit
        /// dialog with OK and Cancel buttons and sets the resurrect item and coin counts before the
        /// resurrection dialog opens. The dialog's coin label must show the 30-coin price.
        /// </summary>
        static UIDlgResurrection Resurrection(string login, int items, int coinCount)
        {
            TestServer.Connect(TestServer.Start());
            GameObject game = new GameObject("Game");
            foreach (Type t in new[] { typeof(LoginManager), typeof(SNSManager), typeof(GameManager), typeof(PSADataManager) })
                game.AddComponent(t);
            game.AddComponent<StageLogic>().EnterStatus(StageLogicStatus.GameResult);
            LoginManager.instance.Login(login);
            Player.Wait(0.1f);
            UIDlgExitGame exit = TestScene.AddDialogPrefab<UIDlgExitGame>(DialogType.ExitGame);
            exit.buttonOK = Add<UIDialogButton>(exit.gameObject, "OK");
            exit.buttonCancel = Add<UIDialogButton>(exit.gameObject, "Cancel");
            ItemManager.instance.resurrectItem.itemCount = items;
            ItemManager.instance.coinItem.itemCount = coinCount;
            GameObject go = new GameObject("Resurrection");
            UIDlgResurrection dlg = go.AddComponent<UIDlgResurrection>();
            dlg.labelText = Add<UILabel>(go, "Text");
            dlg.labelCoin = Add<UILabel>(go, "Coin");
            Player.Frame();
            Assert.Equal("30", dlg.labelCoin.text);
            return dlg;
        }

        [Fact]
        public void RetryUsesItemThenCoinsThenVideoAndCloseOffersExitOrRetry()
        {
            Player.Reset();
            Setup();
            // With one item and 40 coins, the first retry spends the item and resumes play. After
            // a return to GameResult the second pays 30 coins, leaving 10, and the resurrection
            // count reaches 2, with the item use reaching the server within 0.1 s.
            UIDlgResurrection dlg = Resurrection("Single", 1, 40);
            Assert.Equal(string.Format(LocalizationManager.instance.Get("Dialog/Resurrect/ContentAndroid"), 30), dlg.labelText.text);
            dlg.OnClickRetry();
            Assert.Equal(StageLogicStatus.Playing, StageLogic.instance.status);
            Assert.Equal(0, items.resurrectItem.itemCount);
            StageLogic.instance.EnterStatus(StageLogicStatus.GameResult);
            dlg.OnClickRetry();
            Assert.Equal(10, coins.itemCount);
            Assert.Equal(2, PSADataManager.instance.gameData.gameLog.resurrected);
            Player.Wait(0.1f);
            Assert.Contains(Server.log, l => l.Contains("Item_Resurrect_Name"));

            StageLogic.instance.EnterStatus(StageLogicStatus.GameResult);
            // The video path is given a resurrectionUI with a Camera and a labelled
            // ResurrectionUI; after a frame play resumes and a network warning label appears under
            // the UI root.
            dlg.resurrectionUI = new GameObject("Video");
            dlg.resurrectionUI.AddComponent<Camera>();
            dlg.resurrectionUI.AddComponent<ResurrectionUI>().labelText = dlg.resurrectionUI.AddComponent<UILabel>();
            dlg.OnClickVideo();
            Player.Frame();
            Assert.Equal(StageLogicStatus.Playing, StageLogic.instance.status);
            Assert.Equal("网络不给力，请检查网络状况后观看视频，继续通关", PopStarArcade.UIManager.instance.uiRoot.GetComponentInChildren<UILabel>().text);

            // Close opens the exit dialog: Cancel there leads to the coin purchase dialog, and OK
            // leaves no dialog at all.
            dlg.OnClickClose();
            Player.Frame();
            Find<UIDlgExitGame>().buttonCancel.OnClick();
            Player.Frame();
            Assert.True(Find<UIDlgPurchaseCoin>());
            dlg.OnClickClose();
            Player.Frame();
            Find<UIDlgExitGame>().buttonOK.OnClick();
            Player.Frame();
            Assert.False(Find<UIDialogBase>());
        }

        [Fact]
        public void OnlineRetryChecksDiamondsAndShowsErrorWhenServerFails()
        {
            Player.Reset();
            Setup();
            // A QQ login with one item and no coins uses the SNS text. The first retry spends the
            // item after the server round trip. Once the client points at port 1, the next retry
            // opens the CheckDiamond error dialog.
            UIDlgResurrection dlg = Resurrection("QQ", 1, 0);
            Assert.Equal(string.Format(LocalizationManager.instance.Get("Dialog/Resurrect/ContentSNS"), 30), dlg.labelText.text);
            dlg.OnClickRetry();
            Player.Wait(0.1f);
            Assert.Equal(0, items.resurrectItem.itemCount);
            NorneFen.Network.ClientNVP client = Find<NorneFen.Network.ClientNVP>();
            client.serverAddress = new UriBuilder(client.serverAddress) { Port = 1 }.Uri.ToString();
            dlg.OnClickRetry();
            Player.Wait(0.1f);
            Assert.Equal("Dialog/Error/CheckDiamond/Content", Find<UIDlgCommon>().text);
        }
    }
}
