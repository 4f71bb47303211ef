// The host: does Unity's part for the game. It reads commands from stdin (see README) and runs the
// stand-in player loop; what a scene or prefab would hold is typed in as such commands.
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class Program
{
    /// <summary>
    /// With DeclaredOnly, each lookup sees only one type's own members. That is why the loops below
    /// walk BaseType, which is also how they reach private members of base classes.
    /// </summary>
    const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Searched in order: AlvaraHelper's assembly first, then GameObject's, so a game type wins
    /// over a UnityEngine type with the same short name.
    /// </summary>
    static readonly Assembly[] Assemblies = { typeof(AlvaraHelper).Assembly, typeof(GameObject).Assembly };
    /// <summary>Purchases are granted only on the billing stand-in's answer, which stays unpaid.</summary>
    static readonly HashSet<string> BillingAnswers = new HashSet<string> { "U3dPayInfoCallBack", "PurchaseCallBack", "OnProductPurchased" };
    /// <summary>
    /// True after new or set, so the next other command knows it must first run the frame that
    /// starts the objects just built.
    /// </summary>
    static bool sBuilding;
    /// <summary>
    /// Root objects made by new, keyed by name, so Find can reach them even while they are
    /// inactive. A repeated name replaces the earlier entry.
    /// </summary>
    static readonly Dictionary<string, GameObject> Roots = new Dictionary<string, GameObject>();

    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>Runs the commands of input, one a line, until it ends or the game quits.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // Quitting is checked before each read, so no command runs after the game has asked to
        // quit.
        while (!Player.quitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown by an invoked method in a
                // TargetInvocationException, so the inner exception is unwrapped to print the
                // game's own message. A failing command doesn't end the run.
                Console.WriteLine("[host] error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
            }
        }
        if (Player.quitRequested)
            Console.WriteLine("[host] quit");
    }

    /// <summary>
    /// new and set build the scene and run no frame, so Start sees the fields set (as after a scene load);
    /// the next other command first runs the frame that starts it. send, gui and show then run one frame,
    /// wait runs frames for that long.
    /// </summary>
    static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The text after the first two words: for "set Root.UILabel.text Hello world", rest is
        // "Hello world".
        string rest = After(After(line));
        if (words[0] == "new" || words[0] == "set")
            sBuilding = true;
        else if (sBuilding)
        {
            sBuilding = false;
            Player.Frame();
        }
        switch (words[0])
        {
            case "new": New(words); return;
            case "set": Set(words[1], rest); return;
            // For "send Root Method 5", rest is "Method 5" and the argument is "5"; with no fourth
            // word the argument is null.
            case "send": Send(Find(words[1]), words[2], words.Length > 3 ? After(rest) : null); break;
            case "gui": Player.PressGui(After(line)); break;
            case "wait": Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
            case "show": Show(Find(words[1])); break;
            default: throw new Exception("unknown command " + words[0]);
        }
        Player.Frame();
    }

    /// <summary>The text after the first word.</summary>
    static string After(string text)
    {
        int space = text.IndexOf(' ');
        // A text with no space has no rest and gives "".
        return space < 0 ? "" : text.Substring(space + 1).Trim();
    }

    static void New(string[] words)
    {
        string path = words[1];
        // The types are resolved before the object is made, so an unknown type name throws before
        // anything is created.
        Type[] types = words.Skip(2).Select(FindType).ToArray();
        int slash = path.LastIndexOf('/');
        GameObject go = new GameObject(path.Substring(slash + 1));
        // A name with no slash becomes a root. For "Canvas/Panel/Label", Label is put under
        // Canvas/Panel, which must already exist.
        if (slash < 0)
            Roots[path] = go;
        else
            go.transform.SetParent(Find(path.Substring(0, slash)).transform);
        foreach (Type type in types)
            go.AddComponent(type);
    }

    static void Set(string target, string value)
    {
        string[] parts = target.Split('.');
        if (parts.Length < 3)
            throw new Exception("expected NAME.Component.field");
        // The object path is every dot part but the last two, so a name may contain dots:
        // "My.Obj.UILabel.text" targets the object "My.Obj".
        GameObject go = Find(string.Join(".", parts, 0, parts.Length - 2));
        string typeName = parts[parts.Length - 2], name = parts[parts.Length - 1];
        // "GameObject.active" is not a component field: it is handled here as SetActive.
        if (typeName == "GameObject" && name == "active")
        {
            go.SetActive(bool.Parse(value));
            return;
        }
        Component component = go.GetComponent(FindType(typeName));
        if (!component)
            throw new Exception(go.name + " has no " + typeName);
        // The most derived type is tried first, and at each level a field comes before a property,
        // so a member declared lower down wins over a base member with the same name.
        for (Type t = component.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, AnyMember);
            if (field != null)
            {
                field.SetValue(component, Parse(value, field.FieldType));
                return;
            }
            PropertyInfo property = t.GetProperty(name, AnyMember);
            if (property != null)
            {
                property.SetValue(component, Parse(value, property.PropertyType));
                return;
            }
        }
        throw new Exception(typeName + " has no field " + name);
    }

    /// <summary>
    /// SendMessage; a method that returns a value (not a coroutine) is called here so that its value is printed.
    /// </summary>
    static void Send(GameObject go, string method, string arg)
    {
        if (BillingAnswers.Contains(method))
            throw new Exception(method + " is the billing SDK's answer; only the billing stand-in sends it");
        foreach (Component component in go.GetComponents<Component>())
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                // Takes the first method with this name that has at most one parameter.
                MethodInfo m = t.GetMethods(AnyMember).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                // Void methods and coroutines are left to SendMessage below, so that they run as
                // Unity messages do; only methods that return a value are invoked here.
                if (m == null || m.ReturnType == typeof(void) || m.ReturnType == typeof(IEnumerator))
                    continue;
                // A method with no parameters gets an empty argument array; a single parameter
                // gets the text parsed to its type, and a null argument stays null.
                object[] args = m.GetParameters().Select(p => Parse(arg, p.ParameterType)).ToArray();
                object result = m.Invoke(m.IsStatic ? null : component, args);
                if (m.ReturnType != typeof(void))
                    Console.WriteLine("[host] " + method + " returned " + Format(result));
                return;
            }
        }
        // Reached when no component has such a method that returns a value; the argument goes as a
        // string, or as null.
        go.SendMessage(method, arg);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeSelf ? " (active)" : " (inactive)"));
        // Inactive labels are included. Each label's path is built relative to go, as in
        // "Panel/Title: Hello".
        foreach (UILabel label in go.GetComponentsInChildren<UILabel>(true))
        {
            string path = label.name;
            for (Transform t = label.transform; t != go.transform; t = t.parent)
                path = t.parent.name + "/" + path;
            Console.WriteLine("  " + path + ": " + label.text);
        }
        foreach (Component component in go.GetComponents<Component>())
        {
            // Lists only public instance fields, inherited ones included.
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                Console.WriteLine("  " + component.GetType().Name + "." + field.Name + " = " + Format(field.GetValue(component)));
        }
    }

    /// <summary>A root object by name, or a path "Root/Child/..." (inactive objects included).</summary>
    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject root;
        // Roots is tried first; a destroyed root tests false and falls back to GameObject.Find,
        // which finds only active objects.
        if (!Roots.TryGetValue(names[0], out root) || !root)
            root = GameObject.Find(names[0]);
        if (!root)
            throw new Exception("no object " + path);
        Transform t = root.transform;
        // The walk stops at the first child that is not found, and t is then false.
        for (int i = 1; i < names.Length && t; i++)
            t = t.Find(names[i]);
        if (!t)
            throw new Exception("no object " + path);
        return t.gameObject;
    }

    static Type FindType(string name)
    {
        foreach (Assembly assembly in Assemblies)
        {
            // A full type name is tried first, then a short name, where the first match in
            // GetTypes order wins.
            Type type = assembly.GetType(name) ?? assembly.GetTypes().FirstOrDefault(t => t.Name == name);
            if (type != null)
                return type;
        }
        throw new Exception("no type " + name);
    }

    static object Parse(string text, Type type)
    {
        // Strings and objects take the text as it is, and null text passes through unchanged.
        if (text == null || type == typeof(string) || type == typeof(object))
            return text;
        if (text == "null" && !type.IsValueType)
            return null;
        // Enum names are matched ignoring case: "common" gives DialogType.Common.
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        if (type == typeof(GameObject))
            return Find(text);
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component component = Find(text).GetComponent(type);
            if (!component)
                throw new Exception(text + " has no " + type.Name);
            return component;
        }
        // Comma-separated and trimmed, with empty items dropped: "1, 2,3" gives three items.
        string[] items = text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (type.IsArray)
        {
            Array array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
                array.SetValue(Parse(items[i], type.GetElementType()), i);
            return array;
        }
        // Any other type goes through Convert with the invariant culture, so "0.5" parses the same
        // on every machine.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static string Format(object value)
    {
        // A destroyed UnityEngine object tests false and is printed as null.
        if (value == null || (value is Object && !(Object)value))
            return "null";
        if (value is Object)
            return ((Object)value).name;
        // Collections are joined with ", " and each item is formatted the same way; strings are
        // left out of this case, although they are IEnumerable too.
        if (value is IEnumerable && !(value is string))
            return string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format));
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
