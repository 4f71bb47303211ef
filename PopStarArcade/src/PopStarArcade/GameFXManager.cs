using NorneFen;

namespace PopStarArcade
{
    /// <summary>
    /// Game effects state: weatherScore sums the score that flying score labels have delivered.
    /// </summary>
    public class GameFXManager : ManagerBase<GameFXManager>
    {
        public int weatherScore;
    }
}
