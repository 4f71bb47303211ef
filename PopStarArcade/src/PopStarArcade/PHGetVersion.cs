/*
 * Packet types and a handler that ask the server for the newest game version. RequestGetVersion
 * sends an empty request, and the Version string in the reply reaches onResponse, where
 * VersionManager compares it with its own version.
 */
using System;
using NorneFen.Network;

namespace PopStarArcade
{
    public class GetVersionRequest : PacketDataBase
    {
    }

    public class GetVersionResponse : ResponsePacketDataBase
    {
        public string Version;
    }

    /// <summary>
    /// Asks the server for the newest game version.
    /// </summary>
    public class PHGetVersion : PacketHandler<GetVersionRequest, GetVersionResponse>
    {
        public static new PHGetVersion instance
        {
            get { return PacketHandler<GetVersionRequest, GetVersionResponse>.instance as PHGetVersion; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.GetVersionRequest; }
        }

        public void RequestGetVersion(Action<GetVersionRequest, GetVersionResponse> onResponse)
        {
            network.SendRequest(NewRequest(onResponse));
        }
    }
}
