// Stand-in for UnityEngine's GameObject: components, active state, SendMessage, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        Transform mTransform;

        public GameObject(string name)
        {
            this.name = name;
            mTransform = (Transform)AddComponentCore(typeof(Transform));
            Player.sObjects.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && !mDestroyed && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            mActiveSelf = value;
            Player.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents) if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in mComponents) if (c is T t) list.Add(t);
            foreach (Transform child in mTransform.mChildren) child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.requiredComponent) == null) AddComponent(req.requiredComponent);
            Component c = AddComponentCore(componentType);
            Player.Refresh(this);
            return c;
        }

        internal Component AddComponentCore(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.mGameObject = this;
            mComponents.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null) { Player.SendMessage(this, methodName, value); }

        public static GameObject Find(string name)
        {
            // The slashes are trimmed and the name is matched against the end of any active
            // object's path, so a leading '/' doesn't require a root as it does in Unity.
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Player.sObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.mTransform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == path[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }
    }
}
