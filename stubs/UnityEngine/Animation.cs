// Stand-in for the Unity engine: Animation and AnimationState, named clips that play in game time. Not Unity's code; written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// One clip of an Animation: playing advances time by deltaTime * speed; the clip stops at its end (or at 0 when
    /// it plays backwards) and rewinds.
    /// </summary>
    public class AnimationState
    {
        private readonly string m_sName;
        private readonly float m_fLength;

        internal AnimationState(string sName, float fLength)
        {
            m_sName = sName;
            m_fLength = fLength;
            speed = 1f;
        }

        public string name
        {
            get { return m_sName; }
        }

        /// <summary>
        /// Seconds.
        /// </summary>
        public float length
        {
            get { return m_fLength; }
        }

        /// <summary>
        /// True while the clip plays.
        /// </summary>
        public bool enabled { get; set; }

        public float speed { get; set; }

        public float time { get; set; }

        internal void advance(float fSeconds)
        {
            if (!enabled)
            {
                return;
            }
            time += fSeconds * speed;
            if ((speed > 0f && time >= m_fLength) || (speed < 0f && time <= 0f))
            {
                enabled = false;
                time = 0f;
            }
        }

        internal AnimationState copy()
        {
            AnimationState kCopy = new AnimationState(m_sName, m_fLength);
            kCopy.speed = speed;
            kCopy.time = time;
            kCopy.enabled = enabled;
            return kCopy;
        }
    }

    /// <summary>
    /// Named clips. A clip asked for by a name it does not have is made on the spot as a blank clip of one second,
    /// so missing art never stops the game.
    /// </summary>
    public class Animation : Behaviour, ITicking, IEnumerable
    {
        private const float BlankClipSeconds = 1f;
        private readonly List<AnimationState> m_akStates = new List<AnimationState>();

        public AnimationState this[string sName]
        {
            get { return state(sName); }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState kState in m_akStates)
                {
                    if (kState.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string sName)
        {
            return state(sName).enabled;
        }

        /// <summary>
        /// Plays the clip and stops the others. A clip that is playing goes on; one that is not starts at its time.
        /// </summary>
        public bool Play(string sName)
        {
            AnimationState kPlay = state(sName);
            foreach (AnimationState kState in m_akStates)
            {
                if (kState != kPlay && kState.enabled)
                {
                    kState.enabled = false;
                    kState.time = 0f;
                }
            }
            kPlay.enabled = true;
            return true;
        }

        /// <summary>
        /// Nothing is blended here: the same as Play.
        /// </summary>
        public void CrossFade(string sName)
        {
            Play(sName);
        }

        /// <summary>
        /// Stops every clip and rewinds it.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState kState in m_akStates)
            {
                kState.enabled = false;
                kState.time = 0f;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_akStates.ToArray().GetEnumerator();
        }

        void ITicking.tick(float fSeconds)
        {
            foreach (AnimationState kState in m_akStates.ToArray())
            {
                kState.advance(fSeconds);
            }
        }

        internal override void copyFrom(Component kSource)
        {
            m_akStates.Clear();
            foreach (AnimationState kState in ((Animation)kSource).m_akStates)
            {
                m_akStates.Add(kState.copy());
            }
        }

        private AnimationState state(string sName)
        {
            foreach (AnimationState kState in m_akStates)
            {
                if (kState.name == sName)
                {
                    return kState;
                }
            }
            AnimationState kBlank = new AnimationState(sName, BlankClipSeconds);
            m_akStates.Add(kBlank);
            return kBlank;
        }
    }
}
