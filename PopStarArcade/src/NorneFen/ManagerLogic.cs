namespace NorneFen
{
    /// <summary>
    /// A manager that runs as a state machine over the status values S.
    /// </summary>
    public class ManagerLogic<T, S> : ManagerBase<T> where T : UnityEngine.MonoBehaviour
    {
        S mStatus;

        public S status
        {
            get { return mStatus; }
        }

        public void EnterStatus(S status)
        {
            mStatus = status;
        }
    }
}
