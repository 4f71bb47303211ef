using NorneFen;
using NorneFen.GGame;
using PopStarArcade.UI;

namespace PopStarArcade
{
    /// <summary>
    /// The running game of a game scene: its status and its board. Playing from Start on.
    /// </summary>
    public class PSALogic : ManagerLogic<PSALogic, GameLogicStatus>
    {
        /// <summary>Stars pop on a second click (the option stored as "IsSingleClick" = 1).</summary>
        public static bool bDoubleClick;

        public GameGrid gameGrid;

        void Start()
        {
            EnterStatus(GameLogicStatus.Playing);
        }
    }
}
