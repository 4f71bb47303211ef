/*
 * Packet types and a handler for the diamond-count request. RequestDiamondCount gets a request
 * from NewRequest, fills in Count and sends it over the handler's network, and the reply reaches
 * onResponse.
 */
using System;
using NorneFen.Network;

namespace PopStarArcade
{
    public class DiamondCountRequest : PacketDataBase
    {
        public int Count;
    }

    public class DiamondCountResponse : ResponsePacketDataBase
    {
        public enum ErrorCode
        {
            Success,
            Failed,
        }

        /// <summary>
        /// This enum field hides the base errorCode, so code that reads the response through
        /// ResponsePacketDataBase gets the base field and not this one.
        /// </summary>
        public new ErrorCode errorCode;
    }

    /// <summary>
    /// Spends Count of the user's diamonds on the server (0 only asks).
    /// </summary>
    public class PHDiamondCount : PacketHandler<DiamondCountRequest, DiamondCountResponse>
    {
        public static new PHDiamondCount instance
        {
            // The base instance is cast to this class; it is null when the registered handler is
            // some other type.
            get { return PacketHandler<DiamondCountRequest, DiamondCountResponse>.instance as PHDiamondCount; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.DiamondCountRequest; }
        }

        public void RequestDiamondCount(int count, Action<DiamondCountRequest, DiamondCountResponse> onResponse)
        {
            RequestPacketBase<DiamondCountRequest, DiamondCountResponse> request = NewRequest(onResponse);
            request.packetData.Count = count;
            network.SendRequest(request);
        }
    }
}
