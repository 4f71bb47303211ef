using System;
using System.Collections.Generic;
using NorneFen.Network;
using NorneFen.SNS;

namespace NorneFen
{
    /// <summary>
    /// The signed-in SNS user and friends. Without a signed-in user (stand-alone) it is a dummy.
    /// </summary>
    public class SNSManager : ManagerLogic<SNSManager, Status>
    {
        /// <summary>The values fetched for every user (SNSUser.SetData stores them).</summary>
        const string DataKeys = "MaxScore,MaxStage";

        public SNSApi api { get; private set; }
        public SNSUser selfUser { get; private set; }
        /// <summary>"SNSQQ", "WeChat" or "" when stand-alone.</summary>
        public string snsType { get; private set; }

        SNSUser mSystemUser;
        List<SNSUser> mFriends = new List<SNSUser>();

        public bool isDummy
        {
            get { return selfUser == null; }
        }

        public SNSUser systemUser
        {
            get
            {
                if (mSystemUser == null)
                    mSystemUser = new SNSUser("system", LocalizationManager.instance ? LocalizationManager.instance.Get("Label/CustomerService") : "Customer Service", string.Empty);
                return mSystemUser;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            api = new SNSApi(this);
            snsType = string.Empty;
        }

        public void SetUser(SNSUser self, List<SNSUser> friends, string type)
        {
            selfUser = self;
            mFriends = friends;
            snsType = type;
            EnterStatus(Status.LoggedIn);
            // The login completes once the users' scores are in (or at once without a server).
            RequestFriendData(GetFriendIds(true), OnLoginData);
        }

        void OnLoginData()
        {
            if (LoginManager.instance)
                LoginManager.instance.CompleteLogin();
        }

        public void ClearUser()
        {
            selfUser = null;
            mFriends = new List<SNSUser>();
            snsType = string.Empty;
            EnterStatus(Status.LoggedOut);
        }

        public SNSUser GetFriend(string userId)
        {
            if (selfUser != null && selfUser.id == userId)
                return selfUser;
            return mFriends.Find(delegate(SNSUser user) { return user.id == userId; });
        }

        public string[] GetFriendIds(bool includeSelf)
        {
            List<string> ids = new List<string>();
            if (includeSelf && selfUser != null)
                ids.Add(selfUser.id);
            foreach (SNSUser friend in mFriends)
                ids.Add(friend.id);
            return ids.ToArray();
        }

        /// <summary>
        /// Fetches the users' values from the game server into the SNSUsers, then calls done (also when
        /// there is no server or the request fails).
        /// </summary>
        public void RequestFriendData(string[] userIds, Action done)
        {
            if (!NetworkManager.instance || PHFriendData.instance == null || userIds.Length == 0)
            {
                if (done != null)
                    done();
                return;
            }
            PHFriendData.instance.RequestFriendData(userIds, DataKeys, delegate(FriendDataRequest request, FriendDataResponse response)
            {
                if (done != null)
                    done();
            });
        }

        public void ApplyFriendData(FriendValues[] values)
        {
            foreach (FriendValues value in values)
            {
                SNSUser user = GetFriend(value.UserId);
                if (user != null)
                    user.SetData(value);
            }
        }
    }
}
