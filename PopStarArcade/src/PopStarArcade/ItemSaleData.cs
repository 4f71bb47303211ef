namespace PopStarArcade
{
    /// <summary>
    /// One sale row of an item: count items for price coins (useCoin) or for price yuan through the product.
    /// </summary>
    public class ItemSaleData
    {
        public int count;
        public float price;
        public string comment;
        public bool useCoin;
        public string productId;
    }
}
