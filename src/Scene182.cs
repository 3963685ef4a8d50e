/*
 * Runs a map tile at river coordinate east 17, south 0. It turns on the map, plays wind, updates
 * the mine and fort conditions, and plays bird song at random gaps: 2–7 seconds for the first,
 * then 8–13. Saved NPCs respawn at stored positions with their spawn indexes. Every entry is
 * fixed: orange enters left, blue at the top, and any other color at the right edge.
 */
using UnityEngine;
using System;

public class Scene182 : Scene
{
    private int m_nBirdSingingTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();

    public Scene182()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_bDrawMap = true;
		
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		GameData.AmericanRiverEastCoordinate = 17;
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
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();
        }
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }
	
	protected override void spawnSavedNpcs()
	{
		// With NPC spawning off, nothing in the queue is spawned.
		if (!m_bSpawnNpcs)
			return;
		
		int nIndex = 0;
		
        // nIndex keeps the arrays in step with the key order. One spawn index is passed per NPC.
        foreach (int nIndie in m_akQueueNpcs.Keys)
        {
			m_kNPCSpawner.spawnWithPosition<NPC>(nIndie, m_akQueueNpcs[nIndie],m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
			m_kNpcTimer.stop();
			nIndex++;
		}
	}
	
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Fixed for every color, so getSpawnPosition below always decides the point.
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        if (PixelCheck.Orange == kColor)
            return Calculator.HdPixelToUnity(new Vector2(-100, 100));
        else if (PixelCheck.Blue == kColor)
            return Calculator.HdPixelToUnity(new Vector2(550, -100));
        else
            return Calculator.HdPixelToUnity(new Vector2(2020, 250));
    }

    public override void startEvent(string sEvent)
    {
    }
}
