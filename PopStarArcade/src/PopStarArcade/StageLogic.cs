using NorneFen;

namespace PopStarArcade
{
    /// <summary>
    /// The stage being played; it ends in GameResult (lost or given up), from which a retry item resumes it.
    /// </summary>
    public class StageLogic : ManagerLogic<StageLogic, StageLogicStatus>
    {
        public bool isGameResult;

        /// <summary>
        /// Resumes a lost stage; false when the stage is not over.
        /// </summary>
        public bool OnUseRetryItem(ItemInstance item)
        {
            if (status != StageLogicStatus.GameResult)
                return false;
            EnterStatus(StageLogicStatus.Playing);
            return true;
        }
    }
}
