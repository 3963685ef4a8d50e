/*
 * Runs the animal seller's scene: dialogue events offer animals, show a choice list, and record
 * which animals Jerrod takes as city conditions. translateChoice turns the picked choice text into
 * a parser command. A coroutine plays a mule sound at random intervals while the scene runs, and
 * saved NPCs respawn from queued ids and matching positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene116 : Scene
{
	#region MonoBehaviour

	protected override void Awake()
	{
		base.Awake();

		m_kGameManager.Sound.playMusic("Wind", 0.1f, true);
		m_kGameManager.Sound.playMusic("Camp Ambience", 0.45f, true);

		StartCoroutine(muleSnuffle());
	}

	private IEnumerator muleSnuffle()
	{
		// Restarts itself after each sound, so a snuffle plays every 3.5 to 7 seconds for as long
		// as the component runs.
		yield return new WaitForSeconds(Random.Range(3.5f, 7f));
		m_kGameManager.Sound.playSfx("MuleSnuffle", false, 0.1f);
		StartCoroutine(muleSnuffle());
	}

    protected override void Update()
    {
		base.Update();
    }

	protected override void spawnNpc()
	{
		base.spawnNpc();
	}

	protected override void spawnSavedNpcs()
	{
		if (!m_bSpawnNpcs) {
			return;
		}

		int nIndex = 0;
		// The n-th key of m_akQueueNpcs is paired with the n-th target position and spawn index,
		// so all three collections must follow the same order. The NPC timer is stopped once per
		// spawned NPC and left alone when the queue is empty.
		foreach (int nId in m_akQueueNpcs.Keys) {
			m_kNPCSpawner.spawnWithPosition<NPC>(nId, m_akQueueNpcs[nId], m_afQueueTargetPositions[nIndex], m_anQueueSpawnIndexes[nIndex]);
			m_kNpcTimer.stop();
			++nIndex;
		}
	}

    public override void startEvent(string sEvent)
    {
        if (sEvent == "OfferAnimals") {
			ParserValues.addCondition("OfferAnimals", true);
			// The choice dialog opens only when keyboard movement is off.
			if (!GameData.keyboardMovement()) {
				m_kGameManager.ChoiceDialog.show(Text.Scene116.OxSellerChoices());
			}
        }
		else if (sEvent == "ShowChoices") {
			if (!GameData.keyboardMovement()) {
				m_kGameManager.ChoiceDialog.show(Text.Scene116.OxSellerChoices());
			}
		}
        else if (sEvent == "TakeMules") {
            // Each purchase sets the shared HasAnimals condition plus one condition for the
            // specific animal, and lets the player interact again.
            ParserValues.addCityCondition("HasAnimals");
			ParserValues.addCityCondition("HasMules");
			GameData.preventInteraction(false);
		}
		else if(sEvent == "TakeYoungOxen") {
            ParserValues.addCityCondition("HasAnimals");
			ParserValues.addCityCondition("HasYoungOxen");
			GameData.preventInteraction(false);
        }
		else if (sEvent == "TakeMatureOxen") {
			ParserValues.addCityCondition("HasAnimals");
			ParserValues.addCityCondition("HasMatureOxen");
			GameData.preventInteraction(false);
		}
    }

	public override string speak (string sNpc)
	{
		return base.speak (sNpc);
	}

	public override void look(string sObject)
	{
		if (sObject.Contains("Mule")) {
			m_kGameManager.ParserInput.parse("examine mule");
		}
		else {
			base.look(sObject);
		}
	}

	public override void translateChoice(ref string sChoice)
	{
		// Choices at indices 1 to 4 become parser commands. Any other text, index 0 included,
		// passes through unchanged.
		if (sChoice == Text.Scene116.OxSellerChoices()[1]) {
			sChoice = "acquire young ox";
		}
		else if (sChoice == Text.Scene116.OxSellerChoices()[2]) {
			sChoice = "acquire mule";
		}
		else if (sChoice == Text.Scene116.OxSellerChoices()[3]) {
			sChoice = "acquire mature ox";
		}
		else if (sChoice == Text.Scene116.OxSellerChoices()[4]) {
			sChoice = "ask animals";
		}
	}

    public override void useItemWith(string sItem, string sObject)
    {

    }

    public override void use(string sCommand)
    {

    }

	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		// Every colour walks up.
		return WalkDirection.Up;
	}

	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		return false;
	}
	#endregion
}
