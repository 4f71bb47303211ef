/*
 * Wraps the response payload of type TRes for a request/response pair.
 */
namespace NorneFen.Network
{
    public class ResponsePacketBase<TReq, TRes> where TReq : PacketDataBase, new() where TRes : ResponsePacketDataBase, new()
    {
        public TRes packetData;
    }
}
