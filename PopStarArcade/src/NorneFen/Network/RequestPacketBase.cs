using System;

namespace NorneFen.Network
{
    /// <summary>
    /// A request on its way: its data, the handler that made it and the caller's callback.
    /// </summary>
    public class RequestPacketBase<TReq, TRes> where TReq : PacketDataBase, new() where TRes : ResponsePacketDataBase, new()
    {
        public TReq packetData;
        public PacketHandler<TReq, TRes> handler;
        public Action<TReq, TRes> onResponse;

        public int packetType
        {
            get { return handler.requestPacketType; }
        }

        /// <summary>
        /// The reply goes to the handler's OnReceive, then to the caller.
        /// </summary>
        public void Receive(TRes data)
        {
            ResponsePacketBase<TReq, TRes> response = new ResponsePacketBase<TReq, TRes>();
            response.packetData = data;
            handler.OnReceive(this, response);
            if (onResponse != null)
                onResponse(packetData, data);
        }

        public void Fail(ErrorCode code, string error)
        {
            TRes data = new TRes();
            data.SetError(code, error);
            Receive(data);
        }
    }
}
