/*
 * Request and empty response types for deleting one mail by guid, plus the handler that sends the
 * request as the DeleteMail packet type.
 */
using System;

namespace NorneFen.Network
{
    public class DeleteMailRequest : PacketDataBase
    {
        public string Guid;
    }

    public class DeleteMailResponse : ResponsePacketDataBase
    {
    }

    public class PHDeleteMail : PacketHandler<DeleteMailRequest, DeleteMailResponse>
    {
        public static new PHDeleteMail instance
        {
            // Null when the last handler constructed for these type arguments is not a
            // PHDeleteMail.
            get { return PacketHandler<DeleteMailRequest, DeleteMailResponse>.instance as PHDeleteMail; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.DeleteMail; }
        }

        public void RequestDeleteMail(string guid, Action<DeleteMailRequest, DeleteMailResponse> onResponse)
        {
            // The callback is stored on the request, to be used when the response comes back.
            RequestPacketBase<DeleteMailRequest, DeleteMailResponse> request = NewRequest(onResponse);
            request.packetData.Guid = guid;
            network.SendRequest(request);
        }
    }
}
