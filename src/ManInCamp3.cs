/*
 * A non-saving NPC placed at its spawn point. It registers with the spawner, turns to look one
 * unit along -X, stores that point as its movement target, and locks its foot tiles in the A* grid
 * after scaling.
 */
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;

public class ManInCamp3 : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	protected override void Awake() {
		base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		Tools.addNpc((int)NPCSpawner.NPCTypes.ManInCamp3, base.gameObject);

		m_kDynamicObjects.updateScale();
		Vector3 kLookAt = m_kTransform.position + Vector3.left;
		Tools.lookAtPosition(m_kTransform, kLookAt);
		m_kMovement.TargetPosition = kLookAt;
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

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
