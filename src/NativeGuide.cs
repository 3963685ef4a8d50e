/*
 * Scripted character registered under key 3 that starts sitting idle. Its movement target is set
 * to a fixed point, so the IsTalking setter turns it toward that point.
 */
using UnityEngine;

public class NativeGuide : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);	
	
	protected override void Awake()
    {
		base.Awake();
		
		m_bCanSave = false;

		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(3, gameObject);
		
		m_kAnimation.startImmediate("SittingIdle");
		
		m_kMovement.TargetPosition = Calculator.HdPixelToUnity(new Vector2(0, 400));
    }	
	
	public void Update()
	{
	}
}
