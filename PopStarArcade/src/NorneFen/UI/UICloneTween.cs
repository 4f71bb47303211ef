/*
 * Spawns a run of copies of its own object through the object cache, one every interval seconds,
 * restarts each copy's tweeners from the beginning and gives each copy an AutoDestructor. Play
 * stores the count and starts the coroutine, and OnCloned lets subclasses adjust each fresh copy.
 */
using System.Collections;
using UnityEngine;

namespace NorneFen.UI
{
    public class UICloneTween : MonoBehaviour
    {
        public int count;
        public float interval;
        public float duration;

        [HideInInspector]
        public UITweener[] tweeners;

        protected virtual void Awake()
        {
            tweeners = GetComponents<UITweener>();
        }

        public void Play(int count)
        {
            this.count = count;
            StartCoroutine(ProcessPlay());
        }

        protected virtual void OnCloned(UICloneTween clone) { }

        IEnumerator ProcessPlay()
        {
            var i = 0;
            while (i < count) {
                var clone = ObjectCacheManager.instance.Instantiate<UICloneTween>(this);
                var widget = clone.GetComponent<UIWidget>();
                if (widget) {
                    // Clears the copied widget's anchor target and resets its anchors.
                    widget.SetAnchor((Transform)null);
                    widget.ResetAnchors();
                }
                foreach (var tweener in clone.tweeners) {
                    // Duration lives on this component, not the clone, so it only ever grows to
                    // the longest tween seen, e.g. 0.5 with tweens of 1.2 and 0.8 becomes 1.2.
                    duration = Mathf.Max(duration, tweener.duration);
                    tweener.enabled = true;
                    tweener.ResetToBeginning();
                    tweener.PlayForward();
                }
                clone.gameObject.AddComponent<AutoDestructor>().delay = duration;
                OnCloned(clone);
                yield return new WaitForSeconds(interval);
                i++;
            }
        }
    }
}
