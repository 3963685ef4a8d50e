/*
 * Animates a character from one MovementCharacter. Each frame, Update pauses all clips while the
 * game is paused outside a message or has ended, and resumes them otherwise. Unless a scripted
 * one-shot or loop is running, it lets the movement state pick the idle or walk clip named in
 * initialize. m_kGameManager must be supplied through the inherited gameManager() before Update
 * runs.
 */
using UnityEngine;

public class AnimationAnimal : AnimationCharacter
{
    private MovementCharacter m_kMovement = null;
    /// <summary>
    /// Hides the inherited field of the same name, so the overridden start methods below read these
    /// private names and not the base-class defaults.
    /// </summary>
    private string m_sWalkAnimation = string.Empty;
    private string m_sIdleAnimation = string.Empty;

    public AnimationAnimal()
    {

    }

    public override void initialize(MovementCharacter kMovement, string sIdleAnimation, string sWalkAnimation)
    {
        m_kMovement = kMovement;

        m_kMeshNode = Tools.findGameObjectChild(gameObject);

        m_sWalkAnimation  = sWalkAnimation;
        m_sIdleAnimation = sIdleAnimation;
    }

    public override void Update()
    {
        if(m_kGameManager.Gamestate == GameState.Pause && m_kGameManager.PauseState != PauseState.Message || 
            m_kGameManager.Gamestate == GameState.End)
        {
            pause();
            return;
        }
        else
        {
            resume();
        }

        if(m_eAnimationState == AnimationStates.PlayOnce || 
            m_eAnimationState == AnimationStates.PlayLoop)
        {
            return;
        }

        checkForIdleAndWalk();
    }

    public override void checkForIdleAndWalk()
    {
        // MovementState.None is ignored, so the current clip keeps playing until movement reports
        // Idle or Walking.
        if(m_kMovement.MovementState != MovementState.None)
        {
            changeAnimation(m_kMovement.MovementState);
        }
    }

    public override void startIdleAnimation()
    {
        if(m_kMeshNode.animation[m_sIdleAnimation] == null)
        {
            return;
        }

        m_eAnimationState = AnimationStates.Idle;
        m_kMeshNode.animation.CrossFade(m_sIdleAnimation);
    }

    public override void startWalkingAnimation()
    {
        if(m_kMeshNode.animation[m_sWalkAnimation] == null)
        {
            return;
        }

        m_eAnimationState = AnimationStates.Walking;
        m_kMeshNode.animation.CrossFade(m_sWalkAnimation);
    }
}
