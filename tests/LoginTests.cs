/*
 * Checks the title screen's login paths and the option dialog against the managers built by
 * Managers. MakeTitle resets Player and, when given a version, starts a TestServer that reports
 * it. It then adds a Title with Single, QQ and WeChat starters and runs one frame. Tests call
 * Title methods or AlvaraHelper callbacks and read LoginManager, SNSManager, PlayerPrefs and the
 * loaded level. MakeOption stores settings and builds a game grid before filling an option dialog,
 * whose handlers the remaining tests drive.
 */
using NorneFen;
using NorneFen.FX;
using NorneFen.GGame;
using PopStarArcade.UI;
using NorneFen.UI;
using NorneFen.Version;
using PopStarArcade;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        static void Managers()
        {
            TestScene.CreateUI();
            GameObject m = new GameObject("Managers");
            foreach (System.Type t in new[] { typeof(LoginManager), typeof(SNSManager), typeof(VersionManager), typeof(Navigation),
                typeof(SoundManager), typeof(PerfManager), typeof(PSADataManager) })
                m.AddComponent(t);
            // Named AlvaraHelper so GameObject.Find and messages sent by name reach it.
            new GameObject("AlvaraHelper").AddComponent<AlvaraHelper>();
        }

        static Title MakeTitle(string version = null)
        {
            Player.Reset();
            Managers();
            // Without a version no TestServer is started; the not-installed test still sees PlayQQ
            // log in after one frame.
            if (version != null)
                TestServer.Connect(TestServer.Start(version));
            GameObject go = new GameObject("Title");
            Title title = go.AddComponent<Title>();
            title.loginStarterSingle = Starter(go, "Single");
            title.loginStarterQQ = Starter(go, "QQ");
            title.loginStarterWeChat = Starter(go, "WeChat");
            Player.Frame();
            return title;
        }

        static LoginStarter Starter(GameObject go, string kind)
        {
            LoginStarter starter = go.AddComponent<LoginStarter>();
            starter.loginType = kind;
            return starter;
        }

        static void Click(UIDialogBase dlg, int button)
        {
            dlg.GetComponentsInChildren<UIDialogButton>()[button].OnClick();
        }

        [Fact]
        public void PlaySingleLogsInStandAloneAndLoadsMainMenu()
        {
            Title title = MakeTitle();
            title.PlaySingle();
            Assert.True(LoginManager.instance.isStandAlone && SNSManager.instance.isDummy);
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }

        [Fact]
        public void PlayQQSignsInThroughJavaSideAndLoadsMainGateWithScores()
        {
            // With server version 1.0, PlayQQ does not log in at once after the 0.2 s wait. 0.2 s
            // later the QQ session is online with three friends and a max score of 12000, and
            // MainGate is loaded.
            Title title = MakeTitle("1.0");
            Player.Wait(0.2f);
            title.PlayQQ();
            Assert.False(LoginManager.instance.isLoggedIn);
            Player.Wait(0.2f);
            SNSManager sns = SNSManager.instance;
            Assert.True(LoginManager.instance.isOnline && sns.snsType == "SNSQQ");
            Assert.Equal(new[] { "u1001", "u1002", "u1003" }, sns.GetFriendIds(true));
            Assert.Equal(12000, sns.selfUser["MaxScore"].number);
            Assert.Equal("MainGate", Application.loadedLevelName);
        }

        [Fact]
        public void PlayQQOrWeChatWithMustUpdateOpensNoticeInstead()
        {
            // A server reporting 1.1 puts the version in VS_MUST_UPDATE; neither QQ nor WeChat
            // then logs in, and an update notice opens instead.
            Title title = MakeTitle("1.1");
            Player.Wait(0.2f);
            Assert.Equal(VersionState.VS_MUST_UPDATE, VersionManager.instance.State);
            title.PlayQQ();
            title.PlayWeChat();
            Player.Wait(0.2f);
            Assert.False(LoginManager.instance.isLoggedIn);
            Assert.NotNull(TestScene.Dialog("Dialog/Update/Title"));
        }

        [Fact]
        public void ConfirmPlayWeChatContinueSignsInAndCancelCloses()
        {
            Title title = MakeTitle();
            // The confirm dialog is found with TestScene.Dialog under Word/Tip. Its button 1
            // closes it without logging in; button 0 closes it and signs in to WeChat within 0.2
            // s.
            title.ConfirmPlayWeChat();
            UIDlgCommon dlg = TestScene.Dialog("Word/Tip");
            Click(dlg, 1);
            Player.Frame();
            Assert.False(dlg || LoginManager.instance.isLoggedIn);

            title.ConfirmPlayWeChat();
            dlg = TestScene.Dialog("Word/Tip");
            Click(dlg, 0);
            Player.Wait(0.2f);
            Assert.True(!dlg && SNSManager.instance.snsType == "WeChat");
            Assert.Equal("MainGate", Application.loadedLevelName);
        }

        [Fact]
        public void NotInstalledAndReturnToTitleClearTheLogin()
        {
            Title title = MakeTitle();
            title.PlayQQ();
            Player.Frame();
            Assert.True(LoginManager.instance.isLoggedIn);
            // A not-installed callback for WeChat logs the QQ session out, falls back to the dummy
            // SNS and shows the install error.
            GameObject.Find("AlvaraHelper").SendMessage("NotInstallApplicationCallBack", "WeChat");
            Assert.True(!LoginManager.instance.isLoggedIn && SNSManager.instance.isDummy);
            Assert.NotNull(TestScene.Dialog("Dialog/Error/WeChatInstall/Title"));

            LoginManager.instance.Login("Single");
            // Returning to the title clears the login and leaves LoginType stored as empty.
            AlvaraHelper.ReturnTitleScenesCallBack("");
            Assert.False(LoginManager.instance.isLoggedIn || PlayerPrefs.GetString("LoginType") != "");
        }

        [Fact]
        public void MusicCallbacksSwitchAllChannels()
        {
            Player.Reset();
            Managers();
            GameObject helper = GameObject.Find("AlvaraHelper");
            // SetMusicEnable 1 turns UI sound off and records hasGetCMCCSound 1.
            // U3dgetMusicCallBack switches channels together: 1 turns BGM and ambience on, and 0
            // turns FX off and resets the flag to 0.
            helper.SendMessage("SetMusicEnable", "1");
            Assert.True(!SoundManager.instance.IsSoundOn(SoundType.UI) && PlayerPrefs.GetInt("hasGetCMCCSound") == 1);
            helper.SendMessage("U3dgetMusicCallBack", "1");
            Assert.True(SoundManager.instance.IsSoundOn(SoundType.BGM) && SoundManager.instance.IsSoundOn(SoundType.Ambience));
            helper.SendMessage("U3dgetMusicCallBack", "0");
            Assert.True(!SoundManager.instance.IsSoundOn(SoundType.FX) && PlayerPrefs.GetInt("hasGetCMCCSound") == 0);
        }

        static UIDlgOption MakeOption()
        {
            Player.Reset();
            Managers();
            // IsSingleClick 1, option level 1 and BGM off are stored before the dialog opens so
            // the test can check it reads them.
            PlayerPrefs.SetInt("IsSingleClick", 1);
            PerfManager.instance.optionLevel = 1;
            SoundManager.instance.ToggleSound(SoundType.BGM, false);
            GameObject game = new GameObject("Game");
            game.AddComponent<StageLogic>();
            // PSALogic is given its grid here, because the option dialog is expected to pause that
            // grid when it opens.
            game.AddComponent<PSALogic>().gameGrid = game.AddComponent<GameGrid>();
            Player.Frame();
            UIDlgOption dlg = TestScene.Fill(new GameObject("Option").AddComponent<UIDlgOption>());
            Player.Frame();
            return dlg;
        }

        [Fact]
        public void OptionShowsStoredSettingsPausesAndSwitches()
        {
            UIDlgOption dlg = MakeOption();
            // Stored IsSingleClick 1 shows as double-click on and one-click off; OnClickOnce
            // writes 0 and OnClickDouble writes 1.
            Assert.False(dlg.toggleBGM.value || dlg.toggleOneClick.value);
            Assert.True(dlg.toggleFXSound.value && dlg.toggleDoubleClick.value && dlg.toggleQMiddle.value);
            Assert.True(PSALogic.instance.gameGrid.paused);

            dlg.toggleBGM.value = true;
            dlg.OnBGM();
            // Turning FX off also turns ambience off while BGM stays on, and the FX label shows
            // Word/Off.
            dlg.toggleFXSound.value = false;
            dlg.OnFXSound();
            Assert.True(SoundManager.instance.IsSoundOn(SoundType.BGM) && !SoundManager.instance.IsSoundOn(SoundType.Ambience));
            Assert.Equal(LocalizationManager.instance.Get("Word/Off"), dlg.labelFXSound.text);
            dlg.toggleOneClick.value = true;
            dlg.OnClickOnce();
            Assert.True(!PSALogic.bDoubleClick && PlayerPrefs.GetInt("IsSingleClick") == 0);
            dlg.toggleDoubleClick.value = true;
            dlg.OnClickDouble();
            Assert.True(PSALogic.bDoubleClick && PlayerPrefs.GetInt("IsSingleClick") == 1);
            // Choosing low quality sets optionLevel 2.
            dlg.toggleQLow.value = true;
            dlg.OnQualityLow();
            Assert.Equal(2, PerfManager.instance.optionLevel);

            // While the dialog is open the grid stays paused even after an explicit unpause and a
            // frame; OnResume closes the dialog and unpauses.
            PSALogic.instance.gameGrid.PauseGame(false);
            Player.Frame();
            Assert.True(PSALogic.instance.gameGrid.paused);
            dlg.OnResume();
            Player.Frame();
            Assert.False(dlg || PSALogic.instance.gameGrid.paused);
        }

        [Fact]
        public void OptionGiveUpYesClearsPlayDataAndEntersResult()
        {
            UIDlgOption dlg = MakeOption();
            PSAPlayData play = PSADataManager.instance.playData;
            // Stage 3 is saved first. The give-up confirmation (button 1) then clears the saved
            // stage, closes the option dialog and enters GameResult. After that the retry item
            // works once only: true, then false.
            play.stage = 3;
            play.SaveData(true);
            dlg.OnGiveup();
            Click(TestScene.Dialog(""), 1);
            Player.Frame();
            Assert.False(PlayerPrefs.GetInt("PlayData/Stage") == 3 || dlg);
            Assert.Equal(StageLogicStatus.GameResult, StageLogic.instance.status);
            Assert.True(StageLogic.instance.OnUseRetryItem(null));
            Assert.False(StageLogic.instance.OnUseRetryItem(null));
        }

        [Fact]
        public void OptionMainMenuSavesAndGoesBackAndLogOutGoesToRoot()
        {
            UIDlgOption dlg = MakeOption();
            // With a history of MainMenu then Game, OnMainMenu saves stage 4 at once and loads
            // MainMenu within 0.6 s.
            Navigation.instance.LoadSceneAsync("MainMenu");
            Navigation.instance.LoadSceneAsync("Game");
            PSADataManager.instance.playData.stage = 4;
            dlg.OnMainMenu();
            Assert.Equal(4, PlayerPrefs.GetInt("PlayData/Stage"));
            Player.Wait(0.6f);
            Assert.Equal("MainMenu", Application.loadedLevelName);

            // OnClickLogIn leaves a standalone login; OnClickLogOut loads Title.
            dlg.OnClickLogIn();
            Assert.True(LoginManager.instance.isStandAlone);
            dlg.OnClickLogOut();
            Assert.Equal("Title", Application.loadedLevelName);
        }
    }
}
