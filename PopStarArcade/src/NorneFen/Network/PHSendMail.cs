/*
 * Sends a text mail to a receiver id as the SendMail packet type. The response is empty beyond its
 * base fields; MailManager.SendMail passes it to its listeners without changing the local mailbox.
 */
using System;

namespace NorneFen.Network
{
    public class SendMailRequest : PacketDataBase
    {
        public string ReceiverId;
        public string Message;
    }

    public class SendMailResponse : ResponsePacketDataBase
    {
    }

    /// <summary>
    /// The mail lands in the receiver's box.
    /// </summary>
    public class PHSendMail : PacketHandler<SendMailRequest, SendMailResponse>
    {
        public static new PHSendMail instance
        {
            // Null when the last handler constructed for these type arguments is not a PHSendMail.
            get { return PacketHandler<SendMailRequest, SendMailResponse>.instance as PHSendMail; }
        }

        public override int requestPacketType
        {
            get { return (int)PacketType.SendMail; }
        }

        public void RequestSendMail(string receiverId, string message, Action<SendMailRequest, SendMailResponse> onResponse)
        {
            // The callback is stored on the request, to be used when the response comes back.
            RequestPacketBase<SendMailRequest, SendMailResponse> request = NewRequest(onResponse);
            request.packetData.ReceiverId = receiverId;
            request.packetData.Message = message;
            network.SendRequest(request);
        }
    }
}
