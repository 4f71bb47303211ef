/*
 * Packet data for a billing-type request, which has no fields, and for its reply, which carries a
 * Success or Failed code and a product id.
 */
using NorneFen.Network;

namespace PopStarArcade
{
    public class BillingTypeRequest : PacketDataBase
    {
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
}
