namespace NorneFen.UI
{
    /// <summary>
    /// A dialog about one item. RefreshItem runs at Start, after the opener has set the item.
    /// </summary>
    public class UIDlgItem : UIDialogBase
    {
        public ItemTemplateBase itemTemplate;
        public ItemInstance itemInstance;

        protected override void Start()
        {
            base.Start();
            RefreshItem();
        }

        protected virtual void RefreshItem()
        {
        }
    }
}
