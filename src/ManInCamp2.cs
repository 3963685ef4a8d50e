/*
 * A non-saving NPC placed at its spawn point facing down. It registers with the spawner and locks
 * its foot tiles in the A* grid after scaling. Its movement target is set one unit along -Z, so
 * the stored target differs from where it stands.
 */
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;

public class ManInCamp2 : NPC {

	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	protected override void Awake() {
		base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		Tools.lookDown(m_kTransform);
		Tools.addNpc((int)NPCSpawner.NPCTypes.ManInCamp2, base.gameObject);

		m_kDynamicObjects.updateScale();
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);
		Vector3 kForward = m_kTransform.position + Vector3.back;
		m_kMovement.TargetPosition = kForward;

		m_bCanSave = false;
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
	}

	public override Rect collisionRect() {
		return new Rect();
	}
}
