/*
 * Sets up a seated NPC named ManFloor1 who faces up, registers with the NPCSpawner and uses
 * left-facing speaking and listening animations.
 */
using UnityEngine;

public class ManFloor : SittingNpc {

	protected override void Awake() {
		base.Awake();

		m_sName = "ManFloor1";

		NPCSpawner kNPCSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
		kNPCSpawner.NPCs.Add((int)NPCSpawner.NPCTypes.ManFloor, base.gameObject);
		m_bConversationFromDistance = true;

		// The turning clip's speed is drawn per instance between 0.25 and 1.
		m_kAnimation.speedFor(Random.Range(0.25f, 1f), "Sitting_Turning");

		Tools.lookUp(m_kTransform);

		m_sSittingSpeakAnimation = "SittingSpeakingLeft";
		m_sSittingListenAnimation = "SittingListenLeft";
		m_sWorkAnimation = "Sitting_Turning";
		m_kAnimation.initialize(m_kMovement, m_bIsFemale);

		m_sIdleAnimation = "SittingIdle";
		m_kAnimation.initialize (m_sIdleAnimation, string.Empty, string.Empty, string.Empty);
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
	}
}
