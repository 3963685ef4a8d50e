/*
 * Sets up a seated character that faces down, is scaled up and offset in depth, and plays a
 * turning work animation at a random speed. It registers with the spawner and can be talked to
 * from a distance. Its hover rect keeps its origin but shrinks to 60 percent of its height.
 */
using UnityEngine;

public class Expert : SittingNpc
{	
	protected override void Awake()
	{
		base.Awake();
		
        DynamicObjects kDynamicObjects = Tools.findGameObject<DynamicObjects>(m_sName);
        kDynamicObjects.addScale(0.3f);
        kDynamicObjects.offsetZ(-10.5f);
        
        Tools.lookDown(m_kTransform);
		
		// Each instance draws its own speed between 0.35 and 1, so several of them do not turn in
		// step.
		m_kAnimation.speedFor(Random.Range(0.35f,1f), "Sitting_Turning");
		
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add((int)GAMEDATACODES.NPC.EXPERT, gameObject);
		
		m_bConversationFromDistance = true;
		
		m_sSittingSpeakAnimation = "SittingSpeakingLeft";
		m_sSittingListenAnimation = "SittingListenLeft";
		m_sWorkAnimation = "Sitting_Turning";
		m_kAnimation.initialize(m_kMovement, m_bIsFemale);
		
		m_sIdleAnimation = "SittingIdle";
		m_kAnimation.initialize(m_sIdleAnimation,"","","");
	}

	protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override Rect hoverRect()
    {
        Rect rect = base.hoverRect();
        rect = new Rect(rect.x, rect.y, rect.width, rect.height * 0.6f);
        return rect;
    }
}
