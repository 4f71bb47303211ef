using UnityEngine;

namespace NorneFen.FX
{
    /// <summary>
    /// Effect quality chosen in the options: 0 high, 1 middle, 2 low; kept in PlayerPrefs.
    /// </summary>
    public class PerfManager : ManagerBase<PerfManager>
    {
        const string KeyOptionLevel = "OptionLevel";

        public int optionLevel
        {
            get { return PlayerPrefs.GetInt(KeyOptionLevel, 0); }
            set { PlayerPrefs.SetInt(KeyOptionLevel, value); }
        }
    }
}
