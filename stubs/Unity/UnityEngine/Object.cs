// Stand-in for UnityEngine's Object: name, destroyed state, Unity's null semantics, Destroy/Instantiate/Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        string mName = "";

        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : mName; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else mName = value; }
        }

        public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return !b;
            if (ReferenceEquals(b, null)) return !a;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Player.ScheduleDestroy(obj, t); }

        /// <summary>
        /// A null original throws NullReferenceException inside Player.Clone here, where Unity
        /// throws an ArgumentException saying the object to instantiate is null.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> found = Player.FindAll(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Player.FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }
    }
}
