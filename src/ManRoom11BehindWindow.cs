/*
 * An NPC who paces behind the room 11 window and can throw Jerrod down. Unless ManOutOfRoom is
 * set, he loops between his spawn point and (550, 450). While Window11Open is set, FixedUpdate
 * raises ManAtWindow when he stands in the push rect within 25 HD pixels of Jerrod. pushJerrod
 * stops the pacing, plays the pull animation, blocks interaction and runs jerrodFlyDown, which
 * moves Jerrod along -Z with growing speed and starts the death sequence.
 */
using UnityEngine;
using System.Collections;
using DigitalRuby.SoundManagerNamespace;

public class ManRoom11BehindWindow : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);

	/// <summary>
	/// HD pixels covering x 350 to 485 and y 410 to 480.
	/// </summary>
	private Rect m_kPushJerrodRect = new Rect(350, 410, 135, 70);

	private float m_fJerrodFallDownSpeed = 7;
	
	protected override void Awake() {
		base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_kDynamicObjects.offsetZ(2.5f);
		m_akWaypoints = new Vector2[] {m_kSpawnpoint, new Vector2(550, 450)};

		// If the man has already left, the object is destroyed at once instead of starting to
		// pace.
		if (ParserValues.getCondition("ManOutOfRoom")) {
			DestroyImmediate(gameObject);
		} else {
			StartCoroutine(moveAlongsideWindow());
		}
	}
	
	protected override void FixedUpdate () {
		if (ParserValues.getCondition("Window11Open") == false) {
			return;
		}

		//Handle Motion
		if (m_kPushJerrodRect.Contains(getHdPosition()) && Vector2.Distance(getHdPosition(), m_kGameManager.Jerrod.getHdPosition()) < 25) {
			if (ParserValues.getCondition("JerrodDied") == false) {
				// The message and the ManAtWindow condition are only set while Jerrod is alive.
				// Leaving the zone removes the condition either way.
				m_kGameManager.MessageHandler.clear();
				ParserValues.addCondition("ManAtWindow", true);
			}
		} else {
			ParserValues.removeCondition("ManAtWindow");
		}
	}

	private IEnumerator jerrodFlyDown() {
		Jerrod kJerrod = m_kGameManager.Jerrod;
		yield return new WaitForSeconds(0.22f);
		kJerrod.Animation.start("FallFromLedge", true);
		yield return new WaitForSeconds(1.1f);

		//Move Jerrod forward
		float fGravity = 0;
		while (true) {
			float fSpeed = (m_fJerrodFallDownSpeed + fGravity) * Time.smoothDeltaTime * -1;
			kJerrod.setPosition(kJerrod.getPosition() + new Vector3(0, 0, fSpeed));
			if (m_kGameManager.Jerrod.getHdPosition().y < 0) {
				break;
			}
			fGravity += 0.04f;
			yield return null;
		}

		// The death sequence starts once. The fall then continues at the base speed until HD y is
		// below -400.
		StartCoroutine(m_kGameManager.jerrodDies());

		//Move Jerrod forward
		while (true) {
			float fSpeed = (m_fJerrodFallDownSpeed) * Time.smoothDeltaTime * -1;
			m_kGameManager.Jerrod.setPosition(m_kGameManager.Jerrod.getPosition() + new Vector3(0, 0, fSpeed));
			if (m_kGameManager.Jerrod.getHdPosition().y < -400) {
				break;
			}
			yield return null;
		}

		yield return null;
	}

	public void pushJerrod() {
		// Stopping all coroutines also ends moveAlongsideWindow, so he stays where he stands.
		this.StopAllCoroutines();
		m_kMovement.StopAllCoroutines();
		StartCoroutine(m_kMovement.lookAtPosition(m_kTransform.position + Vector3.back));
		m_kAnimation.start("PullFromLedge", true);
		GameData.preventInteraction(true);
		m_kGameManager.Jerrod.stopMovement();
		StartCoroutine(jerrodFlyDown());
	}

	public override Rect footRect() {
		return new Rect();
	}

	public override Rect collisionRect() {
		return new Rect();
	}

	private IEnumerator moveAlongsideWindow() {
		uint unWaypoint = 0;
		yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[unWaypoint]));
		yield return new WaitForSeconds((float)Random.Range(2, 5));
		unWaypoint++;
		yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[unWaypoint]));
		yield return new WaitForSeconds((float)Random.Range(2, 5));

		// Restarts itself as a new coroutine, so the pacing runs until pushJerrod stops it. Each
		// pause is 2 to 4 whole seconds, since the integer Range excludes 5.
		StartCoroutine(moveAlongsideWindow());
	}
}
