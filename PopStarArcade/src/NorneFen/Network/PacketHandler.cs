/*
 * Base for the handlers of one request/response pair. Each handler constructed becomes the shared
 * instance for its type arguments, and subclasses reach it through a typed instance property that
 * casts it. Subclasses override the packet type and build requests with NewRequest, fill in the
 * payload and pass it to NetworkManager.SendRequest.
 */
using System;

namespace NorneFen.Network
{
    /// <summary>
    /// Makes the requests of one packet type; the last one constructed is the instance.
    /// </summary>
    public class PacketHandler<TReq, TRes> where TReq : PacketDataBase, new() where TRes : ResponsePacketDataBase, new()
    {
        /// <summary>
        /// Static per closed generic type, so each request/response pair has its own instance.
        /// </summary>
        public static PacketHandler<TReq, TRes> instance { get; private set; }

        public PacketHandler()
        {
            // A later construction replaces the earlier instance.
            instance = this;
        }

        /// <summary>
        /// 0 unless a subclass overrides it; every handler shown overrides this one but not
        /// responsePacketType.
        /// </summary>
        public virtual int requestPacketType
        {
            get { return 0; }
        }

        public virtual int responsePacketType
        {
            get { return 0; }
        }

        public virtual bool OnReceive(RequestPacketBase<TReq, TRes> request, ResponsePacketBase<TReq, TRes> response)
        {
            // Returns true unless a subclass overrides it.
            return true;
        }

        protected NetworkManager network
        {
            get { return NetworkManager.instance; }
        }

        protected RequestPacketBase<TReq, TRes> NewRequest(Action<TReq, TRes> onResponse)
        {
            // Each request gets a new payload to fill in, a reference back to this handler, and
            // the callback, which may be null.
            RequestPacketBase<TReq, TRes> request = new RequestPacketBase<TReq, TRes>();
            request.packetData = new TReq();
            request.handler = this;
            request.onResponse = onResponse;
            return request;
        }
    }
}
