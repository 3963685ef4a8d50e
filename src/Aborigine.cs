/*
 * Registers this NPC with the scene's NPCSpawner under its ID, with saving and talking turned off.
 * It then switches its looping animation between the ship-control loop it starts with and a
 * breathing idle.
 */
using UnityEngine;

public class Aborigine : NPC
{
    public Vector2 m_kSpawnpoint = new Vector2(0f,0f);

    protected override void Awake()
    {
        base.Awake();
        m_bCanSave = false;
        
        m_bCanTalk = false;
        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
        kSpawner.NPCs.Add((int)NPCID.ABORIGINE, gameObject);
        m_kAnimation.start("ControlShip", true);
    }

    protected override void FixedUpdate() {
        base.FixedUpdate();
    }

    public void idle()
    {
        m_kAnimation.start("BreathA", true);
    }

    public void work()
    {
        m_kAnimation.start("ControlShip", true);
    }
}
