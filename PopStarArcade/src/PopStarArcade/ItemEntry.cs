using NorneFen;

namespace PopStarArcade
{
    /// <summary>
    /// An item slot of ItemManager: the template and the player's instance of it.
    /// </summary>
    public class ItemEntry
    {
        public ItemTemplate itemTemplate { get; private set; }
        public ItemInstance itemInstance { get; private set; }

        public ItemEntry(ItemTemplate template)
        {
            itemTemplate = template;
            itemInstance = new ItemInstance(template.itemId);
        }

        public int itemCount
        {
            get { return itemInstance.itemCount; }
            set { itemInstance.itemCount = value; }
        }
    }
}
