/*
 * Request fields for counting one game event on the server: name, category, action, Count and
 * Remain. The response is empty, and a handler sends the request as the UploadLogCount packet
 * type.
 */
namespace NorneFen.Network
{
    public class LogCountRequest : PacketDataBase
    {
        public string Name;
        public string Category;
        public string Action;
        public int Count;
        public int Remain;
    }

    public class LogCountResponse : ResponsePacketDataBase
    {
    }

    /// <summary>
    /// Counts a game event (e.g. an item used) on the server.
    /// </summary>
    public class PHLogCount : PacketHandler<LogCountRequest, LogCountResponse>
    {
        public static new PHLogCount instance
        {
            // Null when the last handler constructed for these type arguments is not a PHLogCount.
            get { return PacketHandler<LogCountRequest, LogCountResponse>.instance as PHLogCount; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.UploadLogCount; }
        }

        public void RequestLogCount(string name, string category, string action, int count, int remain)
        {
            // Created with no callback, so the caller never sees the response or any error.
            RequestPacketBase<LogCountRequest, LogCountResponse> request = NewRequest(null);
            request.packetData.Name = name;
            request.packetData.Category = category;
            request.packetData.Action = action;
            request.packetData.Count = count;
            request.packetData.Remain = remain;
            network.SendRequest(request);
        }
    }
}
