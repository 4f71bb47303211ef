using System.Collections.Generic;
using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// Hands out copies of an original, reusing the ones given back with Return.
    /// </summary>
    public class ObjectCacheManager : ManagerBase<ObjectCacheManager>
    {
        Dictionary<GameObject, GameObject> mOriginals = new Dictionary<GameObject, GameObject>();
        List<GameObject> mReturned = new List<GameObject>();

        /// <summary>
        /// A returned copy of the same original is activated again; otherwise a new copy is made
        /// next to the original.
        /// </summary>
        public T Instantiate<T>(T original) where T : Object
        {
            GameObject source = GameObjectOf(original);
            mReturned.RemoveAll(delegate(GameObject go) { return !go; });
            foreach (GameObject go in mReturned)
            {
                GameObject from;
                if (mOriginals.TryGetValue(go, out from) && from == source)
                {
                    mReturned.Remove(go);
                    go.SetActive(true);
                    return original is GameObject ? go as T : go.GetComponent(original.GetType()) as T;
                }
            }

            T copy = Object.Instantiate<T>(original);
            GameObject copyObject = GameObjectOf(copy);
            if (copyObject)
            {
                copyObject.transform.parent = source.transform.parent;
                copyObject.SetActive(true);
                mOriginals[copyObject] = source;
            }
            return copy;
        }

        /// <summary>
        /// Deactivates the object and keeps it for the next Instantiate of its original.
        /// </summary>
        public void Return(GameObject go)
        {
            go.SetActive(false);
            if (!mReturned.Contains(go))
            {
                mReturned.Add(go);
            }
        }

        static GameObject GameObjectOf(Object obj)
        {
            Component component = obj as Component;
            return component ? component.gameObject : obj as GameObject;
        }
    }
}
