// Stand-in for UnityEngine's Application (plus NetworkReachability, RuntimePlatform, AsyncOperation).
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { OSXEditor, Android }

    public class AsyncOperation : YieldInstruction { }

    public static class Application
    {
        static string sDataPath;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always Android here, whatever the machine; Unity gives the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string loadedLevelName { get; internal set; } = "";

        public static string persistentDataPath
        {
            get
            {
                if (sDataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "PopStarArcade");
                    persistentDataPath = path;
                }
                return sDataPath;
            }
            internal set { sDataPath = value; Directory.CreateDirectory(value); }
        }

        public static void LoadLevel(string name)
        {
            // Only records the name and logs it, and no scene is loaded, unlike Unity.
            loadedLevelName = name;
            Debug.Log("[scene] " + name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static void Quit() { Player.quitRequested = true; }
    }
}
