/*
 * Asks the server for the player's whole mailbox. The request is empty and the response is an
 * array of MailEntry, which MailManager.OnResponseMails turns into MailData. Sent as the
 * RequestMails packet type.
 */
using System;

namespace NorneFen.Network
{
    public class MailListRequest : PacketDataBase
    {
    }

    /// <summary>
    /// A mail as the server keeps it. Status: 0 = new, 1 = read, 2 = content received.
    /// </summary>
    public class MailEntry
    {
        public string Guid;
        public string SenderId;
        public string Message;
        public string ItemId;
        /// <summary>
        /// A count that goes with ItemId; an empty ItemId means the mail carries no item.
        /// </summary>
        public int ItemCount;
        public int Status;
    }

    public class MailListResponse : ResponsePacketDataBase
    {
        public MailEntry[] Mails;
    }

    public class PHRequestMails : PacketHandler<MailListRequest, MailListResponse>
    {
        public static new PHRequestMails instance
        {
            // Null when the last handler constructed for these type arguments is not a
            // PHRequestMails.
            get { return PacketHandler<MailListRequest, MailListResponse>.instance as PHRequestMails; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.RequestMails; }
        }

        public void RequestMails(Action<MailListRequest, MailListResponse> onResponse)
        {
            // The request has no fields, so the new request is sent as it is.
            network.SendRequest(NewRequest(onResponse));
        }
    }
}
