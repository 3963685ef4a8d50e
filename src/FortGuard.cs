/*
 * Sets up a seated guard facing down, registered with the spawner and idling on a sitting
 * animation; its empty FixedUpdate skips the base update.
 */
using UnityEngine;

public class FortGuard : SittingNpc
{
    protected override void Awake()
    {
        base.Awake();
        Tools.lookDown(m_kTransform);
        
        Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add((int)GAMEDATACODES.NPC.FORT_STANDING_GUARD, gameObject);	
		
		m_sIdleAnimation = "SittingIdle";
		m_kAnimation.initialize(m_sIdleAnimation,"","","");	
    }

    protected override void FixedUpdate()
    {
    }
}
