/*
 * A seated teller that cannot talk, placed at a fixed HD-pixel position and registered with the
 * NPCSpawner as the head teller. Awake sets the sitting-turn work animation and initializes the
 * animation twice, ending with the sitting idle as its idle animation.
 */
using UnityEngine;

public class Banker1 : SittingNpc
{
    private Vector2 m_kSpawnPosition = new Vector2(1470f, 495f);
    
    protected override void Awake()
    {
        base.Awake();
        m_bCanTalk = false;
        m_sWorkAnimation = "Sitting_Turning";
        m_kAnimation.initialize(m_kMovement, m_bIsFemale);
        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
        kSpawner.NPCs.Add((int)NPCID.HEAD_TELLER, gameObject);
        spawn();
        m_sWorkAnimation = "Sitting_Turning";
        m_kAnimation.initialize(m_kMovement, m_bIsFemale);
        m_sIdleAnimation = "SittingIdle";
        m_kAnimation.initialize(m_sIdleAnimation, string.Empty, string.Empty, string.Empty);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override void spawn()
    {
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnPosition);
    }
}
