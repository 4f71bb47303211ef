using PopStarArcade;

namespace NorneFen.Billing
{
    /// <summary>
    /// Grants what a paid product sells: the sale row of an item that names the product.
    /// </summary>
    public class BillingManager : ManagerBase<BillingManager>
    {
        public void OnProductPurchased(string productId)
        {
            foreach (ItemEntry item in ItemManager.instance.items)
            {
                foreach (ItemSaleData sale in item.itemTemplate.saleData)
                {
                    if (sale.productId == productId)
                    {
                        item.itemCount += sale.count;
                        return;
                    }
                }
            }
        }
    }
}
