/*
 * A non-saving NPC whose idle animation is shoveling, with talking and breathing clips. The pan is
 * hidden and the child object named "CUBE CUTTER" is destroyed. Its movement target is one unit
 * along +Z. It registers with the spawner, and hoverRect returns the base result.
 */
using UnityEngine;

public class Miner : NPC {

	public GameObject m_kShovel;
	public GameObject m_kPan;

	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	
	protected override void Awake() {
		base.Awake();

		m_bCanSave = false;

		SouthCoordinates kSouthCoords = GameData.AmericanRiverSouthCoordinate;
		m_kPan.renderer.enabled = false;
		m_kAnimation.initialize("Shoveling", string.Empty, "Talking", "BreathA");

		GameObject kCube = Tools.findGameObjectChild(gameObject, "CUBE CUTTER");
		Destroy(kCube);

		m_kMovement.TargetPosition = m_kTransform.position + Vector3.forward;

		Tools.addNpc((int)NPCSpawner.NPCTypes.Miner, base.gameObject);
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
	}

	public override Rect hoverRect() {
		SouthCoordinates kSouthCoords = GameData.AmericanRiverSouthCoordinate;
		return base.hoverRect();
	}
}
