/*
 * Sets up a seated, non-saving NPC facing down, names its sitting work, speaking and listening
 * animations, registers it with the NPCSpawner under its type and starts the seated idle clip.
 */
using UnityEngine;

public class Louise : SittingNpc {

	protected override void Awake() {
		base.Awake();
		
		Tools.lookDown(m_kTransform);

		m_sWorkAnimation = "Sitting_Turning";
		m_sSittingSpeakAnimation = "SittingSpeakingFront";
		m_sSittingListenAnimation = "SittingIdle";
		m_kAnimation.initialize(m_kMovement, m_bIsFemale);

		NPCSpawner kNPCSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
		kNPCSpawner.NPCs.Add((int)NPCSpawner.NPCTypes.Louise, base.gameObject);

		m_bConversationFromDistance = true;

		m_bCanSave = false;

		m_sIdleAnimation = "SittingIdle";
		m_kAnimation.initialize(m_sIdleAnimation, string.Empty, string.Empty, string.Empty);
		m_kAnimation.MeshNode.animation.Play(m_sIdleAnimation);
	}

	protected override void FixedUpdate () {
		base.FixedUpdate ();
	}
}
