using System.Collections.Generic;
using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// Texts by key, read from Resources/strings.txt: one "key=value" a line, '#' starts a
    /// comment line.
    /// </summary>
    public class LocalizationManager : ManagerBase<LocalizationManager>
    {
        Dictionary<string, string> mStrings;

        /// <summary>
        /// An unknown key reads as itself.
        /// </summary>
        public string Get(string key)
        {
            if (mStrings == null)
            {
                Load();
            }
            string value;
            return key != null && mStrings.TryGetValue(key, out value) ? value : key;
        }

        void Load()
        {
            mStrings = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("strings");
            foreach (string line in asset.text.Split('\n'))
            {
                string entry = line.Trim();
                int split = entry.IndexOf('=');
                if (entry.StartsWith("#") || split <= 0)
                {
                    continue;
                }
                mStrings[entry.Substring(0, split).Trim()] = entry.Substring(split + 1).Trim();
            }
        }
    }
}
