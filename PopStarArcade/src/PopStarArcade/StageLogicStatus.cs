/*
 * Names the two statuses of StageLogic; a retry item turns GameResult back into Playing.
 */
namespace PopStarArcade
{
    public enum StageLogicStatus
    {
        Playing,
        GameResult
    }
}
