/*
 * Scripted character: it starts at its inspector spawn point with a fixed speed, stays out of
 * saves and registers under key 0. takeLoot walks to a fixed spot, plays the pick-up clip once and
 * then sets the NativeReachedLoot condition.
 */
using UnityEngine;
using System.Collections;

public class Native1 : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	protected override void Awake()
    {
		base.Awake();
		
		m_bCanSave = false;
		
		// Replaces the speed chosen in base Awake.
		m_kMovement.Speed = Defines.Scene52.NativesSpeed;
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, gameObject);
    }
	
	protected override void FixedUpdate()
	{
		base.FixedUpdate();	
	}
	
	
	public IEnumerator takeLoot()
	{
		yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(950, 350)));
		
		yield return StartCoroutine(m_kAnimation.startOnce("TakeGround"));

		ParserValues.addCondition("NativeReachedLoot", true);
	}
}
