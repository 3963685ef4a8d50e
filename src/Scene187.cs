/*
 * Runs a map tile at river coordinate east 19, south 1. It turns on the map, plays wind, sets
 * "MineOutOfRange" and clears "SuttersFort". Bird song plays first after 2–7 seconds, then every
 * 8–13.
 */
using UnityEngine;
using System;

public class Scene187 : Scene
{
    private int m_nBirdSingingTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();

    public Scene187()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_bDrawMap = true;
		
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		GameData.AmericanRiverEastCoordinate = 19;
		GameData.AmericanRiverSouthCoordinate = 1;
		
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

            // Adding 7 to the 1–6 roll keeps repeat songs at least 8 seconds apart.
            m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();
        }
    }

    public override void startEvent(string sEvent)
    {
    }
}
