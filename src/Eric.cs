/*
 * Sets up a character that is removed at once when LowOnFood holds. Otherwise it stands at its
 * spawn point, registered with the spawner, and locks the pathfinding tiles under its feet.
 * Without Storm it leans over a railing facing left; with Storm it sits writing, faces right and
 * is offset in depth. Its foot rect is a small area around its position and its collision rect is
 * empty.
 */
using UnityEngine;

public class Eric : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

	
	protected override void Awake() 
	{
        // The check comes before base.Awake, so in this case none of the base setup runs.
        if(ParserValues.getCondition("LowOnFood"))
        {
            die();
            return;
        }
        base.Awake();
                
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        
        m_bConversationFromDistance = true;
        m_bCanSave = false;

	    Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add((int)GAMEDATACODES.NPC.ERIC, gameObject);

		m_kDynamicObjects.updateScale();		
		m_kGameManager.AStarMouseMovement.lockTiles(
			footRect(),
			true);
       
        Tools.lookLeft(m_kTransform);
		if(!ParserValues.getCondition("Storm"))
		{
			m_kAnimation.MeshNode.animation.Play("LeanOverRailing");
			m_kAnimation.start("LeanOverRailing", true);
			m_kAnimation.initialize("LeanOverRailing","","Talking","BreathA");
	    }
		else
		{
			m_kAnimation.MeshNode.animation.Play("eric_writing");
			m_bIsSitting = true;
			m_sSittingSpeakAnimation = "SittingSpeakingFront";
			m_sSittingListenAnimation = "SittingIdle";
			m_kAnimation.initialize("eric_writing","","SittingSpeakingFront","SittingIdle");
			Tools.lookRight(m_kTransform);
			m_kMovement.TargetPosition = m_kTransform.position + Vector3.right;

			m_kDynamicObjects.offsetZ(9);
		}
 
		m_kMovement.TargetPosition = m_kTransform.position + Vector3.left;

	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override Rect footRect()
    {
        return(Calculator.CharacterFootRect(m_kTransform.position, 0.1f));
    }

    public override Rect collisionRect()
    {
        return new Rect();
    }
}
