using UnityEngine;

namespace PopStarArcade
{
    /// <summary>
    /// The stage in play, saved so the game can be continued from the main menu.
    /// </summary>
    public class PSAPlayData
    {
        const string KeyStage = "PlayData/Stage";
        const string KeyScore = "PlayData/Score";

        public int stage = PlayerPrefs.GetInt(KeyStage);
        public int score = PlayerPrefs.GetInt(KeyScore);

        public void SaveData(bool immediate)
        {
            PlayerPrefs.SetInt(KeyStage, stage);
            PlayerPrefs.SetInt(KeyScore, score);
            if (immediate)
                PlayerPrefs.Save();
        }

        public void ClearData()
        {
            stage = 0;
            score = 0;
            PlayerPrefs.DeleteKey(KeyStage);
            PlayerPrefs.DeleteKey(KeyScore);
        }
    }
}
