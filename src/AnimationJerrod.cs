/*
 * Animates the character driven by mouse, keyboard and MovementCharacter input. Walking reported
 * by MovementCharacter wins; otherwise GameData.keyboardMovement() picks the keyboard or mouse
 * source. Update pauses like the other subclasses, skips polling during scripted clips or turns,
 * and switches to balance clips while LedgeWalking is set. When the state is None, an idle timer
 * swaps between two breathing clips every ten seconds.
 */
using UnityEngine;

public sealed class AnimationJerrod : AnimationCharacter 
{
    private int m_nIdle = 0;

    private Timer m_kIdleTimer = new Timer();

    private MovementCharacter m_kMovement = null;
    private MovementMouse m_kMovementMouse = null;
    private MovementKeyboard m_kMovementKeyboard = null;

    private Jerrod m_kJerrod = null;

    private string[] m_asIdleAnimations = {"BreathA", "BreathB"};

    /// <summary>
    /// Set from outside through LedgeWalking; while true, Update and startIdleAnimation use the
    /// balance clips instead of the normal walk and idle names.
    /// </summary>
    private bool m_bLedgeWalking = false;

	public AnimationJerrod()
	{

	}

    public override void initialize(MovementCharacter kMovement,
                                    MovementMouse kMovementMouse,
                                    MovementKeyboard kMovementKeyboard)
    {
        m_kMovement = kMovement;
        m_kMovementMouse = kMovementMouse;
        m_kMovementKeyboard = kMovementKeyboard;
    
        m_kMeshNode = Tools.findGameObjectChild(gameObject);

        // This subclass finds the GameManager itself, so Update can use it right after initialize.
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
        m_kJerrod = m_kGameManager.Jerrod;

        m_sIdleAnimaiton = "BreathA";
        m_sWalkAnimation = "Walking";
        m_sTalkAnimation = "Talking";

        // Sets the walk clip to 1.25 times normal rate; pause and resume preserve this value.
        m_kMeshNode.animation[m_sWalkAnimation].speed = 1.25f;
    }

    public override void initialize(string sIdleAnimation,
        string sWalkAnimation,
        string sTalkAnimation,
        string sListenAnimation)
    {
        // The default idle name gets the two alternating breathing clips. Any other idle name
        // fills both slots, so the ten-second swap keeps playing the same clip.
        if(sIdleAnimation == "BreathA")
        {
            m_asIdleAnimations = new string[] {"BreathA", "BreathB"};
        }
        else
        {
            m_asIdleAnimations = new string[] {sIdleAnimation, sIdleAnimation};
        }

        m_sIdleAnimaiton = sIdleAnimation;
        m_sWalkAnimation = sWalkAnimation;
        m_sTalkAnimation = sTalkAnimation;
        m_sListenAnimation = sListenAnimation;
    }

    public override void Update()
    {
        if(m_kGameManager.Gamestate == GameState.Pause && m_kGameManager.PauseState != PauseState.Message || 
            m_bForcePause)
        {
            pause();
            return;
        }
        else
        {
            resume();

            // Stopping the timer here keeps idle swapping from firing during scripted clips and
            // turns; startIdleTimer starts it again only when it is not running.
            if(m_eAnimationState == AnimationStates.PlayOnce || 
                m_eAnimationState == AnimationStates.PlayLoop ||
                m_bIsTurning)
            {
                m_kIdleTimer.stop();
                return;
            }
            else if(m_bLedgeWalking)
            {
                updateLedgeWalking();
                return;
            }

            checkForIdleAndWalk();

            // Only state None counts as idle here. changeIdleAnimation does not set a state, so
            // the swap repeats every ten seconds while nothing else changes the state.
            if(m_eAnimationState == AnimationStates.None)
            {
                startIdleTimer();
                checkIdleTime();
            }
            else
            {
                m_kIdleTimer.stop();
            }
        }
    }

    private void updateLedgeWalking()
    {
        // Uses the same source priority as checkForIdleAndWalk, but resolves to balance clips.
        if(m_kMovement.MovementState == MovementState.Walking)
        {
            changeLedgeAnimation(m_kMovement.MovementState);
        }
        else if(GameData.keyboardMovement())
        {
            changeLedgeAnimation(m_kMovementKeyboard.MovementState);
        }
        else
        {
            changeLedgeAnimation(m_kMovementMouse.MovementState);
        }
    }

    private void changeLedgeAnimation(MovementState eMovementState)
    {
        // Whichever ledge clip is playing, standing still crossfades to BalanceLedgeRightIdle.
        if(m_eAnimationState != AnimationStates.None && eMovementState == MovementState.Idle)
        {
            m_eAnimationState = AnimationStates.Idle;
            if(playingAnimation() == "BalanceLedgeRight")
            {
                m_kMeshNode.animation.CrossFade("BalanceLedgeRightIdle");
            }
            else
            {
                m_kMeshNode.animation.CrossFade("BalanceLedgeRightIdle");
            }
        }
        else if(m_eAnimationState != AnimationStates.Walking && eMovementState == MovementState.Walking)
        {
            m_eAnimationState = AnimationStates.Walking;

            if(GameData.keyboardMovement())
            {
                // Direction comes from the target's x against the current x. A target x of 5 with
                // position x 3 picks BalanceLedgeRight; an equal or smaller target x picks
                // BalanceLedge.
                if(m_kJerrod.MovementKeyboard.TargetPosition.x > m_kJerrod.getPosition().x)
                {
                    m_kMeshNode.animation.CrossFade("BalanceLedgeRight");
                }
                else
                {
                    m_kMeshNode.animation.CrossFade("BalanceLedge");
                }
            }
            else
            {
                if(m_kJerrod.MovementMouse.TargetPosition.x > m_kJerrod.getPosition().x)
                {
                    m_kMeshNode.animation.CrossFade("BalanceLedgeRight");
                }
                else
                {
                    m_kMeshNode.animation.CrossFade("BalanceLedge");
                }
            }
        }
    }

    public override void startIdleAnimation()
    {
        if(m_bLedgeWalking)
        {
            m_eAnimationState = AnimationStates.Idle;
            m_kMeshNode.animation.CrossFade("BalanceLedgeRightIdle");
            return;
        }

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

    private void startIdleTimer()
    {
        if(!m_kIdleTimer.IsRunning)
        {
            m_kIdleTimer.start();
        }
    }

    private void checkIdleTime()
    {
        // After more than 10 seconds, m_nIdle toggles between 0 and 1, the matching clip is
        // crossfaded in and the timer is started again.
        if(m_kIdleTimer.timeElapsedInSeconds() > 10)
        {
            m_nIdle = (m_nIdle +1) % 2;
            changeIdleAnimation();
            m_kIdleTimer.start();
        }
    }

    private void changeIdleAnimation()
    {
        m_kMeshNode.animation.CrossFade(m_asIdleAnimations[m_nIdle]);
    }

    public override void checkForIdleAndWalk()
    {
        // Walking reported by MovementCharacter takes priority; otherwise the active input
        // device's state decides, including its Idle.
        if(m_kMovement.MovementState == MovementState.Walking)
        {
            changeAnimation(m_kMovement.MovementState);
        }
        else if(GameData.keyboardMovement())
        {
            changeAnimation(m_kMovementKeyboard.MovementState);
        }
        else
        {
            changeAnimation(m_kMovementMouse.MovementState);
        }
    }

    public bool LedgeWalking
    {
        get
        {
            return m_bLedgeWalking;
        }

        set
        {
            m_bLedgeWalking = value;
        }
    }
}
