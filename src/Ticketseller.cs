/*
 * Ticket seller who walks a loop: from his spawn point down the stairs to the bar waypoints, along
 * the bar, back up to the spawn point and, after a 3-second pause, down again. Each stage is a
 * coroutine that starts the next one. goToJerrod sends him on an errand, which FixedUpdate
 * completes when he enters the meeting rect by pausing him and setting the parser conditions;
 * resumeWork releases him. While he is on the stairs, lookAtPosition ignores the requested target
 * so he keeps facing along the stairs.
 */
using UnityEngine;
using System.Collections;

public class Ticketseller : NPC
{
	/// <summary>
	/// Set by goToJerrod and cleared by resumeWork. FixedUpdate checks the meeting rect only while
	/// it is true.
	/// </summary>
	private bool m_bSpeakWithJerrod;
	private Vector2 m_kSpawnPoint = new Vector2(1175f, 760f);
	private Timer m_kMoveTimer = new Timer();
	/// <summary>
	/// Both stair flags are read by lookAtPosition to force a facing direction during the stair
	/// walks.
	/// </summary>
	private bool m_bMoveDownStairs;
	private bool m_bMoveUpStairs;

	protected override void Awake()
	{
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnPoint);
		m_bConversationFromDistance = true;
		m_bCanSave = false;
        StartCoroutine(moveDownStairs());

		NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>( "NPCSpawner");
		kSpawner.NPCs.Add(0, gameObject);
	}

	protected override void FixedUpdate()
	{
		DebugDraw.point(Calculator.UnityToPixel(m_kTransform.position), new Color(1f, 0.68f, 0f), 4);
		DebugDraw.blueHdRectangle(750, 400, 150, 50);

		Vector2 kHdPosition = Calculator.UnityToHd(m_kTransform.position);
		
		if (m_bSpeakWithJerrod)
		{
			// The TicketsellerAtBar test makes this fire once per errand, because the condition is
			// set here and only reset by resumeWork.
			if (Defines.Ticketseller.SpeakWithJerrodRect.Contains(kHdPosition) && ! ParserValues.getCondition("TicketsellerAtBar"))
			{
				m_kMovement.pause();
				m_bIsTalking = true;

				ParserValues.addCondition("TicketsellerReachedJerrod", true);
				ParserValues.removeCondition("TicketsellerGoToJerrod");
                ParserValues.addCondition("TicketsellerAtBar", true);
			}
		}
	}

    IEnumerator moveDownStairs()
    {
		// Uses the slower speed and the stair clip for the descent. After the first waypoint, the
		// walking clip and speed 5.8 take over.
		m_kMovement.Speed = 4f;
        Debug.Log("WalkStairsDown");
        m_kAnimation.start("WalkingStairsDown", true);

        int nBarWaypoint = 0;
        m_bMoveDownStairs = true;

        yield return StartCoroutine(m_kMovement.moveToHdAndLook(Defines.Ticketseller.BarWaypoints[nBarWaypoint], m_kTransform.position + Vector3.left));

        m_bMoveDownStairs = false;
        m_kAnimation.startWalkingAnimation();
        m_kMovement.Speed = 5.8f;

        nBarWaypoint++;
        yield return StartCoroutine(m_kMovement.moveToHd(Defines.Ticketseller.BarWaypoints[nBarWaypoint]));

        nBarWaypoint++;
        yield return StartCoroutine(m_kMovement.moveToHd(Defines.Ticketseller.BarWaypoints[nBarWaypoint]));

        // we're behind the bar, polish glasses a little. 
        StartCoroutine(moveBehindBar());
    }

	IEnumerator moveUpStairs()
	{
		// This first leg runs at the speed last set, which is 5.8 after moveDownStairs.
		yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(575f, 475f)));
				
		m_bMoveUpStairs = true;
		m_kMovement.Speed = 4f;
		// The ascent reuses the stair clip. The stair flag makes lookAtPosition face right.
		m_kAnimation.start("WalkingStairsDown", true);
		
		yield return StartCoroutine(m_kMovement.moveToHdAndLook(m_kSpawnPoint, m_kTransform.position + Vector3.right));

		m_bMoveUpStairs = false;

		yield return new WaitForSeconds(3.0f);

		StartCoroutine(moveDownStairs());
	}

	IEnumerator moveBehindBar()
	{
        int nBarWaypoint = 3;

		// Walks to waypoint 3, waits 2 seconds, then returns to waypoint 2.
		yield return StartCoroutine(m_kMovement.moveToHd(Defines.Ticketseller.BarWaypoints[nBarWaypoint]));
		nBarWaypoint--;

		yield return new WaitForSeconds(2.0f);

		yield return StartCoroutine(m_kMovement.moveToHd(Defines.Ticketseller.BarWaypoints[nBarWaypoint]));

        int nRandom = Random.Range(1, 101);

        if (nRandom <= 100)
        {
            StartCoroutine(moveUpStairs());
        }
        else
        {
            StartCoroutine(moveBehindBar());
        }
    }

	public override IEnumerator lookAtPosition(Vector3 kTargetPosition)
    {
		if (m_bMoveDownStairs)
		{
			// invert lookAtPosition
			Vector3 kLeftPosition = new Vector3(m_kTransform.position.x - 1.0f, m_kTransform.position.y, m_kTransform.position.z);
			// Each base turn runs as its own coroutine, and this method yields only one frame, so
			// a caller waiting on it does not wait for the turn to finish.
			StartCoroutine(base.lookAtPosition(kLeftPosition));
		}
		else if (m_bMoveUpStairs)
		{
			Vector3 kRightPosition = new Vector3( m_kTransform.position.x +1.0f, m_kTransform.position.y, m_kTransform.position.z);
			StartCoroutine(base.lookAtPosition(kRightPosition));
		}
		else
		{
			StartCoroutine(base.lookAtPosition(kTargetPosition));
		}

        yield return null;
    }

	public void goToJerrod()
	{
		m_bSpeakWithJerrod = true;
		ParserValues.addCondition("TicketsellerGoToJerrod", true);
	}

	public void resumeWork()
	{
        // Clearing TicketsellerAtBar and the errand flag ends the meeting, and the paused movement
        // resumes.
        ParserValues.addCondition("TicketsellerAtBar", false);
		m_bSpeakWithJerrod = false;
		m_bIsTalking = false;
		m_kMovement.resume();
	}
}
