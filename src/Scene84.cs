/*
 * Sets up a scene that plays looping wind music and spawns saved NPCs at their queued target
 * positions. It forwards mule pause and resume events to whichever mule is present and forces an
 * upward walk on Blue.
 */
using UnityEngine;

public class Scene84 : Scene
{
	protected override void Awake()
	{
		base.Awake();
		
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);       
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
        // Returns early when spawning is disabled, leaving the queue untouched.
        if (m_bSpawnNpcs == false)
            return;

        // The counter pairs the i-th key in enumeration order with the i-th entry of
        // m_afQueueTargetPositions, so that list needs at least as many entries as the dictionary
        // has keys.
        int i = 0;
        foreach (int iNpcId in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(iNpcId, m_akQueueNpcs[iNpcId], m_afQueueTargetPositions[i]);
            // Stopped once per spawned NPC; with an empty queue the timer is left running.
            m_kNpcTimer.stop();
            i++;
        }
    }
	
	public override void startEvent(string sEvent)
    {
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		
		if (kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if (kMule != null)
		{
	        if (sEvent == "PauseMule")
			{
				kMule.pause();
			}
			else if (sEvent == "ResumeMule")
			{
				kMule.resume();
			}
		}
	}	
	
	public override void useItemWith(string sItem, string sObject)
    {

    }

    public override void use(string sCommand)
    {

    }
	
	// move direction when mouse-moving in the scene
	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		// Blue forces Up; any other color keeps the incoming direction.
		if (PixelCheck.compare(kColor, PixelCheck.Blue))
		{
			return WalkDirection.Up;
		}		
		
		return eWalkDirection;
	}
	
	// change direction to the certain direction
	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)	
	{	
		return false;	
	}
}
