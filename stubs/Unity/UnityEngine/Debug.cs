// Stand-in for UnityEngine's Debug: every line goes to stdout and to Player.log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        internal static void Write(string line)
        {
            Console.WriteLine(line);
            Player.log.Add(line);
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        /// <summary>
        /// Warnings and errors come out as plain log lines here, unlike Unity, which marks their
        /// severity.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogWarning(object message, Object context) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void LogError(object message, Object context) { Log(message); }
        public static void LogException(Exception exception) { Write(exception.ToString()); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }
}
