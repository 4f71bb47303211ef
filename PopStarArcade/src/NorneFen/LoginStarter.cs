using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// One login button's kind: "Single" logs in stand-alone, "QQ" and "WeChat" sign in through the Android side.
    /// </summary>
    public class LoginStarter : MonoBehaviour
    {
        public const string Single = "Single";
        public const string QQ = "QQ";
        public const string WeChat = "WeChat";

        public string loginType = Single;

        public void Login()
        {
            LoginManager.instance.Login(loginType);
        }
    }
}
