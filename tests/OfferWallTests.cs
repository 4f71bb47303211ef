/*
 * Checks the offer-wall glue: a status string that turns on the wall managers and the free-coin
 * button, coin callbacks that update FileData.coinstring and save it, polling and claiming coins
 * into the coin item, the on-screen GUI demos and the AlvaraHelper Java bridge. Walls is the
 * common setup; because the coin text and the wall flags are static, it clears them before adding
 * every manager to one object. Native and Java calls are checked through captured console output,
 * and Player.log counts logged actions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using PopStarArcade;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class OfferWallTests
    {
        static int Count(string text)
        {
            // This matches any line containing the text, not only exact lines.
            return Player.log.FindAll(l => l.Contains(text)).Count;
        }

        static GameObject Walls(string status)
        {
            // The static isActive flags and the coin string survive between tests, so they are
            // cleared first.
            FileData.coinstring = "0";
            DMOfferWallManagerUnity.isActive = DianRuManagerUnity.isActive = LimeiManagerUnity.isActive = false;
            YouMiManagerUnity.isActive = WapsManagerUnity.isActive = false;
            GameObject go = new GameObject("OfferWall");
            foreach (Type t in new[] { typeof(AlvaraOffterWallManager), typeof(DMOfferWallManagerUnity), typeof(DianRuManagerUnity),
                typeof(LimeiManagerUnity), typeof(YouMiManagerUnity), typeof(WapsManagerUnity) })
                go.AddComponent(t);
            // One frame lets the managers start before the status message arrives. A null status
            // leaves every wall inactive.
            Player.Frame();
            if (status != null) go.SendMessage("getOffterWallStatus", status);
            return go;
        }

        static void FreeCoin(GameObject button)
        {
            new GameObject("FreeCoin").AddComponent<AlvaraFreeCoin>().freeButton = button;
            // The free-coin component reads the wall state when it starts, so a frame runs after
            // its button is assigned.
            Player.Frame();
        }

        [Fact]
        public void StatusLoadsCoinsInitsWallsAndShowsFreeCoin()
        {
            Player.Reset();
            File.WriteAllText(FileData.SaveDataPath(FileData.FILE_SAVEDATA), "12");
            GameObject go = null;
            string native = TestScene.Output(() => go = Walls("1-duomeng,dianru,limei,youmi,wanpu"));
            // The saved 12 coins are loaded when the status arrives.
            Assert.Equal("12", FileData.coinstring);
            Assert.Contains("InitializeImmob(YOUR_LIMEI_ADWALL_AD_ID, OfferWall, (null), AdWall)", native);
            Assert.True(DMOfferWallManagerUnity.isActive && DianRuManagerUnity.isActive && LimeiManagerUnity.isActive
                && YouMiManagerUnity.isActive && WapsManagerUnity.isActive);
            GameObject button = new GameObject("Free");
            button.SetActive(false);
            FreeCoin(button);
            // With walls enabled, the hidden button is shown. After status 0, a fresh free-coin
            // object hides it.
            Assert.True(button.activeSelf);
            go.SendMessage("getOffterWallStatus", "0");
            FreeCoin(button);
            Assert.False(button.activeSelf);
        }

        [Fact]
        public void ControlOffterWallOpensEachWall()
        {
            Player.Reset();
            Walls("1-duomeng,dianru,limei,youmi,wanpu");
            string native = TestScene.Output(() =>
            {
                // Indexes 0 to 4 each open a different wall, and the output shows the native calls
                // in click order.
                for (int i = 0; i < 5; i++)
                {
                    GameObject button = new GameObject("Wall" + i);
                    button.AddComponent<ControlOffterWall>().index = i;
                    button.SendMessage("OnClick");
                }
            });
            Assert.Contains("RequestImmobView(AdWall)\n[native] ImmobGetUDID(AdWall)\n[native] _offerShow()", native);
        }

        [Fact]
        public void WallCallbacksAddCoinsAndSave()
        {
            Player.Reset();
            GameObject go = Walls(null);
            go.SendMessage("offerWallDidFinishCheckPointWithTotalPoint", "100,20");
            foreach (string status in new[] { "1,40,20", "2,40,20", "0,40,20" })
                go.SendMessage("offerWallDidFinishConsumePointWithStatusCode", status);
            // After the checkpoint and the three consume results, the coin string is 20.
            Assert.Equal("20", FileData.coinstring);
            go.SendMessage("didReceiveGetScoreResult", "5");
            go.SendMessage("didReceiveSpendScoreResult", "true");
            // A score result of 5 raises it to 25.
            Assert.Equal("25", FileData.coinstring);
            string native = TestScene.Output(() => go.SendMessage("ImmobViewQueryScore", "7,x"));
            // A queried score of 7 triggers a subtraction request for 7. A reduce result starting
            // with 0 leaves the coins at 25.
            Assert.Contains("ImmobScoreSubstract(7, YOUR_LIMEI_ADWALL_AD_ID, (null), AdWall)", native);
            go.SendMessage("ImmobViewReduceScore", "0,x");
            Assert.Equal("25", FileData.coinstring);
            // A reduce result starting with 1 and the points update together add 12. Reloading
            // from disk after zeroing the in-memory value gives 37, which proves the callbacks
            // saved.
            go.SendMessage("ImmobViewReduceScore", "1,x");
            go.SendMessage("updatePoints", "points:5");
            FileData.coinstring = "0";
            FileData.loadFile();
            Assert.Equal("37", FileData.coinstring);
        }

        [Fact]
        public void GetCionPollsAndClaimsIntoCoinItem()
        {
            Player.Reset();
            Walls("1-limei,wanpu");
            new GameObject("Items").AddComponent<ItemManager>();
            FileData.coinstring = "9";
            GetCion cion = new GameObject("GetCion").AddComponent<GetCion>();
            cion.offerwallCionNum = new GameObject("Label").AddComponent<UILabel>();
            string native = TestScene.Output(() => Player.Frame());
            // The first frame shows the stored 9 coins and issues one score query and one points
            // poll.
            Assert.Equal("9", cion.offerwallCionNum.text);
            Assert.Contains("ImmobScoreQuery(YOUR_LIMEI_ADWALL_AD_ID, (null), AdWall)", native);
            Assert.Equal(1, Count("getPointsAction"));
            Player.Wait(30);
            // Thirty seconds later, exactly one more poll has been made.
            Assert.Equal(2, Count("getPointsAction"));
            ItemTemplate coin = ItemManager.instance.GetRandomItemTemplate(ItemType.Coin);
            int before = ItemManager.instance.CountItem(coin);
            cion.SendMessage("OnClick");
            // The click claims all 9 coins into a coin item and zeroes the stored string.
            Assert.Equal(before + 9, ItemManager.instance.CountItem(coin));
            Assert.Equal("0", FileData.coinstring);
        }

        [Fact]
        public void GuiScreensAndWapsBanner()
        {
            Player.Reset();
            new GameObject("Waps").AddComponent<WapsMain>();
            Player.Frame();
            foreach (string caption in new[] { "show Offer", "show PopAd", "getPoints", "Points +10", "Points -10" })
                Player.PressGui(caption);
            string native = TestScene.Output(() => Player.Frame());
            // The frame after the presses fires the five native calls in press order, with 10
            // points awarded and then spent.
            Assert.Contains("_offerShow()\n[native] _popShow()\n[native] _getPoints()\n[native] _awardPoints(10)\n[native] _spendPoints(10)", native);
            GameObject go = Walls(null);
            go.AddComponent<DemoScript>();
            Player.Frame();
            Player.PressGui("limei");
            Player.Frame();
            // Choosing a wall in the demo enables only that manager.
            Assert.True(go.GetComponent<LimeiManagerUnity>().enabled);
            Assert.False(go.GetComponent<DianRuManagerUnity>().enabled || go.GetComponent<YouMiManagerUnity>().enabled);
            Player.Wait(2);
            // No banner opens on its own within 2 s. An explicit openBaner shows, closes and shows
            // again within 0.2 s.
            Assert.Equal(0, Count("---------openBaner"));
            native = TestScene.Output(() => { go.SendMessage("openBaner"); Player.Wait(0.2f); });
            Assert.Contains("_showBanner()\n[native] _closeBanner()\n[native] _showBanner()", native);
        }

        [Fact]
        public void AlvaraHelperCallbacksAndJavaCalls()
        {
            Player.Reset();
            GameObject go = new GameObject("AlvaraHelper");
            go.AddComponent<AlvaraHelper>();
            go.SendMessage("U3DISBillboardCallBack", "0");
            // Callback 0 sets all three billboard flags. Callback 2 keeps the billboard on but
            // leaves the billboard page.
            Assert.True(AlvaraHelper.u3DBillboardIsOn && AlvaraHelper.u3dIsBillboardPage && AlvaraHelper.u3dBillboardCallBack);
            go.SendMessage("U3DISBillboardCallBack", "2");
            Assert.True(AlvaraHelper.u3DBillboardIsOn && !AlvaraHelper.u3dIsBillboardPage);
            string java = TestScene.Output(() =>
            {
                AlvaraHelper.U3DBillboardRequest();
                Player.Frame();
                AlvaraHelper.EventCount("e1");
                AlvaraHelper.EventCount("e2", "v");
                AlvaraHelper.EventCount("e3", "v", "s");
                AlvaraHelper.U3DEventCount("u1");
                AlvaraHelper.OnClickMoreGame();
                AlvaraHelper.OnNotices();
                // OnGameExit returns false without making any Java call.
                Assert.False(AlvaraHelper.OnGameExit());
            });
            // After the billboard request and one frame, the billboard is off.
            Assert.False(AlvaraHelper.u3DBillboardIsOn);
            foreach (string call in new[] { "eventStatistics(e1)", "eventStatistics(e2, v)", "eventStatistics(e3, v, s)",
                "U3dEventStatistics(u1)", "onMoreGame()", "OnNotices()" })
                Assert.Contains("[java] " + call, java);
            Assert.DoesNotContain("onGameExit", java);
            // Model and device come from the host's OS description and machine name, and
            // reachability drives IsNetWork.
            Assert.Equal(RuntimeInformation.OSDescription, AlvaraHelper.GetModel());
            Assert.Equal(Environment.MachineName, AlvaraHelper.GetDevice());
            Assert.True(AlvaraHelper.IsNetWork());
            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.False(AlvaraHelper.IsNetWork());

            go.SendMessage("handleFunction", "finishGameExit");
            // Both exit paths request quit, but U3DExitFun needs a frame first.
            Assert.True(Player.quitRequested);
            Player.quitRequested = false;
            AlvaraHelper.U3DExitFun();
            Player.Frame();
            Assert.True(Player.quitRequested);
        }
    }
}
