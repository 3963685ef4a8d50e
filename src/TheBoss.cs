/*
 * Builds on the sitting NPC. After the base setup he faces down, registers under key 2 in the NPC
 * spawner, varies his turning speed and switches to left-facing speak and listen clips. lookDown
 * waits while a message is on screen, and FixedUpdate retries it every step until the message
 * closes.
 */
using UnityEngine;

/// <summary>
/// Determines behaviour of the boss sitting at his desk. 
/// </summary>
public class TheBoss : SittingNpc 
{
	private bool m_bLookDown = false;

	protected override void Awake()
	{
		base.Awake();

		Tools.lookDown(m_kTransform);

		NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
		kSpawner.NPCs.Add(2, gameObject);

		// Gives the turning clip a random playback speed between 0.5 and 1.
		m_kAnimation.speedFor(Random.Range(.5f, 1f), "Sitting_Turning");

		m_bConversationFromDistance = true;
		m_sSittingSpeakAnimation = "SittingSpeakingLeft";
		m_sSittingListenAnimation = "SittingListenLeft";
		m_sWorkAnimation = "Sitting_Turning";

        m_kAnimation.initialize( m_kMovement, m_bIsFemale );

		m_sIdleAnimation = "SittingIdle";
		m_kAnimation.initialize(m_sIdleAnimation, "", "", "" );
	}

	public void lookDown()
	{
		// While a message is visible, the turn is postponed by setting the flag. FixedUpdate calls
		// back here until IsVisible becomes false.
		if (m_kGameManager.MessageHandler.IsVisible)
		{
			m_bLookDown = true;
		}
		else
		{
			Tools.lookDown(m_kTransform);
			m_bLookDown = false;
		}
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (m_bLookDown)
        {
            lookDown();
        }
    }
}
