// Stand-in for UnityEngine's coroutine types (Coroutine, WaitForSeconds, WaitForFixedUpdate), stepped by the player loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;

        internal bool Ready(bool fixedStep)
        {
            if (done) return false;
            if (wait is WaitForFixedUpdate) return fixedStep;
            if (fixedStep || Time.frameCount <= frame) return false;
            if (wait is WaitForSeconds) return Time.timeD >= until - 1e-5;
            if (wait is Coroutine c) return c.done;
            return true;
        }

        // Runs the enumerator (and nested ones) up to its next yield.
        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                var e = stack.Peek();
                bool more = e.MoveNext();
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
                wait = e.Current;
                frame = Time.frameCount;
                if (wait is WaitForSeconds w) until = Time.timeD + w.seconds;
                return;
            }
        }
    }
}
