/*
 * Seats an NPC at its spawn point, already in the sitting pose, and plays a turning animation at
 * random intervals. Awake sets up the sitting state, locks the path tiles under its feet and
 * starts a timer. FixedUpdate watches that timer and, once it passes a random threshold, launches
 * startWorking. startWorking plays one turn, sets a new threshold and starts the timer again. If
 * m_sWorkAnimation is empty, the cycle ends.
 */
using UnityEngine;
using System.Collections;

public class SittingNpc : NPC 
{
	/// <summary>
	/// Checked for emptiness before each turn. Otherwise startWorking replaces it with one of two
	/// turning clips.
	/// </summary>
	protected string m_sWorkAnimation = string.Empty;
    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

	private Timer m_kWorkingTimer = new Timer();
	private float m_fStartWorkingTime;

	protected override void Awake()
	{
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_bCanSave = false;
		m_bIsSitting = true;
		m_bCanWalk = false;
		m_sSittingSpeakAnimation = "SittingSpeakingFront";
		m_sSittingListenAnimation = "SittingIdle";
		if (m_kAnimation.MeshNode != null)
        {
			// Setting SitDown's time to its full length shows the end pose, so the NPC appears
			// seated without playing the sit-down motion.
			m_kAnimation.MeshNode.animation["SitDown"].time = m_kAnimation.MeshNode.animation["SitDown"].length;
        }
        m_kAnimation.start("SitDown", true);

		m_kDynamicObjects.updateScale();

		// Seconds of idling before the first turn, between 1 and 3.
		m_fStartWorkingTime = Random.Range(1f, 3f);

        m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);
        m_sWorkAnimation = "Sitting_Turning";

        m_kAnimation.initialize(m_kMovement, m_bIsFemale);
        m_kWorkingTimer.start();

        m_kAnimation.MeshNode.animation.Play("SittingIdle");
        m_kAnimation.start("SittingIdle", true);
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();

		if (m_kWorkingTimer.IsRunning)
		{
			if (m_kWorkingTimer.timeElapsedInSeconds() > m_fStartWorkingTime)
			{
				StartCoroutine(startWorking());
			}
		}
	}

    IEnumerator startWorking()
    {
		// Stopping the timer first keeps FixedUpdate from launching another copy of this coroutine
		// on every step while this one runs.
		m_kWorkingTimer.stop();

		if (m_sWorkAnimation == string.Empty)
        {
            yield break;
        }

        // During a conversation the turn is skipped, and the timer starts again with the same
        // threshold, so the check comes back later.
        if (m_bIsTalking)
        {
            m_kWorkingTimer.start();
            yield break;
        }

        // The integer Range excludes its upper bound, so 1 to 10 gives each clip an even chance.
        if (Random.Range(1, 11) <= 5)
        {
            m_sWorkAnimation = "Sitting_Turning";
        }
        else
        {
            m_sWorkAnimation = "sitting_turning2";
        }

        yield return StartCoroutine(m_kAnimation.startOnce(m_sWorkAnimation));
		m_kAnimation.start("SittingIdle", true);
		// Later pauses range from 1 to 4.5 seconds.
		m_fStartWorkingTime = Random.Range(1f, 4.5f);
		m_kWorkingTimer.start();
    }
}
