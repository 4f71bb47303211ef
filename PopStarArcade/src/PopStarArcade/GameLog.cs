using UnityEngine;

namespace PopStarArcade
{
    /// <summary>
    /// What happened in the current stage; kept in PlayerPrefs so a continued game keeps it.
    /// </summary>
    public class GameLog
    {
        const string KeyResurrected = "GameLog/Resurrected";

        public int resurrected = PlayerPrefs.GetInt(KeyResurrected);

        /// <param name="store">write the log to PlayerPrefs</param>
        /// <param name="flush">write PlayerPrefs to disk now</param>
        public void SaveLog(bool store, bool flush)
        {
            if (store)
                PlayerPrefs.SetInt(KeyResurrected, resurrected);
            if (flush)
                PlayerPrefs.Save();
        }
    }
}
