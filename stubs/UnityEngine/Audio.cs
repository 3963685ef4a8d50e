// Stand-in for the Unity engine: AudioSource, AudioClip and AudioListener (play state only, no sound device). Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// A sound; only its name and length are known here.
    /// </summary>
    public class AudioClip : Object
    {
        private readonly float m_fLength;

        /// <summary>
        /// host: a clip with this name and length in seconds.
        /// </summary>
        public AudioClip(string sName, float fLength)
        {
            name = sName;
            m_fLength = fLength;
        }

        public float length
        {
            get { return m_fLength; }
        }
    }

    /// <summary>
    /// Plays a clip in game time: a clip that does not loop stops after its length.
    /// </summary>
    public class AudioSource : Behaviour, ITicking
    {
        private AudioClip m_kClip;
        private bool m_bPlaying;
        private float m_fTime;
        private bool m_bLoop;
        private float m_fVolume = 1f;

        public AudioClip clip
        {
            get { return m_kClip; }
            set
            {
                m_kClip = value;
                m_fTime = 0f;
            }
        }

        public bool loop
        {
            get { return m_bLoop; }
            set { m_bLoop = value; }
        }

        public float volume
        {
            get { return m_fVolume; }
            set { m_fVolume = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public bool isPlaying
        {
            get { return m_bPlaying; }
        }

        /// <summary>
        /// Plays from the start, or goes on from where Pause left off.
        /// </summary>
        public void Play()
        {
            if (m_kClip == null)
            {
                return;
            }
            m_bPlaying = true;
        }

        public void Pause()
        {
            m_bPlaying = false;
        }

        public void Stop()
        {
            m_bPlaying = false;
            m_fTime = 0f;
        }

        void ITicking.tick(float fSeconds)
        {
            if (!m_bPlaying)
            {
                return;
            }
            if (m_kClip == null)
            {
                Stop();
                return;
            }
            m_fTime += fSeconds;
            if (m_fTime >= m_kClip.length)
            {
                if (m_bLoop && m_kClip.length > 0f)
                {
                    m_fTime %= m_kClip.length;
                }
                else
                {
                    Stop();
                }
            }
        }

        internal override void copyFrom(Component kSource)
        {
            AudioSource kOther = (AudioSource)kSource;
            m_kClip = kOther.m_kClip;
            m_bLoop = kOther.m_bLoop;
            m_fVolume = kOther.m_fVolume;
        }
    }

    /// <summary>
    /// Hears the sound; nothing to do without a sound device.
    /// </summary>
    public class AudioListener : Behaviour
    {
    }
}
