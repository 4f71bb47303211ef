/*
 * Turns the sign-in JSON into SNSUser objects and passes the user, the friend list and the login
 * type to SNSManager.SetUser.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace NorneFen.SNS
{
    /// <summary>
    /// Reads the user info the Android sign-in sends: {"id","name","picture","type","friends":[{"id","name","picture"}]}.
    /// </summary>
    public class SNSApi
    {
        class UserInfo
        {
            public string id;
            public string name;
            public string picture;
            public string type;
            public UserInfo[] friends;
        }

        /// <summary>
        /// IncludeFields is needed because UserInfo uses public fields, which System.Text.Json
        /// ignores by default.
        /// </summary>
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        SNSManager mManager;

        public SNSApi(SNSManager manager)
        {
            mManager = manager;
        }

        public void InitUserInfo(string userInfo)
        {
            UserInfo info = JsonSerializer.Deserialize<UserInfo>(userInfo, Options);
            List<SNSUser> friends = new List<SNSUser>();
            // A missing friends array counts as empty. Each friend's own type and friends fields
            // are not used.
            foreach (UserInfo friend in info.friends ?? new UserInfo[0])
                friends.Add(new SNSUser(friend.id, friend.name, friend.picture));
            // A missing type becomes an empty string.
            mManager.SetUser(new SNSUser(info.id, info.name, info.picture), friends, info.type ?? string.Empty);
        }
    }
}
