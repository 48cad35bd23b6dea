// Stand-in for UnityEngine.Coroutine, YieldInstruction and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Suspends a coroutine for the given seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A running routine. Nested IEnumerators run in place (the parent goes on at once when one
    /// ends); a routine yielding a Coroutine goes on as soon as that one ends; null and anything
    /// else wait one frame.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private double resumeAt;
        private Coroutine waitingFor;
        private int lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            stack.Clear();
        }

        /// <summary>Called once per frame by the engine; resumes the routine when its wait is over.</summary>
        internal void Tick()
        {
            if (done || lastFrame == Engine.frame || Time.timeD + 1e-6 < resumeAt)
            {
                return;
            }
            if (waitingFor != null && !waitingFor.done)
            {
                return;
            }
            Advance();
        }

        internal void Advance()
        {
            lastFrame = Engine.frame;
            waitingFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    Stop();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Time.timeD + wait.seconds;
                }
                else if (current is Coroutine other)
                {
                    waitingFor = other;
                }
                return;
            }
            done = true;
            foreach (Coroutine waiter in Engine.coroutines.ToArray())
            {
                if (waiter.waitingFor == this && !waiter.done)
                {
                    waiter.Advance();
                }
            }
        }
    }
}
