// Shared scene builders for the tests (a scene/prefab set-up as a Unity scene would hold it).
//   PopStarArcade.UIManager TestScene.CreateUI()
//       "UI" object with UIRoot + PopStarArcade.UIManager + LocalizationManager, an inactive "Waiting" indicator,
//       and a UIDlgCommon prefab registered for DialogType.Common. Runs no frame.
//   T TestScene.AddDialogPrefab<T>(DialogType type) where T : UIDialogBase
//       an inactive prefab "<T>Prefab" with component T (plus title/text labels, a close button object, an inactive
//       button template "Button" with a UILabel child under "Buttons" when T is a UIDlgCommon), set on the
//       UIManager for that type (none when null); returns the prefab's T (set more fields on it before opening).
//   GameObject TestScene.Child(GameObject parent, string name)  a new child object.
using NorneFen;
using NorneFen.UI;
using PopStarArcade;
using UnityEngine;

namespace Tests
{
    public static class TestScene
    {
        public static PopStarArcade.UIManager CreateUI()
        {
            GameObject ui = new GameObject("UI");
            ui.AddComponent<UIRoot>();
            ui.AddComponent<LocalizationManager>();
            GameObject waiting = Child(ui, "Waiting");
            waiting.SetActive(false);
            PopStarArcade.UIManager manager = ui.AddComponent<PopStarArcade.UIManager>();
            manager.waitingIndicator = waiting;
            AddDialogPrefab<UIDlgCommon>(DialogType.Common);
            return manager;
        }

        public static T AddDialogPrefab<T>(DialogType? type) where T : UIDialogBase
        {
            GameObject prefab = new GameObject(typeof(T).Name + "Prefab");
            prefab.SetActive(false);
            T dialog = prefab.AddComponent<T>();
            UIDlgCommon common = dialog as UIDlgCommon;
            if (common != null)
            {
                common.labelTitle = Child(prefab, "Title").AddComponent<UILabel>();
                common.labelText = Child(prefab, "Text").AddComponent<UILabel>();
                common.closeButton = Child(prefab, "Close");
                GameObject buttons = Child(prefab, "Buttons");
                GameObject button = Child(buttons, "Button");
                button.SetActive(false);
                common.buttonTemplate = button.AddComponent<UIDialogButton>();
                Child(button, "Label").AddComponent<UILabel>();
                common.buttonParent = buttons.transform;
            }
            string field = type.ToString();
            if (type != null) typeof(PopStarArcade.UIManager).GetField(char.ToLower(field[0]) + field.Substring(1) + "Dialog")
                .SetValue(PopStarArcade.UIManager.instance, prefab);
            return dialog;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
    }
}
