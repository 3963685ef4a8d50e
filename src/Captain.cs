/*
 * Places the captain standing while the Storm condition holds, and seated otherwise. When seated,
 * he plays a working animation at random intervals. A Timer and m_fStartWorkingTime drive this
 * cycle: FixedUpdate compares elapsed time to the threshold, and startWorking stops the timer,
 * plays the animation once, returns to SittingIdle, then restarts the timer with a new threshold
 * of 1 to 10 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Captain : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

    Timer m_kWorkingTimer = new Timer();
	float m_fStartWorkingTime = 0;
	string m_sWorkAnimation = "Sitting_Turning";
	bool m_bReached = false;

	protected override void Awake()
    {
        base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        
		m_bConversationFromDistance = true;
		m_bCanSave = false;

		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(1, this.gameObject);

		m_kDynamicObjects.updateScale();
		// Locks the pathfinding tiles under the foot rect so mouse-driven walking routes avoid the
		// captain.
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

        if (ParserValues.getCondition("Storm"))
        {
		    Tools.lookRight(m_kTransform);
		    m_kAnimation.initialize("BreathA", string.Empty, "Talking", "BreathA");	
		    m_kDynamicObjects.offsetZ(0.5f);
        }
		else
		{
			m_bIsSitting = true;
			m_sSittingSpeakAnimation = "SittingSpeakingFront";
			m_sSittingListenAnimation = "SittingSpeakingFront";
		    m_bCanWalk = false;
		
		    // Jumping SitDown to its last frame shows him already seated without playing the
		    // sit-down motion.
		    m_kAnimation.MeshNode.animation["SitDown"].time = m_kAnimation.MeshNode.animation["SitDown"].length;
		    m_kAnimation.start("SitDown", true);
		    m_kAnimation.start("SittingIdle", true);
		    
		    m_fStartWorkingTime = UnityEngine.Random.Range(5.0f, 10.0f);
		    m_kWorkingTimer.start();
		    m_kDynamicObjects.offsetZ(1);
        }
		
		m_kMovement.TargetPosition = m_kTransform.position + Vector3.right;
	}

	protected override void FixedUpdate()
    {
        base.FixedUpdate();
		
        // During the Storm the working cycle never runs.
        if (ParserValues.getCondition("Storm"))
            return;

	    if (m_kWorkingTimer.IsRunning && m_kWorkingTimer.timeElapsedInSeconds() > m_fStartWorkingTime)
	        StartCoroutine(startWorking());
	}

	IEnumerator startWorking()
    {
		// Stopping the timer first makes IsRunning false, so FixedUpdate does not start another
		// startWorking while this one runs.
		m_kWorkingTimer.stop();
		
		if (m_sWorkAnimation == string.Empty)
			yield break;

		// While he is talking, the timer restarts with the unchanged threshold, so the attempt
		// repeats after that many seconds.
		if (m_bIsTalking)
		{
			m_kWorkingTimer.start();
			yield break;
		}

		yield return StartCoroutine(m_kAnimation.startOnce(m_sWorkAnimation));
		m_kAnimation.start("SittingIdle", true);
		
		m_fStartWorkingTime = UnityEngine.Random.Range(1.0f, 10.0f);
		m_kWorkingTimer.start();
	}

    public override void spawn() {}

    public override Rect footRect()
    {
        // The foot rect uses a fixed scale of 0.1, not the transform's scale.
        return Calculator.CharacterFootRect(m_kTransform.position, 0.1f);
    }

    public override Rect collisionRect()
    {
        return new Rect();
    }
}
