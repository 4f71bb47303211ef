using UnityEngine;
using NorneFen.Mail;
using NorneFen.UI;

namespace NorneFen.SNS.Msg
{
    /// <summary>
    /// Writes a mail to one user; the typed text is in labelMessage.
    /// </summary>
    public class UIDlgNewMail : UIDialogBase
    {
        [System.NonSerialized]
        public SNSUser recipient;
        public UILabel labelMessage;

        public void OnClickSend()
        {
            MailManager.instance.SendMail(recipient.id, labelMessage.text);
            CloseDialog();
        }
    }
}
