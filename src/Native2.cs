/*
 * Scripted character registered under key 1 with a fixed speed, placed at its inspector spawn
 * point. startMoving walks it to a fixed HD spot and then turns it toward the player's position at
 * that moment.
 */
using UnityEngine;
using System.Collections;

public class Native2 : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);	
	
	protected override void Awake()
    {
		base.Awake();
		
		m_bCanSave = false;
		
		m_kMovement.Speed = Defines.Scene52.NativesSpeed;
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
				
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(1, gameObject);
    }
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();	
	}
	
	
	public IEnumerator startMoving()
	{
		yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(765, 405)));
		
		StartCoroutine(m_kMovement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
	}
}
