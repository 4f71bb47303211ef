// Stand-in for UnityEngine's PlayerPrefs: a key/value map kept as JSON in <persistentDataPath>/PlayerPrefs.json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> sValues;
        static string sFile;

        static Dictionary<string, string> values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                // Reloads whenever persistentDataPath changes, so after each Player.Reset the
                // prefs start from a new folder.
                if (sValues == null || sFile != file)
                {
                    sFile = file;
                    sValues = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return sValues;
            }
        }

        /// <summary>
        /// Every setter and DeleteKey writes the whole file at once, whereas Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        static void Set(string key, string value) { values[key] = value; Save(); }
        static string Get(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void Save()
        {
            string json = JsonSerializer.Serialize(values);
            File.WriteAllText(sFile, json);
        }
    }
}
