/*
 * The game's UI manager. It maps each DialogType to a prefab field set on the component and opens
 * that prefab through the base OpenDialog overload that takes a prefab. A type with no prefab, or
 * a type the switch doesn't list, logs an error and returns null. OpenErrorDialog builds the
 * common dialog with the error title and an OK button.
 */
using NorneFen.UI;
using UnityEngine;

namespace PopStarArcade
{
    /// <summary>
    /// The game's UI manager: one dialog prefab per DialogType.
    /// </summary>
    public class UIManager : NorneFen.UI.UIManager
    {
        public GameObject commonDialog;
        public GameObject newMailDialog;
        public GameObject exitGameDialog;
        public GameObject purchaseCoinDialog;

        public static new UIManager instance
        {
            // The base singleton is cast to this subclass; it is null when the registered manager
            // is not this type.
            get { return NorneFen.ManagerBase<NorneFen.UI.UIManager>.instance as UIManager; }
        }

        public T OpenDialog<T>(DialogType type) where T : UIDialogBase
        {
            GameObject prefab = null;
            switch (type)
            {
                case DialogType.Common: prefab = commonDialog; break;
                case DialogType.NewMail: prefab = newMailDialog; break;
                case DialogType.ExitGame: prefab = exitGameDialog; break;
                case DialogType.PurchaseCoin: prefab = purchaseCoinDialog; break;
            }
            if (!prefab)
            {
                Debug.LogError("UIManager: no prefab for dialog " + type);
                return null;
            }
            return OpenDialog<T>(prefab);
        }

        public override UIDlgCommon OpenErrorDialog()
        {
            UIDlgCommon dlg = OpenDialog<UIDlgCommon>(DialogType.Common);
            dlg.title = "Dialog/Error/Title";
            dlg.AddLabelButton("Button/OK", true, null);
            return dlg;
        }
    }
}
