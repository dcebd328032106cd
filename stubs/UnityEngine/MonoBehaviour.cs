// Stand-in for the Unity engine's MonoBehaviour: a script whose private message methods (Awake,
// OnEnable, Start, Update, ...) are found by reflection up the class chain and called by the
// frame loop, with coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Awake runs once through EnsureAwake, which also registers the script in World.Behaviours. A
    /// coroutine takes its first step at once inside StartCoroutine and later resumes through Ready
    /// and Step, with nested enumerators kept on a stack.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;
        internal List<Coroutine> mCoroutines = new List<Coroutine>();

        internal void EnsureAwake()
        {
            if (mAwoken) return;
            mAwoken = true;
            World.Behaviours.Add(this);
            World.Call(this, "Awake");
        }

        internal override Component CloneFor(GameObject _Owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(_Owner);
            copy.mAwoken = false;
            copy.mStarted = false;
            copy.mCoroutines = new List<Coroutine>();
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator _Routine)
        {
            Coroutine c = new Coroutine(this, _Routine);
            mCoroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in mCoroutines) c.mDone = true;
            mCoroutines.Clear();
        }

        /// <summary>
        /// Invoke runs as a coroutine here, so StopAllCoroutines also cancels it, which in Unity it
        /// does not.
        /// </summary>
        public void Invoke(string _Method, float _Delay) { StartCoroutine(InvokeLater(_Method, _Delay)); }
        IEnumerator InvokeLater(string _Method, float _Delay)
        {
            yield return new WaitForSeconds(_Delay);
            World.Call(this, _Method);
        }

        public static void print(object _Message) { Debug.Log(_Message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;
        public WaitForSeconds(float _Seconds) { mSeconds = _Seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour mOwner;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal bool mDone;
        object mWait;
        float mResumeAt;

        internal Coroutine(MonoBehaviour _Owner, IEnumerator _Routine) { mOwner = _Owner; mStack.Push(_Routine); }

        internal bool WaitsForEndOfFrame { get { return mWait is WaitForEndOfFrame; } }

        /// <summary>True when what the coroutine waits for has come.</summary>
        internal bool Ready(bool _EndOfFrame)
        {
            if (mDone) return false;
            if (mWait is WaitForEndOfFrame) return _EndOfFrame;
            if (_EndOfFrame) return false;
            if (mWait is WaitForSeconds) return Time.time >= mResumeAt;
            if (mWait is Coroutine) return ((Coroutine)mWait).mDone;
            return true;
        }

        internal void Step()
        {
            while (!mDone && mStack.Count > 0) {
                if (!mOwner || !mOwner.gameObject.activeInHierarchy) { mDone = true; break; }
                IEnumerator top = mStack.Peek();
                if (!top.MoveNext()) { mStack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator) { mStack.Push((IEnumerator)current); continue; }
                if (current is Coroutine && ((Coroutine)current).mDone) continue;
                mWait = current;
                if (current is WaitForSeconds) mResumeAt = Time.time + ((WaitForSeconds)current).mSeconds;
                return;
            }
            mDone = true;
            mOwner.mCoroutines.Remove(this);
        }
    }
}
