using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorneFen.UI
{
    /// <summary>
    /// A dialog button. A click (NGUI's OnClick message) calls onClick with the dialog the button
    /// sits in and clickArg, then closes that dialog when closeDialog is set.
    /// </summary>
    public class UIDialogButton : MonoBehaviour
    {
        public object clickArg;
        public bool closeDialog;

        public List<Action<UIDialogBase, object>> onClick = new List<Action<UIDialogBase, object>>();

        public void OnClick()
        {
            UIDialogBase dialog = null;
            for (Transform t = transform; t != null && !dialog; t = t.parent)
            {
                dialog = t.GetComponent<UIDialogBase>();
            }
            onClick.Invoke(dialog, clickArg);
            if (closeDialog && dialog)
            {
                dialog.CloseDialog();
            }
        }
    }
}
