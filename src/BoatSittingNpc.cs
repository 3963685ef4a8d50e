/*
 * Places a seated NPC that cannot talk or be saved, registers it with NPCSpawner under index 4,
 * and loops SittingIdle.
 */
using UnityEngine;

public class BoatSittingNpc : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);

    protected override void Awake()
    {
		base.Awake();

		m_bCanSave = false;
		m_bCanTalk = false;

		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(4, this.gameObject);

		m_kAnimation.start("SittingIdle", true);
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}
}
