// Stand-in for Unity's player loop (not a Unity API): objects, messages, coroutines, Invoke, Destroy, Instantiate, GUI presses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        public static bool quitRequested;
        public static readonly List<string> log = new List<string>();

        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<Timer> sInvokes = new List<Timer>();
        static readonly List<KeyValuePair<Object, float>> sDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<string[]> sJavaMessages = new List<string[]>();
        static readonly HashSet<string> sPressed = new HashSet<string>();
        static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        static int sFrame;
        static bool sInGui, sCloning;

        /// <summary>
        /// Test helper with no Unity counterpart: it clears every queue, destroys root objects and
        /// points persistentDataPath at a new temporary folder.
        /// </summary>
        public static void Reset()
        {
            sCoroutines.Clear();
            sInvokes.Clear();
            sDestroy.Clear();
            sJavaMessages.Clear();
            sPressed.Clear();
            foreach (GameObject go in sObjects.ToArray())
                if (go && go.transform.parent == null) DestroyNow(go);
            sObjects.Clear();
            sFrame = 0;
            Time.time = 0f;
            Application.loadedLevelName = "";
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "PopStarArcade-" + Guid.NewGuid().ToString("N"));
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            quitRequested = false;
            log.Clear();
        }

        /// <summary>
        /// Each call is one fixed step of one thirtieth of a second, driven by the caller instead
        /// of a real clock.
        /// </summary>
        public static void Frame()
        {
            sFrame++;
            Time.deltaTime = 1f / 30f;
            Time.time = sFrame / 30f;
            string[][] messages = sJavaMessages.ToArray();
            sJavaMessages.Clear();
            foreach (string[] m in messages)
            {
                GameObject target = GameObject.Find(m[0]);
                if (target) target.SendMessage(m[1], m[2]);
                else Debug.Log("UnitySendMessage: no object " + m[0]);
            }

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in sObjects.ToArray())
                foreach (Component c in go.mComponents) if (c is MonoBehaviour b) live.Add(b);
            foreach (MonoBehaviour b in live)
                if (!b.mStarted && Running(b)) { b.mStarted = true; Send(b, "Start"); }
            RunAll(live, "Update");

            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mDone) continue;
                if (!co.mOwner || !co.mOwner.gameObject.activeInHierarchy) { Stop(co); continue; }
                if (sFrame <= co.mYieldFrame || Time.time < co.mResumeAt - 1e-4f) continue;
                // Blocks here until the request ends or ten seconds pass, whereas Unity keeps
                // running frames and resumes the coroutine once the download is done.
                if (co.mWww != null) co.mWww.WaitDone();
                Step(co);
                if (co.mDone) sCoroutines.Remove(co);
            }

            foreach (Timer t in sInvokes.ToArray())
            {
                if (!sInvokes.Contains(t) || Time.time < t.at - 1e-4f) continue;
                sInvokes.Remove(t);
                if (!t.owner) continue;
                if (!Send(t.owner, t.method)) Debug.Log("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
            }

            RunAll(live, "LateUpdate");
            sInGui = true;
            // OnGUI runs once per frame here, while Unity calls it for several events per frame. A
            // press queued by PressGui counts only during this call and is dropped afterwards.
            RunAll(live, "OnGUI");
            sInGui = false;
            sPressed.Clear();

            while (true)
            {
                List<KeyValuePair<Object, float>> due = sDestroy.FindAll(p => p.Value <= Time.time + 1e-4f);
                if (due.Count == 0) break;
                sDestroy.RemoveAll(p => p.Value <= Time.time + 1e-4f);
                foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
            }
        }

        /// <summary>
        /// Test helper: it runs at least one frame, then more until the given time has passed.
        /// </summary>
        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            do Frame(); while (Time.time < end - 1e-4f);
        }

        public static void PressGui(string caption) { sPressed.Add(caption); }

        public static void SendMessageFromJava(string objectName, string method, string arg)
        {
            sJavaMessages.Add(new[] { objectName, method, arg });
        }

        internal static bool ConsumeGui(string caption) { return sInGui && sPressed.Remove(caption); }

        static bool Running(MonoBehaviour b) { return b && b.mGameObject == b.gameObject && b.mEnabled && b.gameObject.activeInHierarchy; }

        static void RunAll(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live) if (b.mStarted && Running(b)) Send(b, message);
        }

        // ---- messages ----

        internal static MethodInfo FindMessage(Type type, string name, bool withArg)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + withArg;
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name != name || m.IsGenericMethodDefinition || count > 1) continue;
                    if (found == null || count == (withArg ? 1 : 0)) found = m;
                }
            }
            sMethods[key] = found;
            return found;
        }

        static bool Send(Component c, string message, object arg = null, bool withArg = false)
        {
            MethodInfo m = FindMessage(c.GetType(), message, withArg);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                object[] args = ps.Length == 0 ? null : new[] { ConvertArg(arg, ps[0].ParameterType) };
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour b) StartCoroutine(b, routine);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            return true;
        }

        static object ConvertArg(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return arg is string s ? Enum.Parse(type, s) : Enum.ToObject(type, arg);
            return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        internal static void SendMessage(GameObject go, string method, object value)
        {
            if (!go || !go.activeInHierarchy) { Debug.Log("SendMessage " + method + ": " + (go ? go.name : "object") + " is not active"); return; }
            bool received = false;
            foreach (Component c in go.mComponents.ToArray())
                if (c is MonoBehaviour && c) received |= Send(c, method, value, value != null);
            // This is logged as a plain message, while Unity's default RequireReceiver option
            // reports it as an error.
            if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
        }

        /// <summary>Awake (once, when first active), then OnEnable/OnDisable for every component under root whose state changed.</summary>
        internal static void Refresh(GameObject root)
        {
            if (sCloning) return;
            foreach (GameObject go in Hierarchy(root))
            {
                bool active = go.activeInHierarchy;
                foreach (Component c in go.mComponents.ToArray())
                {
                    if (!c || c.mGameObject != go) continue;
                    if (active && !c.mAwoken) { c.mAwoken = true; Send(c, "Awake"); }
                    bool enabled = active && c && (!(c is Behaviour b) || b.mEnabled);
                    if (enabled && !c.mEnabledSent) { c.mEnabledSent = true; Send(c, "OnEnable"); }
                    else if (!enabled && c.mEnabledSent) { c.mEnabledSent = false; Send(c, "OnDisable"); }
                    if (!active && c is MonoBehaviour mb) StopCoroutines(mb);
                }
            }
        }

        static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform.mChildren) list.Add(child.gameObject);
            return list;
        }

        internal static List<Object> FindAll(Type type, bool first)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in sObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.mComponents) if (type.IsInstanceOfType(c)) list.Add(c);
                if (first && list.Count > 0) break;
            }
            return list;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            Step(co);
            if (!co.mDone) sCoroutines.Add(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName)
        {
            MethodInfo m = FindMessage(owner.GetType(), methodName, false);
            if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine(owner, (IEnumerator)m.Invoke(owner, m.GetParameters().Length == 0 ? null : new object[1]));
        }

        static void Step(Coroutine co)
        {
            co.mWww = null;
            co.mResumeAt = 0f;
            co.mYieldFrame = sFrame;
            try { co.mDone = !co.mRoutine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); co.mDone = true; }
            if (co.mDone) return;
            object current = co.mRoutine.Current;
            // Only WaitForSeconds and WWW are recognised. Any other yielded value, including a
            // nested Coroutine, resumes on the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            if (current is WaitForSeconds wait) co.mResumeAt = Time.time + wait.mSeconds;
            else if (current is WWW www) co.mWww = www;
        }

        static void Stop(Coroutine co)
        {
            co.mDone = true;
            sCoroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in sCoroutines.ToArray()) if (co.mOwner == (object)owner) Stop(co);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            sInvokes.Add(new Timer { owner = owner, method = method, at = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner) { sInvokes.RemoveAll(t => t.owner == (object)owner); }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float t) { sDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            // A Transform passed on its own matches neither branch, so nothing happens and nothing
            // is logged, unlike Unity, which reports that a Transform cannot be destroyed.
            if (obj is GameObject root)
            {
                List<GameObject> all = Hierarchy(root);
                foreach (GameObject go in all)
                    foreach (Component c in go.mComponents.ToArray())
                        if (c.mEnabledSent) { c.mEnabledSent = false; Send(c, "OnDisable"); }
                foreach (GameObject go in all)
                    foreach (Component c in go.mComponents.ToArray())
                        if (c.mAwoken) Send(c, "OnDestroy");
                foreach (GameObject go in all)
                {
                    foreach (Component c in go.mComponents) Forget(c);
                    go.mDestroyed = true;
                    sObjects.Remove(go);
                }
                if (root.transform.parent != null) root.transform.parent.mChildren.Remove(root.transform);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c.mEnabledSent) { c.mEnabledSent = false; Send(c, "OnDisable"); }
                if (c.mAwoken) Send(c, "OnDestroy");
                Forget(c);
                c.gameObject.mComponents.Remove(c);
            }
        }

        static void Forget(Component c)
        {
            c.mDestroyed = true;
            if (c is MonoBehaviour b)
            {
                StopCoroutines(b);
                CancelInvoke(b);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            sCloning = true;
            try { CopyTree(source, null, map); }
            finally { sCloning = false; }
            foreach (KeyValuePair<object, object> p in map)
                if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, map);
            GameObject result = (GameObject)map[source];
            result.name = source.name + "(Clone)";
            Refresh(result);
            return (Object)map[original];
        }

        static void CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.mActiveSelf = src.activeSelf;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.parent = parent;
            foreach (Component c in src.mComponents)
            {
                if (c is Transform) continue;
                Component d = dst.AddComponentCore(c.GetType());
                if (c is Behaviour b) ((Behaviour)d).mEnabled = b.mEnabled;
                map[c] = d;
            }
            foreach (Transform child in src.transform.mChildren) CopyTree(child.gameObject, dst.transform, map);
        }

        static void CopyFields(Component src, object dst, Dictionary<object, object> map)
        {
            // Copies every instance field except delegates, including private and non-serialized
            // ones, while Unity copies only serialized fields.
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsPrimitive)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)value) copy.Add(Remap(e, map));
                return copy;
            }
            // Any other reference object is shared between the original and the clone, where Unity
            // copies serializable classes by value.
            return value;
        }
    }
}
