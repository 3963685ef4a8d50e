/*
 * Patrols an NPC between a fixed HD waypoint and its spawn point, waiting between legs, and
 * registers it with NPCSpawner under index 0. speakWithJerrod freezes its movement while the
 * message box is visible. Movement resumes afterwards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ColomaCrewman : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
    Vector2 m_kWaypoint = new Vector2(950, 575);
    
	protected override void Awake()
    {
		base.Awake();
		
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		
		m_bCanSave = false;
		m_bConversationFromDistance = true;
		
        Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, this.gameObject);
		m_kAnimation.MeshNode.animation.Play("BreathA");
		
        StartCoroutine(moveAround());
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}
	
	IEnumerator moveAround()
	{
		yield return StartCoroutine(m_kMovement.moveToHd(m_kWaypoint));
		
        // The int overload of Range excludes 6, so each wait is 2, 3, 4 or 5 whole seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(2, 6));
        
		yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));
        
		yield return new WaitForSeconds(UnityEngine.Random.Range(2, 6));
        
		StartCoroutine(moveAround());
	}

    public IEnumerator speakWithJerrod()
    {
        m_kMovement.pause();
        // Yielding null checks again every frame, and the patrol stays paused mid-leg until the
        // message box closes.
        while (m_kGameManager.MessageHandler.IsVisible)
			yield return null;
        m_kMovement.resume();
    }
}
