using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace NorneFen.UI
{
    /// <summary>
    /// Base of every dialog. An open dialog is listed by the UIManager until it is destroyed.
    /// </summary>
    public class UIDialogBase : MonoBehaviour
    {
        public iTweenDebut hideDebut;
        public iTweenDebut[] hideDebuts = new iTweenDebut[0];

        public List<Action<UIDialogBase>> onCloseDialog = new List<Action<UIDialogBase>>();

        bool mClosing;

        protected virtual void Awake()
        {
            Register();
        }

        protected virtual void Start()
        {
            // Subclasses that override Awake without calling it are listed here.
            Register();
        }

        protected virtual void OnDestroy()
        {
            if (UIManager.instance)
            {
                UIManager.instance.RemoveDialog(this);
            }
        }

        void Register()
        {
            if (UIManager.instance)
            {
                UIManager.instance.AddDialog(this);
            }
        }

        /// <summary>
        /// Tells onCloseDialog, plays the hide animations and destroys the dialog after the
        /// longest of them (at the end of the frame without any). A second call does nothing.
        /// </summary>
        public void CloseDialog()
        {
            if (mClosing)
            {
                return;
            }
            mClosing = true;
            onCloseDialog.Invoke(this);

            float delay = 0f;
            List<iTweenDebut> debuts = new List<iTweenDebut>(hideDebuts ?? new iTweenDebut[0]);
            debuts.Add(hideDebut);
            foreach (iTweenDebut debut in debuts)
            {
                if (debut)
                {
                    debut.Hide();
                    delay = Mathf.Max(delay, debut.hideDuration);
                }
            }
            Destroy(gameObject, delay);
        }

        /// <summary>
        /// Tells the views under this dialog that a value changed: every other component below
        /// it with a [DataObservable] field of that name gets the value.
        /// </summary>
        public void UpdateData(string name, object value)
        {
            foreach (MonoBehaviour view in GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (view == this)
                {
                    continue;
                }
                FieldInfo field = view.GetType().GetField(name);
                if (field != null && field.IsDefined(typeof(DataObservableAttribute), true))
                {
                    field.SetValue(view, value);
                }
            }
        }
    }
}
