using UnityEngine;

namespace PopStarArcade
{
    /// <summary>
    /// The player's lasting game data: the key names of the scores shared with friends, the friend rank
    /// and the log of the current stage.
    /// </summary>
    public class PSAGameData
    {
        const string KeyScoreRank = "ScoreRank";

        public string keyMaxScore
        {
            get { return "MaxScore"; }
        }

        public string keyMaxStage
        {
            get { return "MaxStage"; }
        }

        public int scoreRank
        {
            get { return PlayerPrefs.GetInt(KeyScoreRank); }
            set { PlayerPrefs.SetInt(KeyScoreRank, value); }
        }

        public GameLog gameLog = new GameLog();

        /// <summary>
        /// Closes the stage's log: the next stage starts a clean one.
        /// </summary>
        public void EndStage()
        {
            gameLog.resurrected = 0;
            gameLog.SaveLog(true, true);
        }
    }
}
