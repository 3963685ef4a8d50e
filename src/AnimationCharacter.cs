/*
 * Wraps the legacy Animation component on a character's mesh child and tracks the kind of clip
 * playing in m_eAnimationState. Subclasses set the mesh node and clip names in an initialize
 * overload and poll movement in Update, and changeAnimation then starts idle or walk clips. start,
 * startBackwards and startImmediate mark scripted clips as PlayOnce or PlayLoop so that polling
 * leaves them alone. One-shot clips run as coroutines that hand back to the idle clip. pause and
 * resume freeze each clip found in Start by saving its speed and setting it to zero, then
 * restoring it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// Animates the Character
public abstract class AnimationCharacter : MonoBehaviour 
{
    protected GameObject m_kMeshNode = null;
    protected GameManager m_kGameManager = null;
    protected AnimationStates m_eAnimationState = AnimationStates.None;

    protected bool m_bPaused = false;
    protected bool m_bIsTurning = false;
    protected bool m_bForcePause = false;

    /// <summary>
    /// Default idle clip read by startIdleAnimation; an empty value makes that method do nothing.
    /// </summary>
    protected string m_sIdleAnimaiton = "BreathA";
    protected string m_sWalkAnimation = "Walking";
    protected string m_sTalkAnimation = "Talking";
    protected string m_sListenAnimation = "BreathA";

    /// <summary>
    /// Clip names gathered once in Start; pause, resume and playingAnimation iterate only this
    /// list.
    /// </summary>
    private List<string> m_asNames = new List<string>();
    /// <summary>
    /// Speeds saved by pause, keyed by clip name, and restored by resume. start and startBackwards
    /// also write to it, so a resume keeps the direction they set.
    /// </summary>
    private Dictionary<string, float> m_afSpeeds = new Dictionary<string, float>();

    protected AnimationCharacter()
    {
    }

    private void Start()
    {
        // If the mesh node is not set yet when Start runs, the name list stays empty, so pause,
        // resume and playingAnimation have nothing to act on.
        if(m_kMeshNode == null)
        {
            return;
        }

        foreach(AnimationState kState in m_kMeshNode.GetComponent(typeof(Animation)) as Animation)
        {
            m_asNames.Add(kState.name);
        }
    }

    public virtual void initialize(MovementCharacter kMovement,
        MovementMouse kMovementMouse,
        MovementKeyboard kMovementKeyboard)
    { }

    public virtual void initialize(MovementNpc kMovement,
        bool bFemale,
        string sIdleAnimation,
        string sWalkAnimation)
    { }

    public virtual void initialize(MovementNpc kMovement, bool bFemale)
    {
    }

    public virtual void initialize(MovementCharacter kMovement, string sIdleAnimation, string sWalkAnimation)
    {
    }

    public virtual void initialize(string sIdleAnimation,
        string sWalkAnimation,
        string sTalkAnimation,
        string sListenAnimation)
    {
        m_sIdleAnimaiton = sIdleAnimation;
        m_sWalkAnimation = sWalkAnimation;
        m_sTalkAnimation = sTalkAnimation;
        m_sListenAnimation = sListenAnimation;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Starts idle only when some state is already set, and walking only when not already walking,
    /// so calls every frame don't restart the crossfade. Example: state None with movement Idle
    /// does nothing; state Walking with movement Idle starts the idle clip.
    /// </summary>
    protected void changeAnimation(MovementState eMovementState)
    {
        if(m_eAnimationState != AnimationStates.None && eMovementState == MovementState.Idle)
        {
            startIdleAnimation();
        }
        else if(m_eAnimationState != AnimationStates.Walking && eMovementState == MovementState.Walking)
        {
            startWalkingAnimation();
        }
    }

    public void checkIdleAnimation()
    {
        // While a scripted clip or a turn is active, idle replaces it only if the talk clip is
        // enabled, so a talk clip can be ended this way but other scripted clips are kept.
        if(m_eAnimationState == AnimationStates.PlayOnce
            || m_eAnimationState == AnimationStates.PlayLoop
            || m_bIsTurning)
        {
            if(!m_kMeshNode.animation[m_sTalkAnimation].enabled)
            {
                return;
            }
        }

        startIdleAnimation();
    }

    public virtual void startIdleAnimation()
    {
        if(m_sIdleAnimaiton == string.Empty)
        {
            return;
        }

        if(m_kMeshNode.animation[m_sIdleAnimaiton] == null)
        {
            Debug.LogError("Idle Animation: " + m_sIdleAnimaiton + " IS NULL!");
            return;
        }

        m_eAnimationState = AnimationStates.Idle;
        m_kMeshNode.animation.CrossFade(m_sIdleAnimaiton);
    }

    public virtual void startWalkingAnimation()
    {
        if(m_kMeshNode.animation[m_sWalkAnimation] == null)
        {
            return;
        }

        m_eAnimationState = AnimationStates.Walking;
        m_kMeshNode.animation.CrossFade(m_sWalkAnimation);
    }

    public void startTalkAnimation()
    {
        if(m_kMeshNode.animation[m_sTalkAnimation] == null)
        {
            return;
        }

        m_eAnimationState = AnimationStates.Talking;
        m_kMeshNode.animation.CrossFade(m_sTalkAnimation);
    }

    public void startListenAnimation()
    {
        if(m_kMeshNode.animation[m_sListenAnimation] == null)
        {
            return;
        }

        m_eAnimationState = AnimationStates.Listening;
        m_kMeshNode.animation.CrossFade(m_sListenAnimation);
    }

    /// <summary>
    /// Restores the clip the turn interrupted: Walking restarts the walk clip, None gets the idle
    /// clip, and any other state keeps its current clip.
    /// </summary>
    public void stopTurnAround()
    {
        if(m_eAnimationState == AnimationStates.Walking)
        {
            startWalkingAnimation();
        }
        else if(m_eAnimationState == AnimationStates.None)
        {
            startIdleAnimation();
        }

        m_bIsTurning = false;
    }

    public void startTurnAround()
    {
        // A turn from state None plays the walk clip; in any other state the current clip
        // continues.
        if(m_eAnimationState == AnimationStates.None)
        {
            startWalkingAnimation();
        }
        m_bIsTurning = true;
    }

    public void speedFor(float fSpeed, string sAnimation)
    {
        m_kMeshNode.animation[sAnimation].speed = fSpeed;
    }

    public void startImmediate(string sAnimation)
    {
        if(m_kMeshNode.animation[sAnimation] == null)
        {
            return;
        }

        // Setting time to the clip length before the crossfade starts it from its end, and
        // PlayLoop keeps subclass Update from replacing it with idle or walk.
        m_kMeshNode.animation[sAnimation].time = m_kMeshNode.animation[sAnimation].length;
        m_kMeshNode.animation.CrossFade(sAnimation);
        m_eAnimationState = AnimationStates.PlayLoop;
    }

    public virtual void checkForIdleAndWalk()
    {
    }

    public void pause()
    {
        if(m_bPaused)
        {
            return;
        }

        // The m_bPaused guard above keeps a second pause from overwriting the saved speeds with
        // the zeros set here. Example: a walk clip at 1.25 is saved as 1.25 and set to 0, and
        // resume puts back 1.25.
        for(int i=0; i<m_asNames.Count; ++i)
        {
            if(!m_afSpeeds.ContainsKey(m_asNames[i]))
            {
                m_afSpeeds.Add(m_asNames[i], m_kMeshNode.animation[m_asNames[i]].speed);
            }
            else
            {
                m_afSpeeds[m_asNames[i]] = m_kMeshNode.animation[m_asNames[i]].speed;
            }
            m_kMeshNode.animation[m_asNames[i]].speed = 0;
        }

        m_bPaused = true;
    }

    public void resume()
    {
        if(!m_bPaused)
        {
            return;
        }

        for(int i=0; i<m_asNames.Count; ++i)
        {
            m_kMeshNode.animation[m_asNames[i]].speed = m_afSpeeds[m_asNames[i]];
        }

        m_bPaused = false;
    }

    public void stop()
    {
        m_kMeshNode.animation.Stop();
        m_eAnimationState = AnimationStates.None;
    }

    public void start(string sAnimation, bool bLoop)
    {
        if(m_kMeshNode.animation[sAnimation] == null)
        {
            Debug.LogError("start Animation: " + sAnimation + " IS NULL!");
            return;
        }

        // Stops a pending startOnceAndResume, which would otherwise switch to idle when its
        // earlier clip finishes and cut this one off.
        StopAllCoroutines();

        // A clip last played backwards is flipped to forward, and the saved speed is updated too,
        // so a resume does not bring back the negative speed.
        if(m_kMeshNode.animation[sAnimation].speed < 0)
        {
            m_kMeshNode.animation[sAnimation].speed *= -1;
            m_afSpeeds[sAnimation] = m_kMeshNode.animation[sAnimation].speed;
        }
        
        if(bLoop)
        {
            m_eAnimationState = AnimationStates.PlayLoop;
            m_kMeshNode.animation.CrossFade(sAnimation);
        }
        else
        {
            m_eAnimationState = AnimationStates.PlayOnce;
            StartCoroutine(startOnceAndResume(sAnimation));
        }
    }

    public void startBackwards(string sAnimation, bool bLoop)
    {
        StopAllCoroutines();

        // Plays from the last frame toward the first at normal rate; startOnce keeps this time
        // because it only rewinds clips with a positive speed.
        m_kMeshNode.animation[sAnimation].time = m_kMeshNode.animation[sAnimation].length;
        m_kMeshNode.animation[sAnimation].speed = -1;
        m_afSpeeds[sAnimation] = -1;

        if(bLoop)
        {
            m_eAnimationState = AnimationStates.PlayLoop;
            m_kMeshNode.animation.CrossFade(sAnimation);
        }
        else
        {
            m_eAnimationState = AnimationStates.PlayOnce;
            StartCoroutine(startOnceAndResume(sAnimation));
        }
    }

    /// Time in Seconds
    public float time(string sAnimation)
    {
        return m_kMeshNode.animation[sAnimation].length;
    }

    /// <summary>
    /// Negates the current speed and jumps to the clip's end before playing it once, so a clip with
    /// a positive starting speed plays backwards.
    /// </summary>
    public IEnumerator startOnceBackwards(string sAnimation)
    {
        m_kMeshNode.animation[sAnimation].speed *= -1;
        m_kMeshNode.animation[sAnimation].time = m_kMeshNode.animation[sAnimation].length;
        yield return StartCoroutine(startOnce(sAnimation));
    }

    public IEnumerator startOnceAndResume(string sAnimation)
    {
        // After the clip ends, the idle clip takes over and, if it exists, sets state Idle, so
        // subclass Update resumes switching by movement.
        yield return StartCoroutine(startOnce(sAnimation));
        startIdleAnimation();
    }

    public IEnumerator startOnce(string sAnimation)
    {
        if(m_kMeshNode.animation[sAnimation] == null)
        {
            Debug.LogError("startOnce Animation: " + sAnimation + " IS NULL!");
            yield break;
        }

        m_eAnimationState = AnimationStates.PlayOnce;

	// Only forward playback is rewound to the start; backward playback keeps the time its caller
	// set, such as the clip length set by startBackwards or startOnceBackwards.
	if(m_kMeshNode.animation[sAnimation].speed > 0)
	{
	    m_kMeshNode.animation[sAnimation].time = 0;
	}
	
	m_kMeshNode.animation.CrossFade(sAnimation);
	
	// Polls once per frame until the clip stops or its time passes the end for its direction: at
	// or beyond length when forward, below zero when backward.
	while(m_kMeshNode.animation.IsPlaying(sAnimation))
	{
	    if(m_kMeshNode.animation[sAnimation].speed > 0)
	    {
		if(m_kMeshNode.animation[sAnimation].time >= 
		    m_kMeshNode.animation[sAnimation].length)
		{
		    Debug.Log("StartOnce Forward AnimEnd");
		    break;
		}
    	    }
    	    else
    	    {
		if(m_kMeshNode.animation[sAnimation].time < 0)
		{
		    Debug.Log("StartOnce Back AnimEnd");
		    break;
		}
    	    }
    	    yield return null;
    	}
    	yield return null;
    }

    public IEnumerator startTakeAnimation(string sTakeAnimation)
    {
        if(m_kMeshNode.animation[sTakeAnimation] == null)
        {
            yield break;
        }

        GameData.preventInteraction(true);

        m_eAnimationState = AnimationStates.PlayOnce;
        m_kMeshNode.animation.CrossFade(sTakeAnimation);

        // Waits a fixed 2.25 seconds, whatever the clip's length, while interaction stays blocked.
        yield return new WaitForSeconds(2.25f);

        startIdleAnimation();

        GameData.preventInteraction(false);
    }

    public string playingAnimation()
    {
        // Returns the first enabled clip in the order Start collected them, or an empty string
        // when none is enabled.
        for(int i=0; i<m_asNames.Count; ++i)
        {
            if(m_kMeshNode.animation[m_asNames[i]].enabled)
            {
                return m_asNames[i];
            }
        }

        return string.Empty;
    }

    public AnimationStates AnimationState
    {
        set
        {
            m_eAnimationState = value;
        }
        get
        {
            return m_eAnimationState;
        }
    }

    /// <summary>
    /// The Animal and Npc subclasses do not set the GameManager in their initialize but dereference
    /// it in Update, so this must be called before their first Update.
    /// </summary>
    public void gameManager(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
    }

    public bool IsTurning
    {
        set
        {
            m_bIsTurning = value;
        }
        get
        {
            return m_bIsTurning;
        }
    }

    public bool ForcePause
    {
        get
        {
            return m_bForcePause;
        }

        set
        {
            m_bForcePause = value;
        }
    }

    public GameObject MeshNode
    {
        get
        {
            return m_kMeshNode;
        }
    }
}
