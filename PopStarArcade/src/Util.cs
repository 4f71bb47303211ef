using UnityEngine;

/// <summary>
/// General helpers.
/// </summary>
public static class Util
{
    public static class Generic
    {
        /// <summary>
        /// Copies a (possibly hidden) template next to it: same parent and local placement, active.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            T copy = Object.Instantiate<T>(original);
            Component from = original as Component;
            Component to = copy as Component;
            if (from && to)
            {
                to.transform.parent = from.transform.parent;
                to.gameObject.SetActive(true);
            }
            return copy;
        }
    }
}
