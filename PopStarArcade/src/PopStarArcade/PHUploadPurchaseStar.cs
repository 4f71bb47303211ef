/*
 * Packet types and a handler that report a finished purchase to the server.
 * RequestUploadPurchaseStar copies its eight strings into the request and sends it. No callback is
 * given, so no caller code sees the reply, and the response type adds nothing to the base fields.
 */
using NorneFen.Network;

namespace PopStarArcade
{
    public class UploadPurchaseStarRequest : PacketDataBase
    {
        public string OrderId;
        public string IccId;
        public string GoodId;
        public string GoodName;
        public string Uuid;
        public string PayType;
        public string Cash;
        public string Version;
    }

    public class UploadPurchaseStarResponse : ResponsePacketDataBase
    {
    }

    /// <summary>
    /// Reports a finished purchase to the server.
    /// </summary>
    public class PHUploadPurchaseStar : PacketHandler<UploadPurchaseStarRequest, UploadPurchaseStarResponse>
    {
        public static new PHUploadPurchaseStar instance
        {
            get { return PacketHandler<UploadPurchaseStarRequest, UploadPurchaseStarResponse>.instance as PHUploadPurchaseStar; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.UploadPurchaseStarRequest; }
        }

        /// <summary>
        /// Every parameter is a string, so the compiler can't catch two arguments that have been
        /// swapped; callers must keep this exact order.
        /// </summary>
        public void RequestUploadPurchaseStar(string orderId, string iccId, string goodId, string goodName, string uuid, string payType, string cash, string version)
        {
            // No response callback is passed, so the result of the upload reaches no caller from
            // here.
            RequestPacketBase<UploadPurchaseStarRequest, UploadPurchaseStarResponse> request = NewRequest(null);
            request.packetData.OrderId = orderId;
            request.packetData.IccId = iccId;
            request.packetData.GoodId = goodId;
            request.packetData.GoodName = goodName;
            request.packetData.Uuid = uuid;
            request.packetData.PayType = payType;
            request.packetData.Cash = cash;
            request.packetData.Version = version;
            network.SendRequest(request);
        }
    }
}
