/*
 * Animates non-player characters from a MovementNpc, choosing walk and talk clips by the female
 * flag or by names passed to initialize. Update pauses on a game pause outside messages, at game
 * end, or when ForcePause is set. Otherwise the movement state chooses idle or walk, unless a
 * scripted clip, a turn, or listening while a message is visible holds the current clip.
 */
using UnityEngine;

public class AnimationNpc : AnimationCharacter 
{
    private MovementNpc m_kMovement = null;

    private bool m_bFemale = false;

    public AnimationNpc()
    {

    }

    public override void initialize(MovementNpc kMovement,
        bool bFemale)
    {
        m_kMovement = kMovement;

        m_kMeshNode = Tools.findGameObjectChild(gameObject);

        m_sIdleAnimaiton  = "BreathA";

        if(bFemale)
        {
            m_sWalkAnimation  = "WalkingFemale";
            m_sTalkAnimation = "TalkingFemale";
        }
        else
        {
            m_sWalkAnimation  = "Walking";
            m_sTalkAnimation = "Talking";
        }

        m_bFemale = bFemale;
    }

    public override void initialize(MovementNpc kMovement,
        bool bFemale,
        string sIdleAnimation,
        string sWalkAnimation)
    {
        m_kMovement = kMovement;

        m_kMeshNode = Tools.findGameObjectChild(gameObject);

        m_sIdleAnimaiton = sIdleAnimation;

        m_sWalkAnimation = sWalkAnimation;
        // This overload uses the plain talk clip whatever bFemale is.
        m_sTalkAnimation = "Talking";

        m_bFemale = bFemale;
    }

    public override void Update()
    {
        if(
            (m_kGameManager.Gamestate == GameState.Pause && m_kGameManager.PauseState != PauseState.Message)
            || m_kGameManager.Gamestate == GameState.End || m_bForcePause)
        {
            pause();
            return;
        }
        else
        {
            resume();
        }

        if(m_eAnimationState == AnimationStates.PlayOnce || 
            m_eAnimationState == AnimationStates.PlayLoop ||
            m_bIsTurning ||
            (m_eAnimationState == AnimationStates.Listening && m_kGameManager.MessageHandler.IsVisible))
        {
            return;
        }

        checkForIdleAndWalk();
    }

    public override void checkForIdleAndWalk()
    {
        if(m_kMovement.MovementState != MovementState.None)
        {
            changeAnimation(m_kMovement.MovementState);
        }
    }

    public override void startWalkingAnimation()
    {
        // The state is set before the empty-name check, so with no walk clip changeAnimation still
        // sees Walking and stops retrying each frame.
        m_eAnimationState = AnimationStates.Walking;

        if(m_sWalkAnimation == string.Empty)
        {
            Debug.Log("Couldnt play WalkAnimation: " + m_sWalkAnimation);
            return;
        }

        m_kMeshNode.animation.CrossFade(m_sWalkAnimation);
    }

    public override void startIdleAnimation()
    {
        // Ugly Hack
        if(m_kMovement.Character.name != "DrivingMan" && m_kMovement.Character.name != "DrivingMan2")
        {
            // Characters named DrivingMan or DrivingMan2 skip this call, so they never get the
            // idle clip from here and their state stays unchanged.
            base.startIdleAnimation();
        }
    }
}
