using NorneFen.Network;

namespace PopStarArcade
{
    /// <summary>
    /// Who used which item and how many (sent by PHUploadUseItem).
    /// </summary>
    public class UseItemStatistics
    {
        public string username;
        public string nickname;
        public string props_type;
        public string props_amount;
    }

    public class UploadUseItemRequest : PacketDataBase
    {
        public UseItemStatistics StatisticsData = new UseItemStatistics();
    }

    public class UploadUseItemResponse : ResponsePacketDataBase
    {
    }
}
