// Stand-in for the Unity engine (headless): the coroutine scheduler and Invoke timers behind MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Coroutines
    {
        private sealed class Timer
        {
            internal MonoBehaviour owner;
            internal MethodInfo method;
            internal float due;
            internal bool cancelled;
        }

        private static readonly List<Coroutine> s_Running = new List<Coroutine>();
        private static readonly List<Timer> s_Timers = new List<Timer>();

        /// <summary>Runs the routine up to its first yield at once, as Unity does; null if the object is inactive.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy || owner.gameObject.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.done = true;
                    World.LogException(e);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                co.yieldedAtEndOfFrame = World.inEndOfFrame;
                co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.waitFor is WaitForEndOfFrame)
            {
                return endOfFrame && (co.yieldFrame < Time.frameCount || !co.yieldedAtEndOfFrame);
            }
            if (endOfFrame || co.yieldFrame >= Time.frameCount)
            {
                return false;
            }
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= co.resumeAt;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
                // Any other yield, WaitForFixedUpdate included, resumes on the next frame's update
                // pass here, whereas Unity resumes WaitForFixedUpdate after the physics step.
                default:
                    return true;
            }
        }

        /// <summary>Resumes every coroutine whose wait is over; those whose object is gone or inactive end.</summary>
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                else if (Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
            s_Running.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Running)
            {
                if (ReferenceEquals(co.owner, owner) && match(co))
                {
                    co.done = true;
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo m = Messages.Find(owner.GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Timers.Add(new Timer { owner = owner, method = m, due = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            foreach (Timer t in s_Timers)
            {
                if (ReferenceEquals(t.owner, owner) && (methodName == null || t.method.Name == methodName))
                {
                    t.cancelled = true;
                }
            }
        }

        internal static void RunInvokes()
        {
            foreach (Timer t in s_Timers.ToArray())
            {
                if (t.cancelled || t.owner.destroyed)
                {
                    t.cancelled = true;
                    continue;
                }
                if (Time.time >= t.due)
                {
                    t.cancelled = true;
                    try
                    {
                        t.method.Invoke(t.owner, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                    catch (Exception e)
                    {
                        World.LogException(e);
                    }
                }
            }
            s_Timers.RemoveAll(t => t.cancelled);
        }

        internal static void Clear()
        {
            s_Running.Clear();
            s_Timers.Clear();
        }
    }
}
