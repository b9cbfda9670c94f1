// Stand-in for the Unity engine's coroutine scheduler and yield instructions. `yield return null`
// resumes on the next frame after Update; WaitForSeconds counts scaled time (timeScale 0 freezes
// it); WaitForEndOfFrame resumes at the end of the frame; an AsyncOperation resumes once done.
// A coroutine dies when its script is destroyed or its GameObject is deactivated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal object m_Wait;          // the last yielded value
        internal long m_YieldFrame;      // frame of the last yield
        internal double m_ResumeTime;    // for WaitForSeconds
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                Engine.LogError("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Running)
                if (c.m_Owner == (object)owner && !c.m_Done && match(c)) c.m_Done = true;
            s_Running.RemoveAll(c => c.m_Done);
        }

        /// <summary>Stops the coroutines of scripts whose GameObject is inactive or destroyed.</summary>
        internal static void StopDead()
        {
            foreach (Coroutine c in s_Running)
                if (!Alive(c)) c.m_Done = true;
            s_Running.RemoveAll(c => c.m_Done);
        }

        static bool Alive(Coroutine c) => !c.m_Done && !c.m_Owner.m_Destroyed && c.m_Owner.m_GameObject.activeInHierarchy;

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Engine.LogException(e); more = false; }
            if (!more) { c.m_Done = true; s_Running.Remove(c); return; }
            c.m_Wait = c.m_Routine.Current;
            c.m_YieldFrame = Time.s_FrameCount;
            if (c.m_Wait is WaitForSeconds w) c.m_ResumeTime = Time.s_Time + w.m_Seconds;
        }

        /// <summary>Resumes the coroutines waiting for a frame, a time or an operation (after Update).</summary>
        internal static void ResumeAfterUpdate()
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (!Alive(c)) { c.m_Done = true; continue; }
                if (c.m_YieldFrame >= Time.s_FrameCount || c.m_Wait is WaitForEndOfFrame) continue;
                bool ready = c.m_Wait switch
                {
                    WaitForSeconds _ => Time.s_Time + 1e-5 >= c.m_ResumeTime,
                    AsyncOperation op => op.isDone,
                    Coroutine inner => inner.m_Done,
                    _ => true,
                };
                if (ready) Step(c);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        /// <summary>Resumes the coroutines waiting for the end of the frame.</summary>
        internal static void ResumeEndOfFrame()
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (!Alive(c)) { c.m_Done = true; continue; }
                if (c.m_Wait is WaitForEndOfFrame) Step(c);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        internal static void Clear() => s_Running.Clear();
    }
}
