/*
 * Controls the title screen. Awake hides the intro objects and registers this instance for Get.
 * Start subscribes to login events, asks VersionManager for the version and starts the intro tween
 * coroutine. The Play buttons record the login type, set mPlay and start a LoginStarter.
 * OnLoggedIn loads the next scene only after one of them has set mPlay, so a login that happens
 * without a button press keeps the title on screen. QQ and WeChat logins are replaced by an update
 * notice while the version state is VS_MUST_UPDATE.
 */
using UnityEngine;
using System.Collections;
using NorneFen;
using NorneFen.UI;
using NorneFen.FX;
using NorneFen.SNS;
using NorneFen.Version;


namespace PopStarArcade
{
    public class Title : MonoBehaviour
    {
        /// <summary>
        /// Other components read this through Title.Get.login; DestroySubMenuPanel, for example,
        /// removes itself for Single.
        /// </summary>
        public enum LoginType
        {
            Single,
            /// <summary>
            /// QQ登录触发事件
            /// </summary>
            QQLogin,
            /// <summary>
            /// 微信登录，触发事件
            /// </summary>
            WeixinLogin
        }

        /// <summary>
        /// 好友分享类型
        /// </summary>
        public enum ShareType
        {
            NONE,
            QQ_LOGIN,
            WENXI_LOGIN,
            QQ_RELATION_SELF,
            QQ_RELATION_FRIEND,
            WENXI_RELATION_SELF,
            WEIXI_RELATION_FRIEND,
            QQ_SHARE,
            QQ_INVITE
        }


        /// <summary>
        /// OnLoggedIn picks between these two scene names by LoginManager.isStandAlone.
        /// </summary>
        public string sceneStandAlone = "MainMenu";
        public string sceneSNS = "MainGate";

        public LoginStarter loginStarterQQ;
        public LoginStarter loginStarterWeChat;
        public LoginStarter loginStarterSingle;

        public AudioClip audioShow;
        public float audioShowDelay = 0.15f;

        /// <summary>
        /// initTweeners are shown one at a time. loopTweeners and randomTweeners are read with the
        /// same index, so randomTweeners needs at least as many entries as loopTweeners.
        /// </summary>
        public GameObject[] initTweeners = new GameObject[0];
        public GameObject[] loopTweeners = new GameObject[0];
        public GameObject[] randomTweeners = new GameObject[0];
        public float tweenGap = 0.2f;
        public float tweenDelay = 2.0f;

        bool mPlay = false;

        [HideInInspector]
        public LoginType login = LoginType.Single;

        int playMode = 0;

		/// <summary>
		/// Holds the most recently awakened Title; Get returns null until one has run Awake.
		/// </summary>
		static Title title = null;

        void Awake()
        {
            for (int i = 0; i < initTweeners.Length; ++i)
                initTweeners[i].SetActive(false);
			title = this;
        }

		public static Title Get{
		get{
			return title;
		}
		}

        void Start()
        {
            LoginManager.instance.onLoggedIn.Add(OnLoggedIn);
            LoginManager.instance.onLoggedOut.Add(OnLoggedOut);
            CheckVersionNumber();
            StartCoroutine(ProcessTween());
        }
        void OnDestroy()
        {
            // Unity objects convert to false once destroyed, so the unsubscribe is skipped when
            // the manager is already gone.
            if (LoginManager.instance)
            {
                LoginManager.instance.onLoggedIn.Remove(OnLoggedIn);
                LoginManager.instance.onLoggedOut.Remove(OnLoggedOut);
            }
        }
        private void CheckVersionNumber()
        {
            VersionManager.instance.SendGetVersion();
        }

        IEnumerator ProcessTween()
        {
            // With tweenGap 0.2 and three init tweeners, they appear at 0.2, 0.4 and 0.6 s. The
            // loop then begins after a further 0.2 + tweenDelay seconds.
            yield return new WaitForSeconds(tweenGap);
            {
                for (int i = 0; i < initTweeners.Length; ++i)
                {
                    initTweeners[i].SetActive(true);
                    if (audioShow)
                        SoundManager.instance.PlaySound(audioShow, SoundType.FX, 1f, 1f, false, audioShowDelay);
                    yield return new WaitForSeconds(tweenGap);
                }
            }
            yield return new WaitForSeconds(tweenDelay);
            while (true)
            {
                for (int i = 0; i < loopTweeners.Length; ++i)
                {
                    // Each slot plays its loop tween with 80% chance and its matching random tween
                    // otherwise.
                    if (Random.Range(0f, 1f) < 0.8f)
                        PlayTween(loopTweeners[i]);
                    else
                        PlayTween(randomTweeners[i]);
                    yield return new WaitForSeconds(tweenGap);
                }
                // Pads each cycle so it lasts tweenDelay in total. With four loop tweeners, 2.0 -
                // 0.2 * 4 = 1.2 s of padding.
                yield return new WaitForSeconds(tweenDelay - tweenGap * loopTweeners.Length);
            }
        }
        void PlayTween(GameObject go)
        {
            UITweener[] tweeners = go.GetComponents<UITweener>();
            foreach (UITweener tweener in tweeners)
            {
                // Resetting before PlayForward makes a tween that has already played start again
                // from its beginning.
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }

        void OnLoggedIn()
        {
            if (!mPlay)
                return;
            Navigation.instance.LoadSceneAsync(LoginManager.instance.isStandAlone ? sceneStandAlone : sceneSNS);
        }
        void OnLoggedOut()
        {
        }
        public void PlaySingle()
        {
            login = LoginType.Single;
            mPlay = true;
            loginStarterSingle.Login();
        }

        public void PlayQQ()
        {
            if (VersionManager.instance.State == VersionState.VS_MUST_UPDATE)
            {
                VersionManager.instance.OpenBLNotice();
            }
            else
            {
                login = LoginType.QQLogin;
                // Passes the chosen login type to the Android plugin call before the login starts.
                AlvaraHelper.AndroidPlugin("judgeInstallApplicationType", login);
                mPlay = true;
                loginStarterQQ.Login();
            }
        }


        IEnumerator ProcessTest(string str)
        {
            // Waits one frame before forwarding str to NotInstallApplicationCallBack.
            yield return null;

            AlvaraHelper.Instance.NotInstallApplicationCallBack(str);
        }

        public void ConfirmPlayWeChat()
        {
            login = LoginType.WeixinLogin;
            AlvaraHelper.AndroidPlugin("judgeInstallApplicationType", login);

            UIDlgCommon dlg = UIManager.instance.OpenDialog<UIDlgCommon>(DialogType.Common);
            dlg.title = "Word/Tip";
            dlg.text = "Dialog/ConfirmWeChat/Content";
            // Continue leads to OnPlayWeChatOK; Cancel has no callback.
            dlg.AddLabelButton("Button/Continue", false, OnPlayWeChatOK);
            dlg.AddLabelButton("Button/Cancel", true, null);
        }
        void OnPlayWeChatOK(UIDialogBase dlg, object arg)
        {
            login = LoginType.WeixinLogin;
            // Clearing hideDebut and hideDebuts leaves the dialog no hide animations to run as it
            // closes, before the login starts.
            dlg.hideDebut = null;
            dlg.hideDebuts = new iTweenDebut[0];
            dlg.CloseDialog();
            PlayWeChat();
        }

        public void PlayWeChat()
        {
            // Same version gate as PlayQQ; PlayWeChat can also be called directly, without going
            // through the confirmation dialog.
            if (VersionManager.instance.State == VersionState.VS_MUST_UPDATE)
            {
                VersionManager.instance.OpenBLNotice();
            }
            else
            {
                login = LoginType.WeixinLogin;
                AlvaraHelper.AndroidPlugin("judgeInstallApplicationType", login);
                mPlay = true;
                loginStarterWeChat.Login();
            }
        }
    }
}
