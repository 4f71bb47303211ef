/*
 * Drives the game's dialog and effect components through the Player loop. Each test resets Player
 * and builds the objects it needs by hand. It then fires handlers directly or by SendMessage and
 * advances frames or simulated seconds with Player.Frame and Player.Wait before asserting. A
 * destroyed component compares false, as Unity objects do, so Assert.False on a dialog after a
 * frame checks that it was destroyed. The tests cover quit, exit, close and painter dialogs,
 * delayed event tweeners, cloned tweens, the flying weather score, helper callbacks and the
 * waiting indicator.
 */
using System.Linq;
using AnimationOrTween;
using NorneFen;
using NorneFen.FX;
using NorneFen.UI;
using PopStarArcade;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using UIManager = PopStarArcade.UIManager;

namespace Tests
{
    /// <summary>
    /// Carries a [DataObservable] field so the ranking test can see UIDlgRanking's invitation value
    /// reach a child component.
    /// </summary>
    public class InvitationView : MonoBehaviour { [DataObservable] public bool invitation; }
    /// <summary>
    /// Counts OnEvent calls; the tweener test passes this object's own GameObject as the event
    /// argument, matching the parameter type.
    /// </summary>
    public class EventSink : MonoBehaviour { public int got; void OnEvent(GameObject arg) { got++; } }

    public class DialogTests
    {
        /// <summary>
        /// Picks the child button whose label text equals label; First throws if none matches,
        /// which fails the test.
        /// </summary>
        static UIDialogButton Button(UIDlgCommon dlg, string label)
        {
            return dlg.GetComponentsInChildren<UIDialogButton>().First(b => b.GetComponentInChildren<UILabel>().text == label);
        }

        static UIDlgCommon OpenQuit(UIManager ui)
        {
            UIDlgCommon dlg = ui.OpenDialog<UIDlgCommon>(DialogType.Common);
            dlg.gameObject.AddComponent<UIDlgQuit>();
            // The title and buttons are only read after this frame, so the UIDlgQuit added after
            // opening has had a frame to apply.
            Player.Frame();
            return dlg;
        }

        [Fact]
        public void QuitDialogOkQuitsCancelOnlyCloses()
        {
            Player.Reset();
            UIManager ui = TestScene.CreateUI();
            UIDlgCommon dlg = OpenQuit(ui);
            Assert.Equal("Quit", dlg.labelTitle.text);
            // Cancel destroys the dialog once a frame passes but must not request a quit.
            Button(dlg, "Cancel").OnClick();
            Player.Frame();
            Assert.False(dlg);
            Assert.False(Player.quitRequested);
            // OK, sent as a message on a fresh quit dialog, sets quitRequested at once without
            // waiting for a frame.
            Button(OpenQuit(ui), "OK").SendMessage("OnClick");
            Assert.True(Player.quitRequested);
        }

        [Fact]
        public void ExitGameClosesAllDialogsAndPainterPicksStar()
        {
            Player.Reset();
            UIManager ui = TestScene.CreateUI();
            TestScene.AddDialogPrefab<UIDlgExitGame>(DialogType.ExitGame);
            UIDlgCommon common = ui.OpenDialog<UIDlgCommon>(DialogType.Common);
            // The exit dialog is opened on top of a common one, so exiting must destroy both by
            // the next frame.
            UIDlgExitGame exit = ui.OpenDialog<UIDlgExitGame>(DialogType.ExitGame);
            exit.OnClickExit();
            Player.Frame();
            Assert.False(common || exit);

            UIDlgSelectPainter painter = new GameObject("Painter").AddComponent<UIDlgSelectPainter>();
            // OnStar3 marks the painter done with star type 3; OnCanceled then resets the type to
            // 0.
            painter.SendMessage("OnStar3");
            Assert.True(painter.done);
            Assert.Equal(3, painter.starType);
            painter.OnCanceled();
            Assert.Equal(0, painter.starType);
        }

        [Fact]
        public void CloseDialogHidesThenDestroys()
        {
            Player.Reset();
            UICloseDialog closer = new GameObject("Close").AddComponent<UICloseDialog>();
            // The first click has no dialog assigned and must do nothing and not throw.
            closer.SendMessage("OnClick");
            closer.dialog = new GameObject("Plain").AddComponent<UIDialogBase>();
            closer.SendMessage("OnClick");
            Player.Frame();
            Assert.False(closer.dialog);

            closer.dialog = new GameObject("Animated").AddComponent<UIDialogBase>();
            // With a hide debut of 0.5 s, the dialog is still alive and below y 0 after 0.3 s, and
            // gone after 0.6 s, past the hide time.
            closer.hideDebut = closer.dialog.gameObject.AddComponent<iTweenDebut>();
            closer.hideDebut.hideDuration = 0.5f;
            closer.SendMessage("OnClick");
            Player.Wait(0.3f);
            Assert.True(closer.dialog && closer.dialog.transform.localPosition.y < 0f);
            Player.Wait(0.3f);
            Assert.False(closer.dialog);
        }

        /// <summary>
        /// Each row gives the trigger, the message sent with its argument and the number of events
        /// expected. Hover-true ignores a false hover and press-false ignores a true press, so both
        /// expect 0, while OnActivate fires for false as well.
        /// </summary>
        [Theory]
        [InlineData(Trigger.OnClick, "OnClick", null, 1)]
        [InlineData(Trigger.OnDoubleClick, "OnDoubleClick", null, 1)]
        [InlineData(Trigger.OnHoverTrue, "OnHover", false, 0)]
        [InlineData(Trigger.OnPressFalse, "OnPress", true, 0)]
        [InlineData(Trigger.OnSelectTrue, "OnSelect", true, 1)]
        [InlineData(Trigger.OnActivate, "OnActivate", false, 1)]
        public void EventTweenerSendsAfterDelay(Trigger trigger, string message, object arg, int expected)
        {
            Player.Reset();
            EventSink sink = new GameObject("Sink").AddComponent<EventSink>();
            UIEventTweener tweener = new GameObject("Button").AddComponent<UIEventTweener>();
            tweener.trigger = trigger;
            tweener.eventReceiver = tweener.eventArgument = sink.gameObject;
            tweener.eventHandler = "OnEvent";
            tweener.delay = 0.2f;
            tweener.SendMessage(message, arg);
            // With a 0.2 s delay nothing reaches the sink after one frame; after Wait(0.2) the
            // count equals expected.
            Player.Frame();
            Assert.Equal(0, sink.got);
            Player.Wait(0.2f);
            Assert.Equal(expected, sink.got);
            // A disabled tweener must send nothing more, even after waiting past the delay.
            tweener.enabled = false;
            tweener.SendMessage(message, arg);
            Player.Wait(0.3f);
            Assert.Equal(expected, sink.got);
        }

        [Fact]
        public void CloneTweenPlaysCopiesThenDestroysThem()
        {
            Player.Reset();
            new GameObject("Cache").AddComponent<ObjectCacheManager>();
            GameObject star = new GameObject("Star");
            star.AddComponent<TweenColor>().duration = 0.5f;
            UICloneTween clone = star.AddComponent<UICloneTween>();
            clone.interval = 0.1f;
            // Three copies at 0.1 s intervals all exist by 0.25 s, with their 0.5 s colour tween
            // still running (factor under 1). By 0.85 s each copy, started no later than 0.25 s,
            // has run its 0.5 s and been destroyed, leaving only the original.
            clone.Play(3);
            Player.Wait(0.25f);
            UICloneTween[] copies = Object.FindObjectsOfType<UICloneTween>().Where(c => c != clone).ToArray();
            Assert.Equal(3, copies.Length);
            Assert.All(copies, c => Assert.True(c.tweeners[0].enabled && c.tweeners[0].tweenFactor < 1f));
            Player.Wait(0.6f);
            Assert.Single(Object.FindObjectsOfType<UICloneTween>());
        }

        [Fact]
        public void WeatherScoreFliesToTargetAndAddsScore()
        {
            Player.Reset();
            GameObject managers = new GameObject("Managers");
            managers.AddComponent<ObjectCacheManager>();
            SoundManager sound = managers.AddComponent<SoundManager>();
            GameFXManager fx = managers.AddComponent<GameFXManager>();
            UIWeatherScore score = new GameObject("Score").AddComponent<UIWeatherScore>();
            score.labelScore = score.gameObject.AddComponent<UILabel>();
            score.target = new GameObject("Target").transform;
            score.target.position = new Vector3(100f, 200f, 0f);
            score.audioScore = new AudioClip("score");
            // Play shows +50 at once. After 1.1 s the score has reached the target's y of 200,
            // hidden itself, added 50 to GameFXManager.weatherScore and played the clip, which
            // Player logs as [sound] score.
            score.Play(Vector3.zero, 50);
            Assert.Equal("+50", score.labelScore.text);
            Player.Wait(1.1f);
            Assert.False(score.gameObject.activeSelf);
            Assert.Equal(50, fx.weatherScore);
            Assert.Equal(200f, score.transform.position.y, 1);
            Assert.Contains("[sound] score", Player.log);

            // With FX sound off, PlaySound on the FX channel must log nothing.
            sound.ToggleSound(SoundType.FX, false);
            Player.log.Clear();
            sound.PlaySound(score.audioScore, SoundType.FX, 1f);
            Assert.Empty(Player.log);
        }

        [Fact]
        public void HelperCallbacksOpenDialogsAndWaitingFollowsKeys()
        {
            Player.Reset();
            UIManager ui = TestScene.CreateUI();
            new GameObject("AlvaraHelper").AddComponent<AlvaraHelper>();
            // SendMessageFromJava delivers a method name and string to the AlvaraHelper object; a
            // successful share opens a common dialog without a close button.
            Player.SendMessageFromJava("AlvaraHelper", "ShareCallBack", "ShareSuccess");
            Player.Frame();
            UIDlgCommon share = Object.FindObjectOfType<UIDlgCommon>();
            Assert.Equal("Shared!", share.labelText.text);
            Assert.False(share.showCloseButton);
            Button(share, "OK").OnClick();
            // An invitation error with a null argument still opens an Invitation Failed dialog.
            Player.SendMessageFromJava("AlvaraHelper", "OnErrorInvitation", null);
            Player.Frame();
            Assert.Equal("Invitation Failed", Object.FindObjectOfType<UIDlgCommon>().labelTitle.text);
            // A key with no translation comes back unchanged.
            Assert.Equal("Unknown/Key", LocalizationManager.instance.Get("Unknown/Key"));
            // The waiting indicator follows keys: it stays on after a is ended while b is still
            // waiting, and goes off only when both are ended.
            ui.StartWaiting("a");
            ui.StartWaiting("b");
            ui.EndWaiting("a");
            Assert.True(ui.waitingIndicator.activeSelf);
            ui.EndWaiting("b");
            Assert.False(ui.waitingIndicator.activeSelf);
        }

        [Fact]
        public void QuitGameSubMenuAndRankingInvitation()
        {
            Player.Reset();
            // QuitGame must clear a pending isExit within its first frame.
            EscapeInput.isExit = true;
            new GameObject("Quit").AddComponent<QuitGame>();
            GameObject game = new GameObject("Game");
            game.AddComponent<LoginManager>();
            game.AddComponent<Navigation>();
            game.AddComponent<NorneFen.Version.VersionManager>();
            Title title = game.AddComponent<Title>();
            title.loginStarterSingle = game.AddComponent<LoginStarter>();
            title.loginStarterQQ = game.AddComponent<LoginStarter>();
            title.loginStarterQQ.loginType = LoginStarter.QQ;
            Player.Frame();
            Assert.False(EscapeInput.isExit);
            // After PlayQQ a new sub-menu panel survives its first frame; after PlaySingle a new
            // one is destroyed within it.
            title.PlayQQ();
            DestroySubMenuPanel panel = new GameObject("SubMenu").AddComponent<DestroySubMenuPanel>();
            Player.Frame();
            Assert.True(panel);
            title.PlaySingle();
            panel = new GameObject("SubMenu").AddComponent<DestroySubMenuPanel>();
            Player.Frame();
            Assert.False(panel);

            UIDlgRanking ranking = new GameObject("Ranking").AddComponent<UIDlgRanking>();
            InvitationView view = TestScene.Child(ranking.gameObject, "View").AddComponent<InvitationView>();
            // Setting invitation on the ranking dialog must show up in the [DataObservable] field
            // of a view on a child object.
            ranking.invitation = true;
            Assert.True(view.invitation);
        }
    }
}
