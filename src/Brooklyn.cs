/*
 * Runs this city's timed story events with three shared timers in Timings. Start resumes the gold
 * rush, letter and ship timers unless a timer is already running or paused, or its event condition
 * is already set. Update checks the gold rush timer against 1080 s and the ship timer against 21
 * minutes. The letter timer is only checked in changeScene, against 840 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Brooklyn specific Code-Class
/// </summary>
public class Brooklyn : City 
{
	/// <summary>
	/// Created in Start and only used to check whether either ship ticket is held.
	/// </summary>
	private ItemHandler m_kItemHandler;

    public Brooklyn()
    {
	}
	
	protected override void Start()
    {
        base.Start();
		m_kItemHandler = new ItemHandler();		

		// A paused timer is left as it is, and once GoldRush is set the timer is never started
		// again.
		if(!Timings.GoldRushTimer.IsRunning && !Timings.GoldRushTimer.IsPaused 
			&& !ParserValues.getCondition("GoldRush"))
		{
			Debug.Log("START GR TIMER");
			Timings.GoldRushTimer.start();
		}

		if(!Timings.LetterTimer.IsRunning && !Timings.LetterTimer.IsPaused 
			&& !ParserValues.getCondition("LetterArrived"))
		{
			Debug.Log("START LETTER TIMER");
			Timings.LetterTimer.start();
		}

		// Continue the Ship_Timer
		if(!Timings.ShipTimer.IsRunning && !Timings.ShipTimer.IsPaused
		  && !ParserValues.getCondition("ShipLeft"))
		{
			Debug.Log("START SHIP TIMER");
			Timings.ShipTimer.start();
		}
	}

    private void Update()
    {
		updateGoldRushTiming();
		updateShipTiming();
	}

	private void updateGoldRushTiming()
	{
		// No use for the timer anymore
		if(ParserValues.getCondition("GoldRush"))
		{
			return;
		}
		
		// Spawn a special Message after the timing has been passed
		if(Timings.GoldRushTimer.timeElapsedInSeconds() >= 1080.0f && Timings.GoldRushTimer.IsRunning)
		{
			// Stopping first makes the IsRunning check fail on later frames, so only one message
			// coroutine is ever started.
			Timings.GoldRushTimer.stop();

			StartCoroutine(showGoldRushMessage());
		}
	}

	private void updateShipTiming()
	{
		// Adds ShipLeft once the timer passes 21 minutes while neither ticket is held and the
		// loaded level index is not 3.
		if(Timings.ShipTimer.IsRunning && 
		   Timings.ShipTimer.timeElapsedInMinutes() >= 21.0f && 
		   !m_kItemHandler.hasItem(Defines.Items.CapeHornTicketId) && 
		   !m_kItemHandler.hasItem(Defines.Items.PanamaTicketId) &&
		   Application.loadedLevel != 3)
		{
			ParserValues.addCityCondition("ShipLeft");								
		}
	}

	public override void change()
	{
		base.change();
	}

	private IEnumerator showGoldRushMessage()
	{
		// Polls at each frame end until no message, choice dialog, interaction block or cutscene
		// is active, so the story text never overlaps them.
		while(m_kGameManager.MessageHandler.IsVisible || 
		      m_kGameManager.ChoiceDialog.IsVisible || 
		      GameData.preventInteraction() ||
				GameData.cutScene())
		{
			yield return new WaitForEndOfFrame();
		}

		ParserValues.addCityCondition("GoldRush");

		MessageHandler kHandler = m_kGameManager.MessageHandler;
		
		// Each row holds an id, the text line, the speaker and three empty fields.
		kHandler.addText(new string[,] {
			{"100_28", Text.GoldRushStarted()[0], "Story-Teller", string.Empty, string.Empty, string.Empty},
			{"100_29", Text.GoldRushStarted()[1], "Story-Teller", string.Empty, string.Empty, string.Empty},
			{"100_30", Text.GoldRushStarted()[2], "Story-Teller", string.Empty, string.Empty, string.Empty}});

		yield return null;
	}

	public override void changeScene()
	{
		// Use the condition for losing the item
		if(Timings.LetterTimer.timeElapsedInSeconds() > 840.0f && 
		   Timings.LetterTimer.IsRunning)
		{
			// Set only when this is called after more than 840 s (14 min) of letter time.
			ParserValues.addCityCondition("LetterArrived");
			Timings.LetterTimer.stop();
		}
	}

	public override void stopTimings()
	{
		Timings.GoldRushTimer.stop();
		Timings.ShipTimer.stop();
		Timings.LetterTimer.stop();
	}

	public override void startEvent(string sEvent)
    {
        Debug.Log("City Event: " + sEvent);
        base.startEvent(sEvent);
        
		 if (sEvent == "StartVoyage")
        {                      
        }
		else if (sEvent == "PutHouseForSale")
		{
			ParserValues.addCityCondition("HouseForSale");
			// Forwarded to the current scene only when the loaded level index is 4.
			if (Application.loadedLevel == 4)
            {
                m_kGameManager.Scene.startEvent(sEvent);
            }   
		}
    }
	
	public override string debugState()
	{
		// Elapsed seconds of each timer, for debug output.
		return "Letter: " + Timings.LetterTimer.timeElapsedInSeconds() + 
			" GR: " + Timings.GoldRushTimer.timeElapsedInSeconds() +
			"Ship: " + Timings.ShipTimer.timeElapsedInSeconds();
	}
}
