using NorneFen;

namespace PopStarArcade
{
    /// <summary>
    /// An item as Resources/items.json describes it: names, icons, resurrect cost and sale rows.
    /// </summary>
    public class ItemTemplate : ItemTemplateBase
    {
        public ItemType type;
        public string itemName;
        public string iconName;
        public string shopIconName;
        public string shopSmallIconName;
        public int coins;
        public bool purchaseByCoin;
        public ItemSaleData[] saleData = new ItemSaleData[0];
    }
}
