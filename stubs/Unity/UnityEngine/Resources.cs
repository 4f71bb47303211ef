// Stand-in for UnityEngine's Resources and TextAsset: Resources/<path>.json|.txt next to the program load as TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only .json or .txt files load, always as TextAsset. Any other asset gives null.
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
