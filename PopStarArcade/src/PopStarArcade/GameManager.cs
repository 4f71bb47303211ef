using NorneFen;

namespace PopStarArcade
{
    public class GameManager : ManagerBase<GameManager>
    {
        /// <summary>SNS when logged in through QQ or WeChat, else Single.</summary>
        public GameType gameType
        {
            get
            {
                LoginManager login = LoginManager.instance;
                return login && login.isLoggedIn && !login.isStandAlone ? GameType.SNS : GameType.Single;
            }
        }
    }
}
