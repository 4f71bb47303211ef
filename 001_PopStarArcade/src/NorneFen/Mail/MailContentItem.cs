namespace NorneFen.Mail
{
    /// <summary>
    /// A message with an optional item attached.
    /// </summary>
    public class MailContentItem : MailContent
    {
        public string message;
        public ItemTemplateBase itemTemplate;
        public int itemCount;
        public bool received;

        /// <summary>
        /// An attached item that has not been claimed yet.
        /// </summary>
        public override bool receivable
        {
            get { return itemTemplate && itemCount > 0 && !received; }
        }

        public override bool hasMessage
        {
            get { return !string.IsNullOrEmpty(message); }
        }
    }
}
