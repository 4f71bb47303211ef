using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// The player's holding of one item. The count is kept in PlayerPrefs under "Item/itemId".
    /// </summary>
    public class ItemInstance
    {
        public readonly string itemId;

        public ItemInstance(string itemId)
        {
            this.itemId = itemId;
        }

        public int itemCount
        {
            get { return PlayerPrefs.GetInt("Item/" + itemId, 0); }
            set { PlayerPrefs.SetInt("Item/" + itemId, value); }
        }
    }
}
