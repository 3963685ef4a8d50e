/*
 * A stationary, non-saving NPC placed at an HD-pixel spawn point. It locks the A* tiles under its
 * feet and registers with the NPCSpawner.
 */
using UnityEngine;

public class MachineMan : NPC {

	public Vector2 m_kSpawnpoint = new Vector2(0, 0);

	
	
	protected override void Awake() {
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		m_bConversationFromDistance = true;

		m_bCanSave = false;

		m_kDynamicObjects.updateScale();
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

		NPCSpawner kNPCSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
		kNPCSpawner.NPCs.Add((int)NPCSpawner.NPCTypes.MachineMan, base.gameObject);
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
	}

	public override Rect footRect() {
		Rect kRect = Calculator.CharacterFootRect(getPosition(), m_kTransform.localScale.x);
		// The foot rect is cut to 30% of its height and its y is moved relative to the character's
		// pixel position. For example, a rect 100 pixels tall becomes 30 tall, with y equal to the
		// pixel y minus 15.
		kRect.height *= 0.3f;
		kRect.y = Calculator.UnityToPixel(getPosition()).y - (kRect.height * 0.5f);
		return kRect;
	}

	public override Rect collisionRect() {
		return new Rect();
	}
}
