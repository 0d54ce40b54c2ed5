// Stand-in for Unity's coroutine scheduler: a coroutine runs to its first yield at once, then resumes when what it
// yielded is done: null or a number (next frame), WaitForSeconds (scaled time), WaitForEndOfFrame, WaitForFixedUpdate,
// another Coroutine or IEnumerator (nested), or anything that waits (WWW, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int waitFrame;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal IEnumerator Root { get { return stack.ToArray()[stack.Count - 1]; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until = -1f;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>Something a coroutine can wait on until it is done.</summary>
    public interface IWaitable
    {
        bool IsDone { get; }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            running.Add(co);
            Step(co, false);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.owner == owner) Finish(co);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.owner == owner && co.Root == routine) Finish(co);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running.ToArray())
                if (co.owner == owner && co.methodName == methodName) Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner)) Finish(co);
        }

        internal static void StopAll(GameObject go)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner.gameObject, go)) Finish(co);
        }

        private static void Finish(Coroutine co)
        {
            co.finished = true;
            running.Remove(co);
        }

        /// <summary>Resumes the coroutines that wait for a frame (endOfFrame false) or for the end of the frame.</summary>
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.finished) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (co.waitingFor is WaitForEndOfFrame != endOfFrame) continue;
                if (!endOfFrame && co.waitFrame >= Time.frameCount) continue;
                if (IsReady(co.waitingFor)) Step(co, true);
            }
        }

        private static bool IsReady(object w)
        {
            switch (w)
            {
                case null: return true;
                case WaitForSeconds s: return Time.time >= s.until - 0.0001f;
                case Coroutine c: return c.finished;
                case IWaitable wt: return wt.IsDone;
                // Any other yielded object, WaitForFixedUpdate among them, resumes in the next
                // frame here, unlike Unity, which resumes after a WaitForFixedUpdate only once the
                // next physics step has run.
                default: return true;
            }
        }

        private static void Step(Coroutine co, bool resumed)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.finished) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is IWaitable))
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds s) s.until = Time.time + s.seconds;
                co.waitingFor = y;
                co.waitFrame = Time.frameCount;
                return;
            }
        }
    }
}
