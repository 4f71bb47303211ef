using UnityEngine;

namespace NorneFen.UI
{
    /// <summary>
    /// Hide animation of a dialog part: moves the object by hideOffset over hideDuration seconds,
    /// then deactivates it.
    /// </summary>
    public class iTweenDebut : MonoBehaviour
    {
        public float hideDuration = 0.3f;
        public Vector3 hideOffset = new Vector3(0f, -800f, 0f);
        public iTween.EaseType easeType = iTween.EaseType.easeInQuad;

        public void Hide()
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + hideOffset, "time", hideDuration,
                                                  "islocal", true, "easetype", easeType, "oncomplete", "OnHidden"));
        }

        void OnHidden()
        {
            gameObject.SetActive(false);
        }
    }
}
