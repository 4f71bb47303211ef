using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NorneFen.UI
{
    /// <summary>
    /// Keeps the open dialogs, opens dialogs under the UI root, shows the waiting indicator and
    /// loads textures from the web.
    /// </summary>
    public abstract class UIManager : ManagerBase<UIManager>
    {
        /// <summary>Parent of the dialogs; the UIRoot of the scene when not set.</summary>
        public UIRoot uiRoot;
        /// <summary>Shown while any key is waiting.</summary>
        public GameObject waitingIndicator;

        List<UIDialogBase> mDialogs = new List<UIDialogBase>();
        List<string> mWaiting = new List<string>();

        protected override void Awake()
        {
            base.Awake();
            if (!uiRoot) uiRoot = FindObjectOfType<UIRoot>();
            if (waitingIndicator) waitingIndicator.SetActive(false);
        }

        /// <summary>
        /// Opens a common dialog titled as an error, with an OK button that closes it.
        /// </summary>
        public abstract UIDlgCommon OpenErrorDialog();

        /// <summary>
        /// Closes every open dialog (inactive ones, such as prefabs kept in the scene, stay).
        /// </summary>
        public void CloseAllDialogs()
        {
            foreach (UIDialogBase dialog in mDialogs.ToArray())
            {
                if (dialog && dialog.gameObject.activeInHierarchy) dialog.CloseDialog();
            }
        }

        public void StartWaiting(string key)
        {
            if (!mWaiting.Contains(key)) mWaiting.Add(key);
            if (waitingIndicator) waitingIndicator.SetActive(true);
        }

        public void EndWaiting(string key)
        {
            mWaiting.Remove(key);
            if (waitingIndicator) waitingIndicator.SetActive(mWaiting.Count > 0);
        }

        public void LoadTexture(string url, UITexture texture)
        {
            if (!string.IsNullOrEmpty(url)) StartCoroutine(ProcessLoadTexture(url, texture));
        }

        IEnumerator ProcessLoadTexture(string url, UITexture texture)
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.LogWarning("UIManager.LoadTexture(" + url + "): " + www.error);
            }
            else if (texture)
            {
                texture.mainTexture = www.texture;
            }
        }

        /// <summary>
        /// Copies the dialog prefab under the UI root, activates it and returns its T.
        /// </summary>
        public T OpenDialog<T>(GameObject prefab) where T : UIDialogBase
        {
            GameObject go = Instantiate<GameObject>(prefab);
            go.transform.parent = uiRoot ? uiRoot.transform : transform;
            go.SetActive(true);
            return go.GetComponent<T>();
        }

        internal void AddDialog(UIDialogBase dialog)
        {
            if (!mDialogs.Contains(dialog)) mDialogs.Add(dialog);
        }

        internal void RemoveDialog(UIDialogBase dialog)
        {
            mDialogs.Remove(dialog);
        }
    }
}
