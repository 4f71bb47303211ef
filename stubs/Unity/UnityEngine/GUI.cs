// Stand-in for UnityEngine's immediate-mode GUI and GUILayout: a Button is "clicked" when Player.PressGui named its caption.
namespace UnityEngine
{
    public class GUI
    {
        public static GUISkin skin { get; set; }
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return Player.ConsumeGui(text); }
    }

    public class GUILayout
    {
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static bool Button(string text) { return Player.ConsumeGui(text); }
        public static void Space(float pixels) { }
    }
}
