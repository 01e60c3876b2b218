// Part of the stand-in for Unity's engine: runs coroutines and invokes on the frame's schedule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Coroutines (yield null, WaitForSeconds, WaitForEndOfFrame, nested routines) and Invoke timers.</summary>
    internal static class Scheduler
    {
        private sealed class PendingInvoke
        {
            public MonoBehaviour Owner;
            public string Name;
            public MethodInfo Method;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        private const double Epsilon = 1e-9;
        private static readonly List<Coroutine> s_running = new List<Coroutine>();
        private static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();

        #region Coroutines
        /// <summary>Starts a coroutine and runs it to its first yield.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            s_running.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Resumes the coroutine to its next yield and records what it waits for.</summary>
        private static void Step(Coroutine c)
        {
            if (c.m_done) return;
            object current;
            try
            {
                if (!c.m_routine.MoveNext())
                {
                    Finish(c);
                    return;
                }
                current = c.m_routine.Current;
            }
            catch (Exception e)
            {
                Messages.Report(e);
                Finish(c);
                return;
            }
            if (c.m_done) return; // stopped from inside
            c.m_frame = World.FrameCount;
            switch (current)
            {
                case WaitForSeconds seconds:
                    c.m_wait = Coroutine.Wait.Seconds;
                    c.m_until = World.Time + seconds.m_Seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.m_wait = Coroutine.Wait.EndOfFrame;
                    break;
                case Coroutine other:
                    WaitFor(c, other);
                    break;
                case IEnumerator nested:
                    WaitFor(c, Start(c.m_owner, nested, null));
                    break;
                default:
                    c.m_wait = Coroutine.Wait.Frame;
                    break;
            }
        }

        private static void WaitFor(Coroutine c, Coroutine other)
        {
            if (other == null || other.m_done)
            {
                c.m_wait = Coroutine.Wait.Frame;
                return;
            }
            c.m_wait = Coroutine.Wait.Routine;
            other.m_waiters.Add(c);
        }

        /// <summary>Ends a coroutine that ran out; those waiting for it resume at once.</summary>
        private static void Finish(Coroutine c)
        {
            Remove(c);
            foreach (Coroutine waiter in c.m_waiters.ToArray())
            {
                if (!waiter.m_done && waiter.m_wait == Coroutine.Wait.Routine) Step(waiter);
            }
        }

        private static void Remove(Coroutine c)
        {
            c.m_done = true;
            World.RemoveRef(s_running, c);
        }

        /// <summary>Resumes coroutines whose frame or time has come (the frame's coroutine step).</summary>
        internal static void RunDue()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (c.m_done) continue;
                if ((c.m_wait == Coroutine.Wait.Frame && c.m_frame < World.FrameCount) ||
                    (c.m_wait == Coroutine.Wait.Seconds && World.Time >= c.m_until - Epsilon))
                {
                    Step(c);
                }
            }
        }

        /// <summary>Resumes coroutines waiting for the end of the frame.</summary>
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (!c.m_done && c.m_wait == Coroutine.Wait.EndOfFrame && c.m_frame <= World.FrameCount) Step(c);
            }
        }

        /// <summary>Stops the behaviour's coroutines started by that method name.</summary>
        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner) && c.m_methodName == methodName) Remove(c);
            }
        }

        /// <summary>Stops every coroutine of the behaviour.</summary>
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner)) Remove(c);
            }
        }
        #endregion

        #region Invokes
        /// <summary>Schedules a call of the named method; a negative rate calls it once.</summary>
        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            MethodInfo method = Messages.Find(owner.GetType(), name);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            s_invokes.Add(new PendingInvoke { Owner = owner, Name = name, Method = method, Due = World.Time + delay, Rate = rate });
        }

        /// <summary>Cancels the behaviour's invokes of that method (all of them for null).</summary>
        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (PendingInvoke p in s_invokes.ToArray())
            {
                if (ReferenceEquals(p.Owner, owner) && (name == null || p.Name == name))
                {
                    p.Cancelled = true;
                    s_invokes.Remove(p);
                }
            }
        }

        /// <summary>Calls the invokes that are due (they fire on inactive objects too, as in Unity).</summary>
        internal static void RunInvokes()
        {
            foreach (PendingInvoke p in s_invokes.ToArray())
            {
                if (p.Cancelled || World.Time < p.Due - Epsilon) continue;
                if (p.Owner.m_destroyed)
                {
                    s_invokes.Remove(p);
                    continue;
                }
                if (p.Rate > 0f) p.Due += p.Rate;
                else s_invokes.Remove(p);
                Messages.Call(p.Owner, p.Method);
            }
        }
        #endregion

        /// <summary>Drops every coroutine and invoke.</summary>
        internal static void Clear()
        {
            foreach (Coroutine c in s_running) c.m_done = true;
            s_running.Clear();
            s_invokes.Clear();
        }
    }
}
