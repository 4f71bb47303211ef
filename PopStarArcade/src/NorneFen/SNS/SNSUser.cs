using System.Collections.Generic;
using NorneFen.Network;

namespace NorneFen.SNS
{
    public class SNSUser
    {
        public string id;
        public string name;
        public string pictureURL;

        Dictionary<string, SNSUserValue> mValues = new Dictionary<string, SNSUserValue>();

        public SNSUser(string id, string name, string pictureURL)
        {
            this.id = id;
            this.name = name;
            this.pictureURL = pictureURL;
        }

        /// <summary>
        /// The value stored under key; a key never set reads 0.
        /// </summary>
        public SNSUserValue this[string key]
        {
            get
            {
                SNSUserValue value;
                if (!mValues.TryGetValue(key, out value))
                {
                    value = new SNSUserValue();
                    mValues.Add(key, value);
                }
                return value;
            }
        }

        /// <summary>
        /// Asks the game server for this user's values (kept as they are when there is no server).
        /// </summary>
        public void UpdateData()
        {
            SNSManager.instance.RequestFriendData(new string[] { id }, null);
        }

        public void SetData(FriendValues values)
        {
            this[nameof(values.MaxScore)].number = values.MaxScore;
            this[nameof(values.MaxStage)].number = values.MaxStage;
        }
    }
}
