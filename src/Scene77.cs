/*
 * Sets up a scene with looping wind music. It hands regular spawning to the base class, respawns
 * queued NPCs at their saved targets, and sends NPCs on red pixels to the right.
 */
using UnityEngine;

public class Scene77 : Scene
{
	protected override void Awake()
	{
		base.Awake();
		
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
	}
	
	protected override void Update() 
	{
		base.Update();
	}
	
	protected override void spawnNpc()
	{	
		base.spawnNpc();
		
	}
	
	protected override void spawnSavedNpcs()
	{
	    if(!m_bSpawnNpcs)
	    {
	        return;
	    }
	    
	    int nCount = 0;
	    int nIndex;
	    // Queued NPCs and m_afQueueTargetPositions are matched by enumeration order, so the array
	    // needs one entry per queued key; nothing spawns when m_bSpawnNpcs is false.
	    foreach(int nNpcIndex in m_akQueueNpcs.Keys)
	    {
	        nIndex = nNpcIndex;
	        m_kNPCSpawner.spawnWithPosition<NPC>(nNpcIndex, m_akQueueNpcs[nNpcIndex], m_afQueueTargetPositions[nCount]);
	        ++nCount;
	        m_kNpcTimer.stop();
	    }
	}
	
	public override void startEvent(string sEvent)
	{	
	}
	
	public override void useItemWith(string sItem, string sObject)
	{
	}
	
	public override void use(string sCommand)
	{
	}
	
	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		if(kColor == PixelCheck.Red)
		{
			return WalkDirection.Right;
		}
			
		return eWalkDirection;
	}
	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		return false;
	}
}
