using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// A scene singleton. instance is set in Awake; asked for before that (or after the object is
    /// gone), it is looked up in the scene.
    /// </summary>
    public class ManagerBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T sInstance;

        public static T instance
        {
            get
            {
                if (!sInstance)
                {
                    sInstance = FindObjectOfType<T>();
                }
                return sInstance;
            }
        }

        protected virtual void Awake()
        {
            sInstance = this as T;
        }

        protected virtual void OnDestroy()
        {
            if (sInstance == this)
            {
                sInstance = null;
            }
        }
    }
}
