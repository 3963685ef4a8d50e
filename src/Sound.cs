using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Voice, effects and music player. It outlives scene loads, and each effect or music track gets
/// its own AudioSource, paired by index with its clip.
/// </summary>
public class Sound : MonoBehaviour 
{
    private AudioSource m_kVoiceSource = null;

    private AudioClip m_kVoiceFile = null;
    private List<AudioSource> m_akSource = null;
    private List<AudioClip> m_akClips = null;

    private AudioListener m_kAudioListener = null;
    private bool m_bMute = false;
    private GameManager m_kGameManager = null;

	// Use this for initialization
	public void Start ()
    {
        // The voice source is made first and kept apart from the lists, so clear() and Update()
        // never remove it.
        m_kAudioListener = new AudioListener();

        m_kVoiceSource = addSource(m_kVoiceFile, false, 1.0f);

        m_akSource = new List<AudioSource>();
        m_akClips = new List<AudioClip>();

        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");

        m_bMute = false;

        // keep this object over the scenes
        DontDestroyOnLoad(gameObject);
	}

    // add an audio source component
    private AudioSource addSource(AudioClip kAudioFile, bool bLoop, float fVolume)
    {
        AudioSource kWavePlayer = (AudioSource)gameObject.AddComponent(typeof(AudioSource));

        kWavePlayer.clip = kAudioFile;
        kWavePlayer.loop = bLoop;
        kWavePlayer.volume = fVolume;
        return kWavePlayer;
    }

    // Called every frame
    public void Update()
    {
        // A finished source is removed only while the game state is Game, so paused sounds are
        // kept. The index is stepped back after each removal so the next entry is not skipped.
        for (int i = 0; i < m_akSource.Count; i++)
        {
            if (m_akSource == null || m_akSource[i] == null || m_akClips == null || m_akClips[i] == null)
            {
                continue;
            }

            if (!m_akSource[i].isPlaying && m_kGameManager.Gamestate == GameState.Running)
            {
                Destroy(m_akSource[i]);
                m_akSource.RemoveAt(i);
                m_akClips.RemoveAt(i);
                i--;
            }
        }
    }

    // Load and return a sound from the ressources
    public AudioClip load(string sName)
    {
        return (AudioClip)Resources.Load(sName, typeof(AudioClip));
    }

    // Play a voice, no sound when muted
    public void playVoice(string sName)
    {
        if (m_bMute)
        {
            return;
        }

        // build file system path
        string sFullPath = "Sound/Voices/" + sName;
        m_kVoiceFile = load(sFullPath);

        // use the source created in Start
        m_kVoiceSource.clip = m_kVoiceFile;

        // play the voice
        m_kVoiceSource.Play();
    }
    
    // stop current voice
    public void stopVoice()
    {
        m_kVoiceSource.Stop();
    }

    // play sfx without return value
    public void playSfx(string sName)
    {
        playSfx(sName, 1.0f);
    }

    public void playSfx(string sName, float fVolume)
    {
        if (m_bMute || StringHelper.isStringEmpty(sName))
        {
            return;
        }

        // build file path
        string sFullPath = "Sound/SFX/" + sName;
        AudioClip kClip = load(sFullPath);

        if (kClip == null)
        {
            Debug.Log("SFX File not found! " + sName);
            return;
        }

        // An effect whose clip is already listed is not started again; the call does nothing.
        for (int i = 0; i < m_akClips.Count; ++i)
        {
            if (kClip.name == m_akClips[i].name)
            {
                return;
            }
        }

        // add a new source
        m_akSource.Add(addSource(null, false, fVolume));
        m_akClips.Add(kClip);
        m_akSource[m_akSource.Count - 1].clip = m_akClips[m_akClips.Count - 1];

        // play the sfx
        m_akSource[m_akSource.Count - 1].Play();
    }

    // play sfx
    public void playSfx(string sName, bool bLoop, float fVolume)
    {
        // An effect already in the list is played again on its own source instead of getting a new
        // one.
        for (int i = 0; i < m_akClips.Count; i++)
        {
            if (m_akClips[i].name == sName)
            {
                m_akSource[i].Play();
                return;
            }
        }
        
        // add a new source
        m_akSource.Add(addSource(null, bLoop, fVolume));

        string sFullPath = "Sound/SFX/" + sName;
        // A failed load is taken out of both lists again.
        m_akClips.Add(load(sFullPath));
        int index = m_akSource.Count - 1;

        if (m_akClips[index] == null)
        {
            Debug.Log("NEW SFX File not found! " + sName);
            Destroy(m_akSource[index]);
            m_akSource.RemoveAt(index);
            m_akClips.RemoveAt(index);
            return;
        }

        m_akSource[index].clip = m_akClips[index];
     
        // play the sfx
        m_akSource[index].Play();
    }

    // fade out and stop a sound
    public void stop(string sName, float fTime)
    {
        int nSound = 0;
        int nClip = 0;

        // Finds the first source and clip with this name; if either has none, nothing fades.
        for (int i = 0; i < m_akSource.Count; i++)
        {
            if (m_akSource[i].clip.name == sName)
            {
                nSound = i;
                break;
            }
            else if (i == m_akSource.Count - 1)
            {
                return;
            }
        }

        for (int i = 0; i < m_akClips.Count; i++)
        {
            if (m_akClips[i].name == sName)
            {
                nClip = i;
                break;
            }
            else if (i == m_akClips.Count - 1)
            {
                return;
            }
        }

        // fade out
        StartCoroutine(fade(fTime, Fade.Out, nSound, nClip));
    }

    // stop all sources
    public void stop()
    {
        for (int i = 0; i < m_akSource.Count; i++)
        {
            m_akSource[i].Stop();
        }
    }

    // pause all sources
    public void pause()
    {
        for (int i = 0; i < m_akSource.Count; i++)
        {
            Debug.Log("PAUSE SOUNDS: " + m_akClips[i].name);
            m_akSource[i].Pause();
        }  
    }

    // resume all sources
    public void resume()
    {
        for (int i = 0; i < m_akSource.Count; i++)
        {
            if (!m_akSource[i].isPlaying)
            {
                Debug.Log("RESUME SOUNDS: " + m_akClips[i].name);
                m_akSource[i].Play();
            }
        }
    }

    // fade a sound, then remove it
    private IEnumerator fade(float fTimer, Fade kFadeType, int nSound, int nClip)
    {
        Debug.Log("Start Fade Out");
        float fStart = (kFadeType == Fade.In) ? 0.0f : 1.0f;
        float fEnd = (kFadeType == Fade.In) ? 1.0f : 0.0f;

        float fLoweredTime = 0.0f;
        // fTime must be above zero. With fTime 2 the volume moves by 0.5 per second and ends after
        // about 2 seconds.
        float fRate = 1.0f / fTimer;
        // Kept by reference: Update may remove finished entries before it while fading.
        AudioSource kSource = m_akSource[nSound];

        while (fLoweredTime <= 1.0f)
        {
            fLoweredTime += fRate * Time.deltaTime;

            // Stops quietly if the source left the list while fading, for example after clear().
            if (m_akSource == null || !m_akSource.Contains(kSource))
            {
                yield break;
            }

            kSource.volume = Mathf.Lerp(fStart, fEnd, fLoweredTime);
            yield return null;
        }
        
        // Both entries are removed by the indexes found when the fade began, less the entries that
        // Update removed before them in the meantime (it removes sources and clips in pairs).
        int nShift = nSound - m_akSource.IndexOf(kSource);
        Destroy(kSource);
        m_akSource.RemoveAt(nSound - nShift);
        m_akClips.RemoveAt(nClip - nShift);

        Debug.Log("End Fade Out");
    }

    // clear sources and clips
    public void clear()
    {
        for (int i = 0; i < m_akSource.Count; ++i)
        {
            m_akSource[i].Stop();
            Destroy(m_akSource[i]);
        }

        m_akSource.Clear();
        m_akClips.Clear();
    }

    // play music
    public void playMusic(String sName, float fVolume, bool bLoop)
    {
        if (m_bMute || StringHelper.isStringEmpty(sName))
        {
            return;
        }

        // build file system path
        string sFullPath = "Sound/Music/" + sName;

        AudioClip kMusicFile = load(sFullPath);

        if (kMusicFile == null)
        {
            Debug.Log("Music File not found! " + sName);
            return;
        }

        m_akSource.Add(addSource(null, bLoop, fVolume));
        m_akClips.Add(kMusicFile);

        //use the new source
        m_akSource[m_akSource.Count - 1].clip = m_akClips[m_akClips.Count - 1];

        m_akSource[m_akSource.Count - 1].Play();
    }

    // check if a is voice playing
    public bool isVoicePlaying()
    {
        return m_kVoiceSource.isPlaying;
    }

    public float sfxTime()
    {
        return 0.0f;
    }

    /// <summary>
    /// The game manager is looked up again after each scene load, since this object survives loads.
    /// </summary>
    public void OnLevelWasLoaded()
    {
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
    }
}
