using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// Logs in stand-alone at once or through an SNS sign-in (completed by SNSManager when the user info arrives).
    /// The login kind is kept in PlayerPrefs so a later Login() logs in the same way.
    /// </summary>
    public class LoginManager : ManagerLogic<LoginManager, LoginStatus>
    {
        const string KeyLoginType = "LoginType";

        public List<Action> onLoggedIn = new List<Action>();
        public List<Action> onLoggedOut = new List<Action>();

        string mLoginType;

        public bool isLoggedIn
        {
            get { return status == LoginStatus.LoggedIn; }
        }

        public bool isStandAlone
        {
            get { return isLoggedIn && mLoginType == LoginStarter.Single; }
        }

        public bool isOnline
        {
            get { return isLoggedIn && !isStandAlone && Application.internetReachability != NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Logs in again the way the last login did (stand-alone when there was none).
        /// </summary>
        public void Login()
        {
            string loginType = mLoginType;
            if (string.IsNullOrEmpty(loginType))
                loginType = PlayerPrefs.GetString(KeyLoginType, LoginStarter.Single);
            Login(loginType);
        }

        public void Login(string loginType)
        {
            mLoginType = loginType;
            PlayerPrefs.SetString(KeyLoginType, loginType);
            if (loginType == LoginStarter.Single)
            {
                CompleteLogin();
                return;
            }

            EnterStatus(LoginStatus.LoggingIn);
            if (loginType == LoginStarter.QQ)
                AlvaraHelper.QQLogin();
            else
                AlvaraHelper.WeiXiLogin();
        }

        /// <summary>
        /// Called by SNSManager once the signed-in user is known.
        /// </summary>
        public void CompleteLogin()
        {
            EnterStatus(LoginStatus.LoggedIn);
            onLoggedIn.Invoke();
        }

        public void Logout(bool clear)
        {
            if (isLoggedIn && !isStandAlone)
                AlvaraHelper.LogOut();
            ClearLogin(clear);
            onLoggedOut.Invoke();
        }

        /// <summary>
        /// Drops the login and the stored login kind without telling the listeners.
        /// </summary>
        public void ClearLogin()
        {
            ClearLogin(true);
        }

        void ClearLogin(bool forget)
        {
            if (forget)
            {
                mLoginType = null;
                PlayerPrefs.DeleteKey(KeyLoginType);
            }
            if (SNSManager.instance)
                SNSManager.instance.ClearUser();
            EnterStatus(LoginStatus.LoggedOut);
        }
    }
}
