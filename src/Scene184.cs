/*
 * Runs a map tile at river coordinate east 19, south 0 with wind and random bird song (2–7 seconds
 * first, then 8–13). Saved NPCs respawn at stored positions with spawn indexes. A light-green or
 * purple entry walks to x 1320.
 */
using UnityEngine;
using System;

public class Scene184 : Scene
{
    private int m_nBirdSingingTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();

    public Scene184()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_bDrawMap = true;
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		GameData.AmericanRiverEastCoordinate = 19;
		GameData.AmericanRiverSouthCoordinate = 0;
		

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
            // Adding 7 to a roll of 1–6 gives a gap of 8–13 seconds between songs.
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();
        }
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }
	
	/// <summary>
	/// Parallel arrays are read by nIndex in key order, so each must hold an entry for every queued
	/// key.
	/// </summary>
	protected override void spawnSavedNpcs()
	{
		if (!m_bSpawnNpcs)
			return;
		
		int nIndex = 0;
		
        foreach (int nIndie in m_akQueueNpcs.Keys)
        {
			m_kNPCSpawner.spawnWithPosition<NPC>(nIndie, m_akQueueNpcs[nIndie],m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
			m_kNpcTimer.stop();
			nIndex++;
		}
	}

    public override void startEvent(string sEvent)
    {
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		if (PixelCheck.compare(kColor, PixelCheck.LightGreen) || PixelCheck.compare(kColor, PixelCheck.Purple))
		{
			// Only x is overwritten. The y the caller passed is kept.
			kTargetPosition.x = 1320;
			return true;
		}
			
		return false;
	}
}
