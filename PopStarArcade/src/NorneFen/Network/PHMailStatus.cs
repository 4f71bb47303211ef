/*
 * Request and response types for setting a mail's status, plus the handler that sends them as the
 * UploadMail packet type. The response carries the item id and item count that
 * MailManager.ReceiveContent adds.
 */
using System;

namespace NorneFen.Network
{
    public class MailStatusRequest : PacketDataBase
    {
        public string Guid;
        /// <summary>
        /// Uses the same numbering as MailEntry.Status; MailManager sends 2.
        /// </summary>
        public int Status;
    }

    public class MailStatusResponse : ResponsePacketDataBase
    {
        public string ItemId;
        public int ItemCount;
    }

    /// <summary>
    /// Sets a mail's status; status 2 (content received) returns its item, once.
    /// </summary>
    public class PHMailStatus : PacketHandler<MailStatusRequest, MailStatusResponse>
    {
        public static new PHMailStatus instance
        {
            // Null when the last handler constructed for these type arguments is not a
            // PHMailStatus.
            get { return PacketHandler<MailStatusRequest, MailStatusResponse>.instance as PHMailStatus; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.UploadMail; }
        }

        public void RequestMailStatus(string guid, int status, Action<MailStatusRequest, MailStatusResponse> onResponse)
        {
            // The callback is stored on the request, to be used when the response comes back.
            RequestPacketBase<MailStatusRequest, MailStatusResponse> request = NewRequest(onResponse);
            request.packetData.Guid = guid;
            request.packetData.Status = status;
            network.SendRequest(request);
        }
    }
}
