/*
 * A manager singleton that owns one PSAGameData and one PSAPlayData, both created in Awake and
 * handed out through read-only properties.
 */
using NorneFen;

namespace PopStarArcade
{
    public class PSADataManager : ManagerBase<PSADataManager>
    {
        PSAGameData mGameData;
        PSAPlayData mPlayData;

        protected override void Awake()
        {
            // ManagerBase's own Awake runs first. Until this Awake has run, both properties return
            // null.
            base.Awake();
            mGameData = new PSAGameData();
            mPlayData = new PSAPlayData();
        }

        public PSAGameData gameData
        {
            get { return mGameData; }
        }

        public PSAPlayData playData
        {
            get { return mPlayData; }
        }
    }
}
