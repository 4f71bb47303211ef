using System;
using NorneFen.Network;

namespace PopStarArcade
{
    public class BillingTypeRequest : PacketDataBase
    {
        public string ItemId;
    }

    public class BillingTypeResponse : ResponsePacketDataBase
    {
        public enum ErrorCode
        {
            Success,
            Failed,
        }

        public new ErrorCode errorCode;
        public string ProductId;
    }

    /// <summary>
    /// Asks the server which product sells the item.
    /// </summary>
    public class PHBillingType : PacketHandler<BillingTypeRequest, BillingTypeResponse>
    {
        public static new PHBillingType instance
        {
            get { return PacketHandler<BillingTypeRequest, BillingTypeResponse>.instance as PHBillingType; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.BillingTypeRequest; }
        }

        public void RequestBillingType(string itemId, Action<BillingTypeRequest, BillingTypeResponse> onResponse)
        {
            RequestPacketBase<BillingTypeRequest, BillingTypeResponse> request = NewRequest(onResponse);
            request.packetData.ItemId = itemId;
            network.SendRequest(request);
        }
    }
}
