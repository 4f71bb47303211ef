using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// The framework's part of an item template: its id and the product that sells it.
    /// </summary>
    public class ItemTemplateBase : ScriptableObject
    {
        public string itemId;
        public string productId;
    }
}
