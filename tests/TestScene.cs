// Shared scene builders for the tests (a scene/prefab set-up as a Unity scene would hold it).
//   PopStarArcade.UIManager TestScene.CreateUI()
//       "UI" object with UIRoot + PopStarArcade.UIManager + LocalizationManager, an inactive "Waiting" indicator,
//       and a UIDlgCommon prefab registered for DialogType.Common. Runs no frame.
//   T TestScene.AddDialogPrefab<T>(DialogType type) where T : UIDialogBase
//       an inactive prefab "<T>Prefab" with component T (plus title/text labels, a close button object, an inactive
//       button template "Button" with a UILabel child under "Buttons" when T is a UIDlgCommon), set on the
//       UIManager for that type (none when null); returns the prefab's T (set more fields on it before opening).
//   GameObject TestScene.Child(GameObject parent, string name)  a new child object.
//   T TestScene.Fill(T c)  each unset object field declared by T gets a child object, as in a prefab.
//   UIDlgCommon TestScene.Dialog(string key)  the open UIDlgCommon with that text or title key.
//   string TestScene.Output(Action action)  what the C and Java stand-ins print during the action.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using NorneFen;
using NorneFen.UI;
using PopStarArcade;
using UnityEngine;
using Object = UnityEngine.Object;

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

        public static T Fill<T>(T c) where T : Component
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(c) != null || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                GameObject go = Child(c.gameObject, f.Name);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform : (object)go.AddComponent(f.FieldType));
            }
            return c;
        }

        public static UIDlgCommon Dialog(string key) { return Object.FindObjectsOfType<UIDlgCommon>().FirstOrDefault(d => d.text == key || d.title == key); }

        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int close(int fd);

        public static string Output(Action action)
        {
            string path = Path.GetTempFileName();
            TextWriter stdout = Console.Out;
            StringWriter managed = new StringWriter();
            stdout.Flush();
            int saved = dup(1);
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
                Console.SetOut(managed);
                try { action(); }
                finally { dup2(saved, 1); close(saved); Console.SetOut(stdout); }
            }
            return File.ReadAllText(path) + managed;
        }
    }
}
