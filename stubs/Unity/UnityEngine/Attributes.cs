// Stand-in for UnityEngine's inspector/component attributes.
using System;

namespace UnityEngine
{
    public sealed class HideInInspector : Attribute { }

    public sealed class RequireComponent : Attribute
    {
        public Type requiredComponent;
        public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// Unlike Unity, the menu name is discarded.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
