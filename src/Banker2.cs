/*
 * A second seated teller that cannot talk. It spawns at a fixed HD-pixel point, is shifted along z
 * through DynamicObjects, turns to look down and registers with the NPCSpawner. Its animation ends
 * up with a sitting-turn work clip and a sitting idle as its idle clip.
 */
using UnityEngine;

public class Banker2 : SittingNpc {

    private Vector2 m_kSpawnPosition = new Vector2(310f, 270f);
    
    protected override void Awake()
    {
        base.Awake();
        m_bCanTalk = false;
        spawn();
        DynamicObjects kDynamicObject = (DynamicObjects)gameObject.GetComponent(typeof(DynamicObjects));
        kDynamicObject.addPositionZ(4.5f, true);
        Tools.lookDown(m_kTransform);
        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
        kSpawner.NPCs.Add((int)NPCID.BANKER_TWO, gameObject);
        m_sWorkAnimation = "Sitting_Turning";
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
