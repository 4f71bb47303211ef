using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

using NorneFen;
using NorneFen.UI;

namespace PopStarArcade
{
    /// <summary>
    /// Loads the item templates from Resources/items.json and keeps the player's item counts.
    /// </summary>
    public class ItemManager : ManagerBase<ItemManager>
    {
        /// <summary>The purchase dialog (a UIDlgItem) that OpenPurchaseItem opens for an item.</summary>
        public GameObject purchaseItemDialog;

        private Dictionary<string, ItemEntry> mItems = new Dictionary<string, ItemEntry>();

        public IEnumerable<ItemEntry> items { get { return mItems.Values; } }
        public ItemEntry singleCoinItem { get { return mItems["coin"]; } }
        public ItemEntry snsCoinItem { get { return mItems["diamond"]; } }
        public ItemEntry heartItem { get { return mItems["heart"]; } }
        public ItemEntry resurrectItem { get { return mItems["resurrect"]; } }

        /// <summary>
        /// The coin of the current login: diamonds after an SNS login, else the single-player coin.
        /// </summary>
        public ItemEntry coinItem
        {
            get
            {
                LoginManager login = LoginManager.instance;
                return (login && login.isLoggedIn && !login.isStandAlone) ? snsCoinItem : singleCoinItem;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
            options.Converters.Add(new JsonStringEnumConverter());
            TextAsset data = Resources.Load("items") as TextAsset;
            foreach (ItemTemplate template in JsonSerializer.Deserialize<ItemTemplate[]>(data.text, options))
            {
                template.name = template.itemId;
                mItems[template.itemId] = new ItemEntry(template);
            }
        }

        public ItemTemplate GetTemplate(string itemId)
        {
            ItemEntry item;
            return mItems.TryGetValue(itemId, out item) ? item.itemTemplate : null;
        }

        public ItemTemplate GetRandomItemTemplate(ItemType type)
        {
            List<ItemTemplate> templates = new List<ItemTemplate>();
            foreach (ItemEntry item in mItems.Values)
            {
                if (item.itemTemplate.type == type)
                    templates.Add(item.itemTemplate);
            }
            return templates.Count > 0 ? templates[Random.Range(0, templates.Count)] : null;
        }

        public int CountItem(ItemTemplate template)
        {
            return mItems[template.itemId].itemCount;
        }

        public void SetItemCount(ItemTemplate template, int count)
        {
            mItems[template.itemId].itemCount = count;
        }

        public void AddItem(ItemTemplate template, int count)
        {
            mItems[template.itemId].itemCount += count;
        }

        /// <summary>
        /// Opens the purchase dialog for the item.
        /// </summary>
        public void OpenPurchaseItem(ItemInstance item)
        {
            UIDlgItem dlg = UIManager.instance.OpenDialog<UIDlgItem>(purchaseItemDialog);
            dlg.itemTemplate = mItems[item.itemId].itemTemplate;
            dlg.itemInstance = item;
        }

        /// <summary>
        /// Host message: opens the purchase dialog of the item with that id.
        /// </summary>
        public void OpenShop(string itemId)
        {
            OpenPurchaseItem(mItems[itemId].itemInstance);
        }

        /// <summary>
        /// Buys one sale row: with coins when it sells for coins (the coin purchase opens when they are
        /// short), else through the billing SDK, which grants the item once paid.
        /// </summary>
        public void OnBuyItem(UIDialogBase dlg, object arg, ItemSaleData saleData)
        {
            if (!saleData.useCoin)
            {
                AlvaraHelper.BuyGold(saleData.productId);
                return;
            }
            if (coinItem.itemCount < saleData.price)
            {
                OpenPurchaseItem(coinItem.itemInstance);
                return;
            }
            coinItem.itemCount -= (int)saleData.price;
            foreach (ItemEntry item in mItems.Values)
            {
                if (System.Array.IndexOf(item.itemTemplate.saleData, saleData) >= 0)
                    item.itemCount += saleData.count;
            }
        }
    }
}
