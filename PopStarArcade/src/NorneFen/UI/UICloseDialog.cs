/*
 * Closes a dialog when clicked: it destroys the dialog's object at once, or, when a hide animation
 * is set, plays it and destroys the object after its hide duration.
 */
using System.Collections;
using UnityEngine;

namespace NorneFen.UI
{
    [AddComponentMenu("NorneFen/UI/Close Dialog")]
    public class UICloseDialog : MonoBehaviour
    {
        public UIDialogBase dialog;
        public iTweenDebut hideDebut;

        void OnClick()
        {
            if (dialog == null) {
                return;
            }

            if (hideDebut == null) {
                Destroy(dialog.gameObject);
            }
            else {
                StartCoroutine(ProcessHide());
            }
        }

        IEnumerator ProcessHide()
        {
            hideDebut.Hide();
            yield return new WaitForSeconds(hideDebut.hideDuration);
            Destroy(dialog.gameObject);
        }
    }
}
