// Stand-in for UnityEngine's YieldInstruction, WaitForSeconds and Coroutine (run by Player).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal float mResumeAt;
        internal int mYieldFrame;
        internal WWW mWww;
        internal Coroutine mWaitFor;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mStack.Push(routine); }
    }
}
