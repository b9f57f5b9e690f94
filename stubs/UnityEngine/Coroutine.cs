// Stand-in for Unity's Coroutine and yield instructions (WaitForSeconds, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Only isDone is kept here; Unity's AsyncOperation also has progress and allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        float until;
        internal bool done;
        internal int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        // Runs the routine on to its next yield that has to wait; nested IEnumerators run inside it.
        internal void Step()
        {
            lastFrame = Player.frame;
            while (!done)
            {
                if (wait != null)
                {
                    if (wait is WaitForSeconds ? Time.time < until : wait is Coroutine ? !((Coroutine)wait).done
                        : wait is AsyncOperation ? !((AsyncOperation)wait).isDone : wait is WWW && !((WWW)wait).isDone) return;
                    wait = null;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Player.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                wait = y;
                if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }
}
