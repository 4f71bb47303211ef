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
        public string Name;
        public long MaxScore;
        public long MaxStage;
    }

    public class FriendDataResponse : ResponsePacketDataBase
    {
        public FriendValues[] Friends;
    }

    public class PHFriendData : PacketHandler<FriendDataRequest, FriendDataResponse>
    {
        public static new PHFriendData instance
        {
            get { return PacketHandler<FriendDataRequest, FriendDataResponse>.instance as PHFriendData; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.RequestFriendData; }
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
