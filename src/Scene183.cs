/*
 * Runs a map tile at river coordinate east 18, south 0 with wind, a looping saw sound and random
 * bird song (2–7 seconds first, then 8–13). The inspector-assigned m_kSaw's "Sawing" animation is
 * stopped on pause and restarted on resume, together with the sound.
 */
using UnityEngine;
using System;

public class Scene183 : Scene
{
    private int m_nBirdSingingTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();
	
	public GameObject m_kSaw;
    public Scene183()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_bDrawMap = true;
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		GameData.AmericanRiverEastCoordinate = 18;
		GameData.AmericanRiverSouthCoordinate = 0;
		
		ParserValues.addCityCondition("MineOutOfRange");
		ParserValues.removeCityCondition("SuttersFort");
		
		m_kGameManager.Sound.playSfx("Hand-Saw2", true, 0.15f);
		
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

    public override void startEvent(string sEvent)
    {
    }
	
	public override void pause()
	{	
		base.pause();
		
		// A pause for a message leaves the saw moving and the sound playing.
		if (m_kGameManager.PauseState != PauseState.Message)
		{	
			m_kSaw.animation["Sawing"].speed = 0;
			
			m_kGameManager.Sound.pause();
		}
	}	
	
	public override void resume()
	{
	    base.resume();
	    // Speed is set back to 1 even after a message pause that never stopped it. This line runs
	    // before the null check on the manager.
	    m_kSaw.animation["Sawing"].speed = 1;
	    
	    if (m_kGameManager == null)
	        return;
	    
	    m_kGameManager.Sound.resume();
	}
}
