// Stand-in for UnityEngine's YieldInstruction, WaitForSeconds and Coroutine (run by Player).
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    /// <summary>
    /// Unlike Unity's native-handle Coroutine, it holds its own scheduling state.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal float mResumeAt;
        internal int mYieldFrame;
        internal WWW mWww;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mRoutine = routine; }
    }
}
