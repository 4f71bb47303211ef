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

        /// <summary>
        /// An attached item (whether it was claimed is the mail's status).
        /// </summary>
        public override bool receivable
        {
            get { return itemTemplate && itemCount > 0; }
        }

        public override bool hasMessage
        {
            get { return !string.IsNullOrEmpty(message); }
        }
    }
}
