/*
 * One mail as held on the client: guid, sender id and user, status, content.
 */
using NorneFen.SNS;

namespace NorneFen.Mail
{
    public class MailData
    {
        public string guid;
        public string senderId;
        public SNSUser sender;
        public MailStatus status;
        public MailContent content;
    }
}
