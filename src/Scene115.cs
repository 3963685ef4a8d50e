/*
 * Runs a camp scene where the bible man hands Jerrod a bible in a timed sequence started by the
 * TakeBible event. The sequence waits for open text to close, blocks interaction, adds the item,
 * and plays the give and take animations. It then re-enables interaction and sets ReceivedBible,
 * which the ReceivedBible event clears again.
 */
using UnityEngine;
using System.Collections;

public class Scene115 : Scene
{
	public CampBibleMan m_kBibleMan;

	private Jerrod m_kJerrod;

	#region MonoBehaviour

	protected override void Awake()
	{
		base.Awake();

		m_kJerrod = m_kGameManager.Jerrod;
		m_kGameManager.Sound.playMusic("Camp Ambience", 0.45f, true);
		m_kGameManager.Sound.playSfx("CampFire", true, 0.2f);
	}

    protected override void Update()
    {
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "TakeBible") {
			StartCoroutine(takeBible());
        }
		else if (sEvent == "ReceivedBible") {
			ParserValues.removeCondition("ReceivedBible");
		}
    }

	private IEnumerator takeBible()
	{
		while (m_kGameManager.MessageHandler.IsVisible) {
			yield return new WaitForEndOfFrame();
		}

		GameData.preventInteraction(true);
		ItemHandler kItemHandler = new ItemHandler();
		// The bible is added before any animation, so it is added even when the bible man is
		// absent.
		kItemHandler.addItem(Defines.Items.BibleId);

		// Without the bible man, his animation and the first 0.15 seconds are skipped, so the
		// sequence lasts 3.5 seconds instead of 3.65.
		if (m_kBibleMan != null) {
			StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kBibleMan.getPosition()));
			StartCoroutine(m_kBibleMan.Animation.startOnceAndResume("BibleMan_GiveBook"));
			yield return new WaitForSeconds(0.15f);
			m_kBibleMan.giveBible();
		}
		yield return new WaitForSeconds(1.75f);
		StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
		yield return new WaitForSeconds(1.75f);
		GameData.preventInteraction(false);
		ParserValues.addCondition("ReceivedBible");
	}

    public override void useItemWith(string sItem, string sObject)
    {

    }

    public override void use(string sCommand)
    {

    }

	public override string speak(string sNpc)
	{
		return base.speak (sNpc);
	}

	public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		return eWalkDirection;
	}

	public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
	{
		// Orange or LightBlue sets only x to 1740; y keeps the caller's value.
		if (PixelCheck.compare(kColor, PixelCheck.Orange) || 
			PixelCheck.compare(kColor, PixelCheck.LightBlue)) {
			kTargetPosition.x = 1740;
			return true;
		}
		return false;
	}
	#endregion
}
