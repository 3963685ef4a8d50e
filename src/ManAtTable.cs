/*
 * A seated NPC at a table that cannot walk and does not save. It is placed at its spawn point,
 * given sitting idle and speaking animations, registered with the spawner, turned left and given a
 * Z offset of 0.5.
 */
using UnityEngine;

public class ManAtTable : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	protected override void Awake() {
		base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		
		m_bConversationFromDistance = true;
		
		m_bCanSave = false;

		m_bCanWalk = false;
		m_bIsSitting = true;
		m_sTalkAnimation = "SittingSpeakingFront";
		m_sSittingListenAnimation = "SittingIdle";
		m_kAnimation.initialize("SittingIdle", string.Empty, "SittingSpeakingFront", "SittingIdle");
		
		NPCSpawner kNPCSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
		kNPCSpawner.NPCs.Add((int)NPCSpawner.NPCTypes.ManAtTable, base.gameObject);
		// Setting the SitDown clip's time to its length starts it at its last frame, so he appears
		// already seated without playing the sit-down motion.
		m_kAnimation.MeshNode.animation["SitDown"].time = m_kAnimation.MeshNode.animation["SitDown"].length;
		m_kAnimation.start("SitDown", true);
		Tools.lookLeft(m_kTransform);
		m_kDynamicObjects.offsetZ(0.5f);
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
	}

	public override Rect footRect() {
		// Uses a fixed scale of 0.2 for the foot rect instead of the transform's scale.
		return Calculator.CharacterFootRect(getPosition(), 0.2f);
	}
	
	public override Rect collisionRect() {
		return new Rect();
	}
}
