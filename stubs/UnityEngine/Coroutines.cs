// Stand-in for the Unity engine: coroutines and the instructions they yield. Not Unity's code; written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine once this much game time has passed.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_fSeconds;

        public WaitForSeconds(float fSeconds)
        {
            m_fSeconds = fSeconds;
        }
    }

    /// <summary>
    /// Resumes the coroutine at the end of the frame, after the GUI passes.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Resumes the coroutine after the next FixedUpdate pass.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            FixedUpdate,
            Coroutine
        }

        internal readonly MonoBehaviour m_kOwner;
        internal readonly string m_sName;
        internal bool m_bDone;
        internal Wait m_eWait;
        internal long m_nWaitFrame;
        internal double m_dResumeTime;
        private readonly IEnumerator m_kRoutine;
        private readonly List<Coroutine> m_akWaiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour kOwner, IEnumerator kRoutine, string sName)
        {
            m_kOwner = kOwner;
            m_kRoutine = kRoutine;
            m_sName = sName;
        }

        /// <summary>
        /// True when the coroutine may go on in the pass of this kind.
        /// </summary>
        internal bool isDue(Wait eKind)
        {
            if (m_bDone || m_eWait != eKind)
            {
                return false;
            }
            switch (eKind)
            {
                case Wait.NextFrame:
                    return m_nWaitFrame < Engine.ms_nFrame;
                case Wait.Seconds:
                    return m_nWaitFrame < Engine.ms_nFrame && Engine.ms_dTime >= m_dResumeTime - 1e-6;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield and notes what it waits for.
        /// </summary>
        internal void resume()
        {
            if (m_bDone)
            {
                return;
            }
            if (m_kOwner == null)
            {
                finish();
                return;
            }
            bool bMore;
            try
            {
                bMore = m_kRoutine.MoveNext();
            }
            catch (Exception kException)
            {
                Debug.LogError(kException.ToString());
                bMore = false;
            }
            if (!bMore)
            {
                finish();
                return;
            }
            m_nWaitFrame = Engine.ms_nFrame;
            object kYielded = m_kRoutine.Current;
            if (kYielded is WaitForSeconds)
            {
                m_eWait = Wait.Seconds;
                m_dResumeTime = Engine.ms_dTime + ((WaitForSeconds)kYielded).m_fSeconds;
            }
            else if (kYielded is WaitForEndOfFrame)
            {
                m_eWait = Wait.EndOfFrame;
            }
            else if (kYielded is WaitForFixedUpdate)
            {
                m_eWait = Wait.FixedUpdate;
            }
            else if (kYielded is Coroutine)
            {
                waitFor((Coroutine)kYielded);
            }
            else if (kYielded is IEnumerator)
            {
                waitFor(m_kOwner.startRoutine((IEnumerator)kYielded, null));
            }
            else
            {
                m_eWait = Wait.NextFrame;
            }
        }

        /// <summary>
        /// Ends the coroutine without resuming it; coroutines waiting for it go on next frame.
        /// </summary>
        internal void stop()
        {
            m_bDone = true;
            Engine.ms_akCoroutines.Remove(this);
            foreach (Coroutine kWaiter in m_akWaiters)
            {
                kWaiter.m_eWait = Wait.NextFrame;
                kWaiter.m_nWaitFrame = Engine.ms_nFrame;
            }
            m_akWaiters.Clear();
        }

        private void waitFor(Coroutine kOther)
        {
            if (kOther == null || kOther.m_bDone)
            {
                m_eWait = Wait.NextFrame;
                return;
            }
            m_eWait = Wait.Coroutine;
            kOther.m_akWaiters.Add(this);
        }

        /// <summary>
        /// Ends the coroutine; coroutines waiting for it go on at once, as in Unity.
        /// </summary>
        private void finish()
        {
            m_bDone = true;
            Engine.ms_akCoroutines.Remove(this);
            Coroutine[] akWaiters = m_akWaiters.ToArray();
            m_akWaiters.Clear();
            foreach (Coroutine kWaiter in akWaiters)
            {
                if (kWaiter.m_eWait == Wait.Coroutine)
                {
                    kWaiter.resume();
                }
            }
        }
    }
}
