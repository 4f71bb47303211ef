// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (coroutines, Invoke; messages run by Player).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken, mEnabledSent, mStarted;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject != null ? mGameObject.transform : null; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
        /// <summary>
        /// Unity also offers an overload taking SendMessageOptions, which this stub lacks.
        /// </summary>
        public void SendMessage(string methodName, object value = null) { mGameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (mGameObject != null) Player.Refresh(mGameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

        /// <summary>
        /// Unlike Unity's string overload, no value argument can be passed to the named method.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartCoroutine(this, methodName);
        }

        public void StopAllCoroutines() { Player.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time); }
    }
}
