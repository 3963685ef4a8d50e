/*
 * Runs a map tile at river coordinate east 20, south 0 with wind and bird song, and a crewman who
 * can be spoken to. If the player stands inside CrewmanSpeakRect, the conversation starts at once.
 * Otherwise the player first walks to CrewmanSpeakPoint. startEvent also pauses and resumes
 * whichever mule is active.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Scene185 : Scene
{
	public ColomaCrewman m_kCrewman = null;
	
    private int m_nBirdSingingTime = 0;
	
	private Jerrod m_kJerrod = null;

    private Timer m_kBirdSingingTimer = new Timer();
	
    public Scene185()
    {
    }

    protected override void Awake()
    {
        base.Awake();
		
		m_bDrawMap = true;
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		m_kJerrod = m_kGameManager.Jerrod;
		
		GameData.AmericanRiverEastCoordinate = 20;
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
	
    public override string speak(string sNpc)
    {
        if (sNpc == "Crewman")
        {
			// The rect is tested against the HD position, so no walk is needed when the player is
			// already close.
			if (Defines.Scene185.CrewmanSpeakRect.Contains(m_kJerrod.getHdPosition()))
				Conversation.startWith("Crewman");
			else
				StartCoroutine( speakWithCrewman() );
			
            // For the crewman, the conversation is started here and an empty string is returned.
            return string.Empty;
        }
        return base.speak(sNpc);
    }
	
	private IEnumerator speakWithCrewman()
	{
		yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene185.CrewmanSpeakPoint));
		Conversation.startWith("Crewman");
	}

    public override void startEvent(string sEvent)
    {		
		if (sEvent == "SpeakWithJerrod")
			StartCoroutine(m_kCrewman.speakWithJerrod());
		
		// Runs for every event, "SpeakWithJerrod" included. "Mule" is used unless it is missing or
		// tied in the barn, in which case "MuleJames" is used. If both are missing, nothing
		// happens.
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if (kMule==null || kMule.status() == Mule.Status.TiedInBarn)
			kMule = Tools.findGameObject<Mule>("MuleJames");
		
		if (kMule!=null)
		{
			if (sEvent == "PauseMule")
				kMule.pause();
			else if (sEvent == "ResumeMule")
				kMule.resume();
		}
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
	    // Light green sets both coordinates to (600,350). Purple below only moves x to 600 and
	    // keeps y.
	    if (PixelCheck.compare(kColor, PixelCheck.LightGreen))
		{
			kTargetPosition.x = 600;
			kTargetPosition.y = 350;
			return true;
		}
		else if (PixelCheck.compare(kColor, PixelCheck.Purple))
		{
			kTargetPosition.x = 600;
			return true;
		}
			
		return false;
	}
}
