/*
 * Runs a map tile at river coordinate east 19, south 2 with wind and random bird song (2–7 seconds
 * first, then 8–13). Saved NPCs respawn at stored target positions, and no spawn index is passed.
 */
using UnityEngine;
using System;

public class Scene189 : Scene
{
    private int m_nBirdSingingTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();

    public Scene189()
    {
    }
	
    protected override void Awake()
    {
        base.Awake();
		
		
		m_bDrawMap = true;
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		GameData.AmericanRiverEastCoordinate = 19;
		GameData.AmericanRiverSouthCoordinate = 2;
		
		ParserValues.addCityCondition("MineOutOfRange");
		ParserValues.removeCityCondition("SuttersFort");
		
		m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
    	m_kBirdSingingTimer.start();
    }

    protected override void Update()
    {
        base.Update();
		
		if(m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime)
        {
            float fVolume = UnityEngine.Random.Range(0.3f, 0.55f);
            m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);

            m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();
        }
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }
	
	/// <summary>
	/// Each queued key spawns at m_afQueueTargetPositions[nIndex], so the array order must match
	/// key enumeration. The NPC timer is stopped after each spawn.
	/// </summary>
	protected override void spawnSavedNpcs()
	{
		if (!m_bSpawnNpcs)
			return;
		
		int nIndex = 0;
		
        foreach (int nIndie in m_akQueueNpcs.Keys)
        {
			m_kNPCSpawner.spawnWithPosition<NPC>(nIndie, m_akQueueNpcs[nIndie],m_afQueueTargetPositions[nIndex]);
			m_kNpcTimer.stop();
			nIndex++;
		}
	}

    public override void startEvent(string sEvent)
    {
    }
}
