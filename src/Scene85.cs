/*
 * Sets up a scene with looping wind music that spawns saved NPCs from the queue by matching index.
 * It forwards mule pause and resume events and maps Orange to a rightward walk and Yellow to an
 * upward walk.
 */
using UnityEngine;

public class Scene85 : Scene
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
        if (m_bSpawnNpcs == false)
            return;

        int i = 0;
        // The i-th dictionary key gets the i-th queued target position, so both collections must
        // stay in matching order and length.
        foreach (int iNpcId in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(iNpcId, m_akQueueNpcs[iNpcId], m_afQueueTargetPositions[i]);
            m_kNpcTimer.stop();
            i++;
        }
    }
	
	public override void startEvent(string sEvent)
    {
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		
		// Falls back to "MuleJames" when "Mule" is absent or tied in the barn; with neither found,
		// PauseMule and ResumeMule do nothing.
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
		// Orange forces Right and Yellow forces Up; other colors pass the current direction
		// through.
		if (PixelCheck.compare(kColor, PixelCheck.Orange))
		{
			return WalkDirection.Right;
		}
		else if (PixelCheck.compare(kColor, PixelCheck.Yellow))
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
