/*
 * Runs the harbor with the ship guard and the ferry departure. Awake starts the looping wind music
 * and picks the layout from "JerrodOnStage": if it is set, a cutscene starts, the carriage drives
 * in, gate3 is removed and the ferry is marked as docked; otherwise gate2 and the ferry layers are
 * removed. Speaking with the guard shows one of two choice lists, depending on whether a Panama or
 * Cape Horn ticket is carried. "StartTrip" shows a points message once and changes to scene 60.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene14 : Scene
{
	private bool m_bStartVoyage;

    public Scene14()
    {
    }

	protected override void Awake()
	{
		base.Awake();
        m_kGameManager.Sound.playMusic("Wind_Harbor", 0.15f, true);

		// determine status and then remove the wrong blocking object
		if (ParserValues.getCondition("JerrodOnStage"))
		{
            GameData.cutScene(true);
            StartCoroutine(moveCarriage());

			destroyLayer("gate3");
			ParserValues.addCondition("FerryIsInDock");
		}
		else
		{
			destroyLayer("gate2");
			destroyLayer("ferry");
		}
	}

	protected override void Update()
	{
		base.Update();
	}

	// Checks if all requirements are met to spawn all other npc's.
	protected override void spawnNpc()
	{
        base.spawnNpc();
	}

	// using this to activate a topic while speaking
	public override string speak(string sNpc)
	{
		// Outside the rectangle, moveToGuard walks to the guard point and calls speak again, so
		// the rectangle test repeats from the new position.
		if (Defines.Scene14.GuardSpeakRect.Contains(m_kGameManager.Jerrod.getHdPosition()))
		{
			if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.PanamaTicketId]) || ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.CapeHornTicketId]))
			{ m_kGameManager.ChoiceDialog.show(Text.Scene14.GuardWithTicketChoices()); }
			else
			{ m_kGameManager.ChoiceDialog.show(Text.Scene14.GuardWithoutTicketChoices()); }
		}
		else
		{ StartCoroutine(moveToGuard()); }

		return string.Empty;
	}

	IEnumerator moveToGuard()
	{
		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene14.GuardSpeakPoint));
		speak("ShipGuard");
	}

	public override void translateChoice(ref string sChoice)
	{
		// No base translation runs here. Only entry 1 of the ticket list and entries 1 and 2 of
		// the no-ticket list are mapped; any other text stays unchanged. The ticket list is tested
		// first, so if both lists shared the same text at index 1, "show ticket" would win.
		if (sChoice == Text.Scene14.GuardWithTicketChoices()[1])
		{ sChoice = "show ticket"; }
		else if (sChoice == Text.Scene14.GuardWithoutTicketChoices()[1])
		{ sChoice = "acquire ticket"; }
		else if (sChoice == Text.Scene14.GuardWithoutTicketChoices()[2])
		{ sChoice = "speak boy"; }
	}

	public override void startEvent(string sEvent)
	{
		// default
		if (sEvent == "ShowChoices")
		{
            // With keyboard movement active, "ShowChoices" opens no dialog.
            if (GameData.keyboardMovement())
            { return; }

			if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.PanamaTicketId]) || ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.CapeHornTicketId]))
			{ m_kGameManager.ChoiceDialog.show(Text.Scene14.GuardWithTicketChoices()); }
			else
			{ m_kGameManager.ChoiceDialog.show(Text.Scene14.GuardWithoutTicketChoices()); }
		}

		// other events
		else if (sEvent == "StartTrip")
		{
			// so stop double events
			if (m_bStartVoyage)
			{ return; }
			// The flag is set once and never cleared in this class, so every later "StartTrip" on
			// this scene instance returns early.
			m_bStartVoyage = true;

			ParserValues.removeCondition("ShowPoints");

			// The score message is skipped when "Points73" is set. Otherwise, with for example 40
			// points, the English row reads "You have 40 out of 73 points!" and is shown with id
			// "7_200" and the speaker "Story-Teller".
			if (!ParserValues.getCondition("Points73"))
			{
                //Fill message section
                string[,] textToShowInRows;
                
                if (GameData.English)
                { textToShowInRows = new string[,] { { "7_200", "You have " + GameData.points() + " out of 73 points!", "Story-Teller", string.Empty, string.Empty, string.Empty } }; }
                else
                { textToShowInRows = new string[,] { { "7_200", "Du hast " + GameData.points() + " von 73 Punkten!", "Story-Teller", string.Empty, string.Empty, string.Empty } }; }

                //Add message to the handler
                m_kGameManager.MessageHandler.addText(textToShowInRows);
			}

			// The scene change runs as a coroutine, so any message added above is queued before
			// it.
			StartCoroutine(changeScene(60));
		}
	}

    IEnumerator moveCarriage()
    {
        Carriage3 kCarriage = Tools.findGameObject<Carriage3>("Coachman3");

        // Without the carriage object the coroutine ends here, and "ShowPoints" is never added.
        if (kCarriage == null)
        { yield break; }

        kCarriage.setGameManager(m_kGameManager);
        // The carriage starts at HD (2120, 25) and drives to (575, 400) with the looping coach
        // sound playing. The sound is stopped once it arrives.
        kCarriage.Transform.position = Calculator.HdPixelToUnity(new Vector2(2120f, 25f));
        m_kGameManager.Sound.playSfx("Coach", true, 1f);
        yield return StartCoroutine(kCarriage.Movement.moveToHd(new Vector2(575f, 400f)));

        m_kGameManager.Sound.stop("Coach", 2f);

        // After the ride, Jerrod is detached from his parent, his dynamic component is
        // reactivated, his movement is stopped, and both figures switch to idle.
        m_kGameManager.Jerrod.Transform.parent = null;
        Tools.jerrodDynamic().IsActive = true;
        m_kGameManager.Jerrod.Movement.stop();
        m_kGameManager.Jerrod.Animation.startIdleAnimation();
        kCarriage.Animation.startIdleAnimation();

        GameObject kShadow = Tools.findGameObjectChild(m_kGameManager.Jerrod.Animation.MeshNode.gameObject, "Shadow");
        kShadow.renderer.enabled = true;

        // "ShowPoints" is only added once the carriage has arrived; "StartTrip" removes it again.
        ParserValues.addCondition("ShowPoints");
    }
}
