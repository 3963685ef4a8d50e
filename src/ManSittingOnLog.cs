/*
 * A seated NPC placed at its spawn point, turned toward forward-right, given sitting idle and
 * speaking animations and registered with the spawner. Its FixedUpdate is empty, so the base
 * per-step update does not run.
 */
using UnityEngine;

public class ManSittingOnLog : SittingNpc {

	
	protected override void Awake() {
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		Tools.lookAtPosition(m_kTransform, m_kTransform.position + Vector3.forward + Vector3.right);

		m_kAnimation.initialize("SittingIdle", string.Empty, "SittingSpeakingFront", "SittingIdle");

		Tools.addNpc((int)NPCSpawner.NPCTypes.ManSittingOnLog, base.gameObject);
	}

	protected override void FixedUpdate() {
	}
	
	public override Rect collisionRect() {
		return new Rect();
	}
}
