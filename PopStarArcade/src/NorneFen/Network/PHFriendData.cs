/*
 * Fetches the stored values of several users in one request. RequestFriendData fills UserIds and
 * Keys and sends through NetworkManager. When the reply comes, OnReceive runs before the caller's
 * callback (RequestPacketBase.Receive order), so SNSManager's users already hold the new values
 * when the caller hears back.
 */
using System;

namespace NorneFen.Network
{
    public class FriendDataRequest : PacketDataBase
    {
        public string[] UserIds;
        public string Keys;
    }

    /// <summary>
    /// One user's values of the requested keys.
    /// </summary>
    public class FriendValues
    {
        public string UserId;
        /// <summary>
        /// These field names match the keys SNSUser.SetData writes through nameof, so "MaxScore"
        /// and "MaxStage" read back from user[key].
        /// </summary>
        public long MaxScore;
        public long MaxStage;
    }

    public class FriendDataResponse : ResponsePacketDataBase
    {
        /// <summary>
        /// Stays null in a failed reply, since Fail and ClientNVP's catch build a fresh response
        /// and set only the error fields.
        /// </summary>
        public FriendValues[] Friends;
    }

    public class PHFriendData : PacketHandler<FriendDataRequest, FriendDataResponse>
    {
        public static new PHFriendData instance
        {
            // This is null if the shared handler instance is not a PHFriendData.
            get { return PacketHandler<FriendDataRequest, FriendDataResponse>.instance as PHFriendData; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.RequestFriendData; }
        }

        /// <summary>
        /// Every reply refreshes the users' values, so a rebuilt friend list shows them.
        /// </summary>
        public override bool OnReceive(RequestPacketBase<FriendDataRequest, FriendDataResponse> request, ResponsePacketBase<FriendDataRequest, FriendDataResponse> response)
        {
            // errorCode 0 is SUCCESS. Replies built by Fail, or by ClientNVP on an error, carry a
            // non-zero code and are skipped.
            if (response.packetData.errorCode == 0 && response.packetData.Friends != null && SNSManager.instance)
                SNSManager.instance.ApplyFriendData(response.packetData.Friends);
            return true;
        }

        /// <summary>
        /// keys: comma list ("MaxScore,MaxStage"); an unknown id answers UNKNOWN_USER.
        /// </summary>
        public void RequestFriendData(string[] userIds, string keys, Action<FriendDataRequest, FriendDataResponse> onResponse)
        {
            RequestPacketBase<FriendDataRequest, FriendDataResponse> request = NewRequest(onResponse);
            request.packetData.UserIds = userIds;
            request.packetData.Keys = keys;
            network.SendRequest(request);
        }
    }
}
