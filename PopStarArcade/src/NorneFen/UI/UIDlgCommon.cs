using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorneFen.UI
{
    /// <summary>
    /// A dialog with a title, a text and a row of label buttons. title, text and button labels
    /// are localization keys, shown as their texts.
    /// </summary>
    public class UIDlgCommon : UIDialogBase
    {
        public UILabel labelTitle;
        public UILabel labelText;
        public GameObject closeButton;

        /// <summary>Template of the plain button: a UIDialogButton with a UILabel below it.</summary>
        public UIDialogButton buttonTemplate;
        /// <summary>Templates of the styled buttons, found by their object name.</summary>
        public UIDialogButton[] buttonStyles = new UIDialogButton[0];
        public Transform buttonParent;

        string mTitle;
        string mText;
        List<UIDialogButton> mButtons = new List<UIDialogButton>();

        public string title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                if (labelTitle) labelTitle.text = Localize(value);
            }
        }

        public string text
        {
            get { return mText; }
            set
            {
                mText = value;
                if (labelText) labelText.text = Localize(value);
            }
        }

        public bool showTitle
        {
            get { return labelTitle && labelTitle.gameObject.activeSelf; }
            set { if (labelTitle) labelTitle.gameObject.SetActive(value); }
        }

        public bool showCloseButton
        {
            get { return closeButton && closeButton.activeSelf; }
            set { if (closeButton) closeButton.SetActive(value); }
        }

        protected override void Awake()
        {
            base.Awake();
            if (buttonTemplate) buttonTemplate.gameObject.SetActive(false);
            foreach (UIDialogButton style in buttonStyles)
            {
                if (style) style.gameObject.SetActive(false);
            }
        }

        public UIDialogButton AddLabelButton(string label, bool closeDialog, Action<UIDialogBase, object> onClick)
        {
            return AddLabelButton(label, null, closeDialog, onClick);
        }

        /// <summary>
        /// Adds a copy of the button template of that style (the plain one when there is none)
        /// under buttonParent.
        /// </summary>
        public UIDialogButton AddLabelButton(string label, string style, bool closeDialog, Action<UIDialogBase, object> onClick)
        {
            UIDialogButton template = buttonTemplate;
            foreach (UIDialogButton styled in buttonStyles)
            {
                if (styled && styled.name == style) template = styled;
            }

            UIDialogButton button = global::Util.Generic.Instantiate(template);
            if (buttonParent) button.transform.parent = buttonParent;
            button.name = label.Substring(label.LastIndexOf('/') + 1);
            button.GetComponentInChildren<UILabel>(true).text = Localize(label);
            button.closeDialog = closeDialog;
            if (onClick != null) button.onClick.Add(onClick);
            mButtons.Add(button);
            return button;
        }

        public void ClearButtons()
        {
            foreach (UIDialogButton button in mButtons)
            {
                if (button) Destroy(button.gameObject);
            }
            mButtons.Clear();
        }

        static string Localize(string key)
        {
            return LocalizationManager.instance ? LocalizationManager.instance.Get(key) : key;
        }
    }
}
