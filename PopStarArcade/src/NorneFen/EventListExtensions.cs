using System;
using System.Collections.Generic;

namespace NorneFen
{
    /// <summary>
    /// Calls every handler of an event list. A copy is walked, so handlers may add or remove
    /// handlers while it runs.
    /// </summary>
    public static class EventListExtensions
    {
        public static void Invoke(this List<Action> list)
        {
            foreach (Action handler in list.ToArray())
            {
                handler();
            }
        }

        public static void Invoke<A>(this List<Action<A>> list, A a)
        {
            foreach (Action<A> handler in list.ToArray())
            {
                handler(a);
            }
        }

        public static void Invoke<A, B>(this List<Action<A, B>> list, A a, B b)
        {
            foreach (Action<A, B> handler in list.ToArray())
            {
                handler(a, b);
            }
        }
    }
}
