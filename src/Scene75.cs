/*
 * Sets up a scene in which Jerrod and the mule move at 75 and 70, against the 8 that change
 * restores. It also resets the AmericanRiver coordinates to -1 east and 0 south. Every spawn is
 * fixed: red and blue pixels map to their own HD positions, and any other color maps to (1000,
 * 400).
 */
using UnityEngine;

public class Scene75 : Scene
{
    private Jerrod m_kJerrod = null;
	
	protected override void Awake()
	{
		base.Awake();
		
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);

		m_kJerrod = m_kGameManager.Jerrod;

		// Looks up Mule first and falls back to MuleJames when Mule is absent or its status is
		// TiedInBarn. If neither exists, no mule speed is set.
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if(kMule != null)
		{
			kMule.movementSpeed(70.0f);
		}

		m_kJerrod.movementSpeed(75.0f);
		
		GameData.AmericanRiverEastCoordinate = -1;
		GameData.AmericanRiverSouthCoordinate = 0;
	}
	
	protected override void Update() 
	{
		base.Update();
	}
	
	protected override void spawnNpc()
	{	
		base.spawnNpc();
	}
	
	public override void change()
	{
		base.change();
		
		m_kJerrod.movementSpeed(8.0f);
		
		// Repeats the lookup from Awake before resetting the mule's speed to 8.
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
		{
			kMule = Tools.findGameObject<Mule>("MuleJames");
		}
		
		if(kMule != null)
		{
			kMule.movementSpeed(8.0f);
		}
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
		// needs one entry per queued key.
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
	
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		if(PixelCheck.compare(kColor, PixelCheck.Red))
		{			
			return Calculator.HdPixelToUnity(new Vector2(1800.0f, 375.0f));
		}
		
		if(PixelCheck.compare(kColor, PixelCheck.Blue))
		{
			return Calculator.HdPixelToUnity(new Vector2(1000.0f, 125.0f));
		}
		
		return Calculator.HdPixelToUnity(new Vector2(1000.0f, 400.0f));
	}
	
	public override bool isSpawnPositionFixed(Color kSpawnColor)
	{
		return true;
	}
	
	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		return eWalkDirection;
	}
	
	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		return false;
	}
}
