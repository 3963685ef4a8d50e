/*
 * Runs a camp scene where a blockade bars the way until money is given to the captain, while three
 * NPCs take random turns playing talk animations. Awake restores state after a return from scene
 * 60, registers the blockade and locks its tiles unless GaveMoney is set. The GiveMoney event
 * later empties the purse and unlocks those tiles. Talking to or paying the captain from outside
 * the hand-over rectangle first walks Jerrod to a fixed point, then repeats the action. The GoWest
 * event stops the city timings and moves to scene 60.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene114 : Scene
{
    public Blockade m_kSceneBlockade;
    public CaptainBuddy m_kCaptainBuddy;
	public ManInCamp2 m_kManInCamp2;
	public ManInCamp3 m_kManInCamp3;

	private Jerrod m_kJerrod;

	#region MonoBehaviour

	protected override void Awake()
	{
		base.Awake();

		m_kJerrod = m_kGameManager.Jerrod;
		m_kGameManager.Sound.playMusic("Camp Ambience", 0.45f, true);

		// Returning from scene 60 consumes AfterScene60, ends the cutscene, places Jerrod at the
		// spawn point facing right, and autosaves.
		if (ParserValues.getCondition("AfterScene60")) {
			ParserValues.removeCityCondition("AfterScene60");
			GameData.cutScene(false);
			GameData.preventInteraction(false);
			m_kJerrod.setPosition(Calculator.HdPixelToUnity(Defines.Scene114.JerrodSpawnPoint));
			Tools.lookRight(m_kJerrod.Transform);
			m_kGameManager.autosave();
		}

		m_akBlockingObjects.Add(m_kSceneBlockade);
		// Without GaveMoney, the blockade's tiles stay locked for mouse pathfinding. Otherwise the
		// blockade is switched off.
		if (!ParserValues.getCondition("GaveMoney")) {
			m_kGameManager.AStarMouseMovement.lockTilesFor(m_kSceneBlockade, true);
		}
		else {
			m_kSceneBlockade.IsActive = false;
		}

		StartCoroutine(npcSpeakWithCaptainAnimations());
	}

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Loops while the component runs. Each pass picks speaker 1 to 3 (the int Range excludes 4),
	/// talks for 3 to 8 seconds, returns that speaker to BreathA, and starts the next pass.
	/// </summary>
	private IEnumerator npcSpeakWithCaptainAnimations()
	{
		int nSpeaker = Random.Range(1, 4);
		float fSpeakTime = Random.Range(3.0f, 8.0f);
		startTalking(ref nSpeaker);
		yield return new WaitForSeconds(fSpeakTime);
		idleTalker(nSpeaker);
		StartCoroutine(npcSpeakWithCaptainAnimations());
	}

	private void idleTalker(int nSpeaker)
	{
		if (nSpeaker == 1 && !m_kCaptainBuddy.IsTalking) {
			m_kCaptainBuddy.Animation.start("BreathA", true);
		}
		else if (nSpeaker == 2) {
			m_kManInCamp2.Animation.start("BreathA", true);
		}
		else if (nSpeaker == 3) {
			m_kManInCamp3.Animation.start("BreathA", true);
		}
	}

	/// <summary>
	/// nSpeaker is passed by ref so the fallback is reported back: if 1 is picked while the captain
	/// is already talking, the third man talks and nSpeaker becomes 3, so idleTalker resets him.
	/// </summary>
	private void startTalking(ref int nSpeaker)
	{
		if (nSpeaker == 1 && !m_kCaptainBuddy.IsTalking) {
			m_kCaptainBuddy.Animation.start("Talking", true);
		}
		else if (nSpeaker == 2) {
			m_kManInCamp2.Animation.start("Talking", true);
		}
		else {
			m_kManInCamp3.Animation.start("Talking", true);
			nSpeaker = 3;
		}
	}

	public override string speak(string sNpc)
	{
		if (sNpc == "CaptainBuddy") {
			// Inside the hand-over rectangle, the grass choices are shown when GrassTask is set,
			// and otherwise a conversation starts. Outside it, walkToCaptain moves Jerrod and
			// calls speak again.
			if (Defines.CaptainBuddy.GiveMoneyRect.Contains(m_kJerrod.getHdPosition())) {
				if (ParserValues.getCondition("GrassTask")) {
					m_kGameManager.ChoiceDialog.show(Text.Scene114.CaptainGrassChoices());
					return string.Empty;
				}
				Conversation.startWith(new string[] { sNpc });

				return string.Empty;
			}

			StartCoroutine(walkToCaptain());
			return string.Empty;
		}

		// Any NPC other than the captain returns this string instead of an empty one.
		return "speak boy";
	}

	public override void translateChoice(ref string sChoice)
	{
		// Choices are matched by their text at indices 1 and 2. sChoice is emptied before
		// returning, whether or not it matched.
		if (sChoice == Text.Scene114.CaptainGrassChoices()[1])
		{
			Conversation.startWith(new string[] { "CaptainBuddy" });
			GameData.preventInteraction(false);
		}
		else if (sChoice == Text.Scene114.CaptainGrassChoices()[2])
		{
			m_kGameManager.ParserInput.parse("head west");
			GameData.preventInteraction(false);
		}

		sChoice = string.Empty;
	}

	private IEnumerator walkToCaptain()
	{
		yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.CaptainBuddy.GiveMoneyPoint));
		speak("CaptainBuddy");
	}

    public override void startEvent(string sEvent)
    {
		if (sEvent == "GiveMoney") {
			ParserValues.addCityCondition("GaveMoney");
			ParserValues.removeCityCondition("BuddyAskedForMoney");
			// Adding the negative of the current balance sets the money to zero; for example, 35
			// becomes 0.
			GameData.addMoney(-GameData.money());
			m_kGameManager.AStarMouseMovement.lockTilesFor(m_kSceneBlockade, false);
			m_kSceneBlockade.IsActive = false;
		}
		else if (sEvent == "GoWest") {
			ParserValues.removeCityCondition("GaveMoney");
			ParserValues.addCityCondition("AfterScene114");
			m_kGameManager.City.stopTimings();
			StartCoroutine(changeScene(60));
		}
		else if (sEvent == "AskForMoney") {
			ParserValues.addCityCondition("BuddyAskedForMoney");
		}
		else if (sEvent == "WaitToStart") {
			ParserValues.addCityCondition("WaitToStart");
		}
		else if (sEvent == "StartGrassTask") {
			ParserValues.addCityCondition("GrassTask");
		}
		else if (sEvent == "ShowGrassChoices") {
			if (GameData.keyboardMovement()) {
				m_kGameManager.ChoiceDialog.show(Text.Scene114.CaptainGrassChoices());
			}
		}
    }

    public override void useItemWith(string sItem, string sObject)
    {
		// The money item's name is compared in lower case, so sItem must arrive in lower case to
		// match.
		if (sItem == Defines.Items.Names[Defines.Items.MoneyID].ToLower() && sObject == "CaptainBuddy") {
			if (Defines.CaptainBuddy.GiveMoneyRect.Contains(m_kJerrod.getHdPosition())) {
				m_kGameManager.ParserInput.parse("contribute money");
			}
			else {
				StartCoroutine(goToBuddy());
			}
		}
	}

    private IEnumerator goToBuddy()
    {
		yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.CaptainBuddy.GiveMoneyPoint));
		m_kGameManager.ParserInput.parse("contribute money");
    }

    public override void use(string sCommand)
    {

    }

	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		if (PixelCheck.compare(kColor, PixelCheck.Pink)) {
			return WalkDirection.Up;
		}
		if (PixelCheck.compare(kColor, PixelCheck.Blue)) {
			return WalkDirection.Up;
		}
		return eWalkDirection;
	}

	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		// LightGreen sends Jerrod to (1600, 310) and returns true. Other colours return false and
		// leave the target unchanged.
		if (PixelCheck.compare(kColor, PixelCheck.LightGreen)) {
			kTargetPosition.x = 1600;
			kTargetPosition.y = 310;
			return true;
		}
		return false;
	}

	public override void change()
	{
		base.change();
	}

	#endregion //MonoBehaviour
}
