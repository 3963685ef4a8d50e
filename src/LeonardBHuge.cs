/*
 * Drives a non-saving NPC who paces back and forth behind a window and, when asked, walks out of
 * the house to a spot near Jerrod and later back out of view. FixedUpdate waits a random 2 to 10
 * seconds on a Timer, then starts moveBehindWindow. That coroutine places him at one of four
 * window points, walks him to its pair and restarts the timer. goOutside clears m_bIsBehindWindow
 * so FixedUpdate stops scheduling pacing, and it sets parser conditions as he goes. goInside walks
 * him back and sets the flag again.
 */
using DigitalRuby.SoundManagerNamespace;
using UnityEngine;
using System.Collections;

public class LeonardBHuge : NPC {

	/// <summary>
	/// True while moveBehindWindow or goOutside is walking him. goOutside returns at once while it
	/// is set.
	/// </summary>
	private bool m_bIsGoing;

	private Timer m_kWaitingTimer;

	private float m_fWaitingTime;

	/// <summary>
	/// HD pixel points. Index 0 is the outdoor entry used by goOutside and goInside. Indices 1 to 4
	/// are pacing points, paired as 1 with 2 (y 670) and 3 with 4 (y 400).
	/// </summary>
	private Vector2[] m_akSpawningPoints = new Vector2[] {new Vector2(5, 490), new Vector2(100, 670), new Vector2(350, 670), new Vector2(200, 400), new Vector2(385, 400)};

	private Vector2 m_kTalkWithJerrodPosition = new Vector2(300, 410);

	private Vector2 m_kWindowPosition = new Vector2(260, 670);

	private bool m_bIsBehindWindow = true;


	protected override void Awake() {
		base.Awake();

		m_bCanSave = false;
		m_kWaitingTimer = new Timer();
		// Integer Random.Range excludes its maximum, so each wait is 2 to 10 whole seconds.
		m_fWaitingTime = Random.Range(2, 11);
		m_kDynamicObjects = (DynamicObjects)base.gameObject.GetComponent(typeof(DynamicObjects));
		m_kDynamicObjects.scaleWithOffset(true);
		m_bConversationFromDistance = true;
		Tools.addNpc((int)NPCSpawner.NPCTypes.LeonardBHuge, base.gameObject);
		m_kWaitingTimer.start();

		//Set Spawning Position
		m_kTransform.position = Calculator.HdPixelToUnity(m_akSpawningPoints[1]);

		m_kAnimation.MeshNode.animation.Play("BreathA");
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();

		if (m_bIsBehindWindow == false) {
			return;
		}

		//Start Waiting Time is over. Go behind window
		if (m_kWaitingTimer.timeElapsedInSeconds() >= m_fWaitingTime && m_kWaitingTimer.IsRunning) {
			m_kWaitingTimer.stop();
			StartCoroutine(moveBehindWindow());
		}
	}

	public override void spawn() {
		m_kTransform.position = Calculator.HdPixelToUnity(m_akSpawningPoints[1]);
	}

	private IEnumerator moveBehindWindow() {
		m_bIsGoing = true;
		// Picks 1 to 4, so index 0 is never used for pacing. An odd index maps to the next one and
		// an even index to the previous, e.g. 3 becomes 4 and 2 becomes 1, so he always crosses
		// between the two points of a pair.
		int nStartPoint = Random.Range(1, 5);
		Vector2 kStartPoint = m_akSpawningPoints[nStartPoint];
		Debug.Log("StartIndex: " + nStartPoint + " StartPosition: " + kStartPoint);
		nStartPoint = (nStartPoint % 2 == 0) ? nStartPoint - 1 : nStartPoint + 1;
		Vector2 kTargetPoint = m_akSpawningPoints[nStartPoint];

		// A target of 3 or 4 is the y 400 pair, which gets Z offset 4.25 and scale 0.3. The y 670
		// pair gets no offset and scale 0.4.
		if (nStartPoint > 2) {
			m_kDynamicObjects.offsetZ(4.25f);
			m_kDynamicObjects.addScale(0.3f);
		} else {
			m_kDynamicObjects.offsetZ(0f);
			m_kDynamicObjects.addScale(0.4f);
		}

		Debug.Log("TargetIndex: " + nStartPoint + " TargetPosition: " + kTargetPoint);

		Vector3 kStartPosition = Calculator.HdPixelToUnity(kStartPoint);
		// He is placed at the start point directly, with the Z offset added, instead of walking
		// there.
		m_kTransform.position = new Vector3(kStartPosition.x, kStartPosition.y, kStartPosition.z + m_kDynamicObjects.OffsetZ);
		Debug.Log("LeonardStartPos: " + m_kTransform.position);
		Vector3 kTargetPosition = Calculator.HdPixelToUnity(kTargetPoint);
		Debug.Log("LeonardSTargetPos: " + kTargetPosition);
		yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));

		//Start Waiting Timer
		m_fWaitingTime = Random.Range(2, 11);
		m_kWaitingTimer.start();
		m_bIsGoing = false;
	}

	public IEnumerator goOutside() {
		if (m_bIsGoing == true) {
			yield break;
		}

		

		m_kDynamicObjects.addScale(0f);
		//Needed for scene 2b1 (Train Station before Loot) to keep him outside until game is over
		ParserValues.addCondition("LeonardGoOutside", false);
		ParserValues.addCondition("LeonardGoingOutside", true);
		m_bIsGoing = true;
		m_bIsBehindWindow = false;
		m_kDynamicObjects.offsetZ(0f);
		m_kDynamicObjects.addScale(0.4f);
		//Set Spawning Position
		m_kTransform.position = Calculator.HdPixelToUnity(m_akSpawningPoints[1]);
		yield return StartCoroutine(m_kMovement.moveToHd(m_kWindowPosition));

		//Start Waving before Outside Movement
		StartCoroutine(m_kMovement.startLookAt(m_kGameManager.Jerrod.getPosition()));
		yield return StartCoroutine(StartWaving());

		yield return StartCoroutine(m_kMovement.moveToHd(m_akSpawningPoints[1]));
		yield return new WaitForSeconds(Defines.Leonard.LeaveHouseTime);
		m_kDynamicObjects.addScale(0f);
		Vector3 kOutSideSpawnPosition = Calculator.HdPixelToUnity(m_akSpawningPoints[0]);
		// Shifted one Unity unit along -X from the entry point. goInside walks back to the same
		// shifted spot.
		kOutSideSpawnPosition.x--;
		m_kTransform.position = kOutSideSpawnPosition;
		ParserValues.addCondition ("LeonardOutside", true);
		yield return StartCoroutine(m_kMovement.moveToHd(m_kTalkWithJerrodPosition));
		ParserValues.addCondition("LeonardReachedGate", true);
		ParserValues.addCondition("LeonardAtGate", true);
		ParserValues.addCondition("LeonardGoingOutside", false);
		ParserValues.addCondition("LeonardStartSpeaking", true);
		m_bIsGoing = false;
	}

	public IEnumerator goInside() {
		//prevent this npc from clicking away a message!
		if (m_kGameManager.MessageHandler.IsVisible) {
			yield break;
		}

		ParserValues.addCondition("LeonardAtGate", false);
		ParserValues.addCondition("LeonardGoingInside", true);
		ParserValues.addCondition("AnswerTicket", false);
		ParserValues.addCondition("AskRoute", false);
		ParserValues.addCondition("Panama", false);
		ParserValues.addCondition("CapeHorn", false);

		ParserValues.addCondition("LeonardStartSpeaking", false);
		ParserValues.addCondition("LeonardReachedGate", false);
		ParserValues.addCondition("LeonardGoingOutside", false);

		Vector3 kOutSideSpawnPosition = Calculator.HdPixelToUnity(m_akSpawningPoints[0]);
		kOutSideSpawnPosition.x--;
		// The timer is restarted and the window flag set only once he is outside the house again,
		// so pacing resumes with the wait drawn last.
		yield return StartCoroutine(m_kMovement.moveTo(kOutSideSpawnPosition));
		m_kWaitingTimer.stop();
		m_kWaitingTimer.start();
		m_bIsBehindWindow = true;

		ParserValues.addCondition("LeonardGoingInside", false);
		ParserValues.addCondition("LeonardOutside", false);
	}

	private IEnumerator StartWaving() {
		// Plays the wink animation and holds for a fixed three seconds, which goOutside waits on
		// before walking on.
		m_kAnimation.start("Wink", false);
		yield return new WaitForSeconds(3);
	}
}
