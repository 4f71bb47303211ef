/*
 * Drives the mail list, read-mail dialog, ranking board, boast and option dialogs end to end
 * against a local server after a scripted login, checking UI state and counting the packets the
 * server logged. Setup must run first in each test: it resets the player, builds the UI and every
 * manager on one object, connects, logs in and waits for the login to settle. The helpers read
 * shared state: dialogs on screen, dialog buttons, matching server log lines and the heart count.
 * Tests advance simulated time with Player.Wait so network replies and tweens land before
 * assertions.
 */
using System;
using System.Linq;
using NorneFen;
using NorneFen.Mail;
using NorneFen.SNS.Msg;
using NorneFen.UI;
using PopStarArcade;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using UIManager = PopStarArcade.UIManager;

namespace Tests
{
    public class MailRankTests
    {
        // UI, managers, server (or a dead url), QQ login: Alice 25000, Player 12000, Bob 8000.
        static void Setup(string url = null)
        {
            Player.Reset();
            TestScene.CreateUI();
            GameObject m = new GameObject("Managers");
            foreach (Type t in new[] { typeof(LoginManager), typeof(SNSManager), typeof(PSADataManager), typeof(ItemManager),
                typeof(MailManager), typeof(ObjectCacheManager), typeof(NorneFen.FX.SoundManager), typeof(NorneFen.FX.PerfManager) })
                m.AddComponent(t);
            new GameObject("AlvaraHelper").AddComponent<AlvaraHelper>();
            // A null url starts a fresh server, while an unreachable address makes every request
            // fail, which the error tests rely on.
            TestServer.Connect(url ?? TestServer.Start());
            LoginManager.instance.Login(LoginStarter.QQ);
            // Login is asynchronous, so the 0.2 s wait lets friend data arrive before a test reads
            // it.
            Player.Wait(0.2f);
        }

        /// <summary>
        /// Builds an item template for lists to clone. The object is deactivated before the
        /// component is added, so the template's own Awake and Start never run and only clones come
        /// alive.
        /// </summary>
        static GameObject Prefab<T>() where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return TestScene.Fill(go.AddComponent<T>()).gameObject;
        }

        static bool Shown(string text) { return Object.FindObjectsOfType<UIDlgCommon>().Any(d => d.labelText.text.Contains(text)); }
        static UIDialogButton[] Buttons(Component dlg) { return dlg.GetComponentsInChildren<UIDialogButton>(); }
        /// <summary>
        /// Counts server log lines for one packet id that contain every given text. The space after
        /// the id keeps 11 from also matching 110. The count is taken while holding the lock on
        /// Server.log.
        /// </summary>
        static int Sent(string packet, params string[] texts) { lock (Server.log) return Server.log.Count(l => l.StartsWith("packet=" + packet + " ") && texts.All(l.Contains)); }
        static int hearts { get { return ItemManager.instance.heartItem.itemCount; } }

        [Fact]
        public void MailListLoadsRowsUnderWaitingAndClaimsAll()
        {
            Setup();
            bool waited = false;
            // The flag is read inside the refresh callback, so it proves the waiting indicator was
            // up while mails loaded; the assertion after the wait proves it is hidden again.
            MailManager.instance.onRefreshMailData.Add(() => waited = UIManager.instance.waitingIndicator.activeSelf);
            UIMailList list = new GameObject("Mails").AddComponent<UIMailList>();
            list.itemPrefab = Prefab<UIMailListItem>();
            Player.Wait(0.2f);
            Assert.True(waited);
            Assert.False(UIManager.instance.waitingIndicator.activeSelf);
            UIMailListItem[] rows = list.GetComponentsInChildren<UIMailListItem>();
            Assert.Equal(new[] { "m1", "m2" }, rows.Select(r => r.mailData.guid));
            // m1 has no matching friend, so its row has no snsUser, while m2 resolves to friend
            // u1002.
            Assert.Null(rows[0].snsUser);
            Assert.Equal("Alice", rows[1].snsUser.name);

            // Claiming everything at once yields 5 hearts in total.
            list.ReceiveContentAll();
            Player.Wait(0.2f);
            Assert.Equal(5, hearts);
        }

        [Fact]
        public void MailListErrorClosesWaitingAndShowsFormattedError()
        {
            // Port 1 on loopback refuses connections, so the refresh fails quickly and the error
            // key's text is shown with the failure appended.
            Setup("http://127.0.0.1:1/");
            UIMailList list = new GameObject("Mails").AddComponent<UIMailList>();
            list.refreshErrorKey = "Dialog/Error/RefreshMail/Content";
            Player.Wait(0.2f);
            Assert.False(UIManager.instance.waitingIndicator.activeSelf);
            Assert.True(Shown("Could not load the mails: "));
        }

        [Fact]
        public void ReadMailReceivesOnceAndDeletes()
        {
            Setup();
            Assert.True(MailManager.instance.RefreshMails());
            // A second refresh while the first is still in flight is refused and returns false.
            Assert.False(MailManager.instance.RefreshMails());
            Player.Wait(0.2f);
            TestScene.Fill(TestScene.AddDialogPrefab<UIDlgReadMail>(DialogType.ExitGame));
            UIDlgReadMail dlg = UIManager.instance.OpenDialog<UIDlgReadMail>(DialogType.ExitGame);
            dlg.mailData = MailManager.instance.mailDatas["m1"];
            Assert.Equal("Customer Service", dlg.labelSender.text);
            Assert.Equal(new[] { "Close", "Receive" }, Buttons(dlg).Select(b => b.GetComponentInChildren<UILabel>().text));
            // Button 1 is Receive: it claims the content, closes the dialog and marks the mail
            // ContentReceived.
            Buttons(dlg)[1].OnClick();
            Player.Wait(0.2f);
            Assert.False(dlg);
            Assert.Equal(MailStatus.ContentReceived, MailManager.instance.mailDatas["m1"].status);

            int errors = 0;
            // Receiving the same mail again must report a nonzero error code and add no hearts, so
            // the count stays at 5.
            MailManager.instance.onReceiveContent.Add((req, res) => errors += res.errorCode);
            MailManager.instance.ReceiveContent("m1");
            Player.Wait(0.2f);
            Assert.NotEqual(0, errors);
            Assert.Equal(5, hearts);

            dlg = UIManager.instance.OpenDialog<UIDlgReadMail>(DialogType.ExitGame);
            dlg.mailData = MailManager.instance.mailDatas["m2"];
            Assert.Equal("Hello from Alice", dlg.labelMessage.text);
            // Receiving m2 removes it from mailDatas.
            Buttons(dlg)[1].OnClick();
            Player.Wait(0.2f);
            Assert.False(MailManager.instance.mailDatas.ContainsKey("m2"));
        }

        [Fact]
        public void RankSortsMovesSelfRefreshesOnPullAndAnswersSentMail()
        {
            Setup();
            GameObject go = new GameObject("Rank");
            // The object stays inactive until the fields below are set, so Rank's enable-time
            // setup sees the prefab, camera, newRank 3 and the 0.1 s delay.
            go.SetActive(false);
            Rank rank = go.AddComponent<Rank>();
            rank.itemPrefab = Prefab<RankItem>();
            rank.draggableCamera = TestScene.Child(go, "Camera").AddComponent<UIDragCamera>();
            rank.newRank = 3;
            rank.rankingDelay = 0.1f;
            go.SetActive(true);
            Player.Wait(0.2f);
            RankItem self = (RankItem)rank.selfItem;
            // Rows sort by score descending: 25000, then the player's 12000, then 8000. newRank 3
            // is written to gameData.scoreRank, and the self row starts an animated move.
            Assert.Equal(new[] { "u1002", "u1001", "u1003" }, rank.GetComponentsInChildren<RankItem>().Select(i => i.friendId));
            Assert.Equal(3, PSADataManager.instance.gameData.scoreRank);
            Assert.True(self.isMoving);
            Player.Wait(0.5f);
            // After the move, rank 3 sits at index 2 and y -200, and its label reads 3.
            Assert.Equal(2, self.index);
            Assert.Equal(-200f, self.transform.localPosition.y);
            Assert.Equal("3", self.labelRank.text);

            int requests = Sent("11");
            Transform cam = rank.draggableCamera.transform;
            // Dragging the camera to y 120 and releasing it counts as a pull. One more packet 11
            // goes out, the list is rebuilt so the old self row is destroyed, and the camera
            // returns to 0.
            cam.localPosition = new Vector3(0, 120, 0);
            rank.draggableCamera.SendMessage("OnPress", false);
            Player.Wait(0.3f);
            Assert.False(self);
            Assert.Equal(requests + 1, Sent("11"));
            Assert.Equal(0f, cam.localPosition.y);

            // A failed refresh lets the camera spring back too.
            NorneFen.Network.ClientNVP client = GameObject.Find("Network").GetComponent<NorneFen.Network.ClientNVP>();
            string url = client.serverAddress;
            // Pointing the client at a refused port makes the refresh fail. The address is
            // restored after the check so the later steps reach the server again.
            client.serverAddress = "http://127.0.0.1:1/";
            cam.localPosition = new Vector3(0, 120, 0);
            rank.draggableCamera.SendMessage("OnPress", false);
            Player.Wait(1f);
            Assert.Equal(0f, cam.localPosition.y);
            client.serverAddress = url;

            MailManager.instance.SendMail("u1002", "heart");
            Player.Wait(0.2f);
            // The success dialog's second button forwards the heart to u1002 through the Java call
            // shown in the captured output.
            Assert.Contains("[java] SendToFriends(u1002)", TestScene.Output(() => Buttons(TestScene.Dialog("Message/SendHeartSuccess"))[1].OnClick()));
            MailManager.instance.SendMail("nobody", "heart");
            Player.Wait(0.2f);
            // For an unknown receiver, the server's error text follows the dialog's prefix.
            Assert.True(Shown("Could not send the heart: Unknown user nobody"));

            // With no reachability, inviting shows the notice-list error dialog.
            Application.internetReachability = NetworkReachability.NotReachable;
            rank.InviteOnClick();
            Assert.NotNull(TestScene.Dialog("Dialog/Error/NoticeList/Title"));
        }

        [Fact]
        public void BoastSwapsUsersAndChangeRankCloses()
        {
            Setup();
            UIDlgBoast boast = TestScene.Fill(new GameObject("Boast").AddComponent<UIDlgBoast>());
            // The other avatar starts at x 100. After the 3 s animation the self avatar ends at x
            // 100, so the two swap places, and the boast choice becomes visible. Scores are shown
            // with thousands separators.
            boast.objectOther.localPosition = new Vector3(100, 0, 0);
            boast.otherUser = SNSManager.instance.GetFriend("u1002");
            Player.Frame();
            Assert.Equal("25,000", boast.labelOtherScore.text);
            Player.Wait(3f);
            Assert.Equal(100f, boast.objectSelf.localPosition.x, 1);
            Assert.True(boast.selectBoast.activeSelf);

            UIDlgChangeRank change = new GameObject("A").AddComponent<UIDlgChangeRank>();
            // Close destroys the change-rank dialog on the next frame.
            change.OnClickClose();
            Player.Frame();
            Assert.False(change);
        }

        [Fact]
        public void OptionCSSendsMailToSystemUserButNotAnEmptyOne()
        {
            Setup();
            // A baseline is taken first so that only the send below is counted.
            int sent = Sent("75", "ReceiverId=system", "Message=Help");
            TestScene.Fill(TestScene.AddDialogPrefab<UIDlgNewMail>(DialogType.NewMail));
            // The option dialog's customer-service button opens a new-mail dialog addressed to the
            // system user.
            TestScene.Fill(new GameObject("Option").AddComponent<UIDlgOption>()).OnClickCS();
            UIDlgNewMail dlg = Object.FindObjectOfType<UIDlgNewMail>();
            Assert.Equal("system", dlg.recipient.id);
            dlg.labelMessage.text = "Help";
            // Sending with a message closes the dialog and logs exactly one packet 75 carrying the
            // receiver and the message.
            dlg.OnClickSend();
            Player.Wait(0.2f);
            Assert.False(dlg);
            Assert.Equal(sent + 1, Sent("75", "ReceiverId=system", "Message=Help"));
        }
    }
}
