/*
 * Scripts an NPC in room 11 who walks to a door, back to his spot, or out through the door, where
 * he is removed. The walks follow m_akDoorWaypoints in HD pixels and report progress through
 * ParserValues conditions. moveToDoor and moveOutOfRoom first wait until any visible message
 * closes. FixedUpdate copies the movement's collision flag into the JerrodCollision condition on
 * every physics step.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.SoundManagerNamespace;

public class ManIn11 : NPC {

	private Vector2[] m_akDoorWaypoints = new Vector2[] {new Vector2(1460,680), new Vector2(1460,600), new Vector2(2100,600)};

	private int m_nWaypoint = 0;
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	protected override void Awake() {
		base.Awake();
		
		m_bCanSave = false;
		
		m_bConversationFromDistance = true;

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		// Clears the condition named after this NPC. moveToDoor sets it again once he reaches the
		// door.
		ParserValues.removeCondition(m_sName);
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();

		if (m_kMovement.IsCollision) {
			ParserValues.addCondition("JerrodCollision");
		} else {
			ParserValues.removeCondition("JerrodCollision");
		}
	}

	public void moveIntoRoom() {
		Debug.Log("ManIn11 EnterRoom");
		ParserValues.removeCondition("ManAtDoor");
		m_nWaypoint = 0;
        StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));

		// The walk back is started but not awaited. The NPC is taken off the spawner list at once.
		Tools.removeNpc((int)NPCSpawner.NPCTypes.Man11, gameObject);
	}

	public IEnumerator moveOutOfRoom() {
		Debug.Log("ManIn11 Leave Scene");
		while (m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}

		m_bCanTalk = false;
		ParserValues.removeCondition("ManAtDoor");
		ParserValues.addCondition("ManLeaving");
		ParserValues.removeCityCondition("ManIn11");
		// Starts at index 1, past the door point, then goes on to index 2.
		m_nWaypoint = 1;
		yield return StartCoroutine(m_kMovement.moveToHd(m_akDoorWaypoints[m_nWaypoint]));
		m_nWaypoint++;
		yield return StartCoroutine(m_kMovement.moveToHd(m_akDoorWaypoints[m_nWaypoint]));
        m_kGameManager.City.startEvent("StartManGoBackTimer");
		ParserValues.removeCondition("ManLeaving");
		m_kGameManager.Scene.startEvent("UnlockRoom");
        // Removal comes last, after the timer event, the condition update and the room unlock
        // event have been sent.
        die();
	}

	public IEnumerator moveToDoor() {
		while (m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}

		Debug.Log("Start Move To Door");
		m_nWaypoint = 0;
		Tools.addNpc((int)NPCSpawner.NPCTypes.Man11, gameObject);
		yield return StartCoroutine(m_kMovement.moveToHd(m_akDoorWaypoints[m_nWaypoint]));
		ParserValues.addCondition("ManReachedDoor");
		ParserValues.addCondition("ManAtDoor");
		ParserValues.addCondition(m_sName);
	}
}
