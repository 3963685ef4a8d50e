/*
 * Places a homeowner who stands still and loops a hedge-trimming animation with a cutting sound.
 * trimHedge plays the sound, stops early when the animation state is Listening, and otherwise
 * plays the animation once and restarts itself. pauseMovement stops the animation and sound, and
 * stopWork stops every coroutine and the sound. resumeWork restarts trimming after half a second,
 * while resumeMovement does nothing.
 */
using UnityEngine;
using System.Collections;

public class HomeOwner : NPC
{
    private Vector2 m_kSpawnPosition = new Vector2(1580f, 580f);
    private Vector2 m_kLookPosition = new Vector2(1000f, 580f);

	protected override void Awake()
	{
		base.Awake();

        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnPosition);
        m_bCanWalk = false;

        m_kLookPosition = new Vector2(1000f, 580f);
        m_bConversationFromDistance = true;
        
		// Scissor Animation ausrichten
		m_kAnimation.initialize("BreathA","","Talking","BreathA");

		m_kGameManager.NPCSpawner.NPCs.Add((int)GAMEDATACODES.NPC.HOMEOWNER, gameObject);   
        
        m_kMovement.TargetPosition = m_kTransform.position + Vector3.forward;

        StartCoroutine(trimHedge());
		
		m_kAnimation.MeshNode.animation.Play("TrimHedge");		    
	}
    
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private IEnumerator trimHedge()
    {
        m_kGameManager.Sound.playSfx("CutBushes", false, 0.08f);
        Debug.Log("StartTrimHedge");

        // The sound starts before this check, so one cut sound still plays when the loop ends
        // here.
        if (m_kAnimation.AnimationState == AnimationStates.Listening)
            yield break;

        yield return StartCoroutine(m_kAnimation.startOnce("TrimHedge"));
        Debug.Log("TrimHedge Finished");
        StartCoroutine(trimHedge());
    }
    
    public override void pauseMovement()
	{
        m_kAnimation.stop();		
		m_kGameManager.Sound.stop("CutBushes", 0);
	}
	
	public void stopWork()
    {
        StopAllCoroutines();
		m_kGameManager.Sound.stop("CutBushes", 0);
    }	
		
	public override void resumeMovement()
    {
    }	
	
    public IEnumerator resumeWork()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(trimHedge());
    }	
}
