namespace NorneFen.Mail
{
    /// <summary>
    /// What a mail carries. The base carries nothing.
    /// </summary>
    public class MailContent
    {
        public virtual bool receivable
        {
            get { return false; }
        }

        public virtual bool hasMessage
        {
            get { return false; }
        }
    }
}
