/*
 * Places a character at its spawn point, facing right and looping a ship-control animation. It is
 * registered with the spawner, can be talked to from a distance and is not saved. Its foot rect is
 * a small area around its position and its collision rect is empty.
 */
using UnityEngine;

public class FirstMate : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

	
	protected override void Awake() 
	{
        base.Awake();
	    
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);        
        
        
        m_bConversationFromDistance = true;                
        m_bCanSave = false;
				
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add((int)GAMEDATACODES.NPC.FIRSTMATE, gameObject);
		
        Tools.lookRight(m_kTransform);
		m_kDynamicObjects.updateScale();		
		m_kAnimation.MeshNode.animation.Play("ControlShip2");
		m_kAnimation.start("ControlShip2", true);
		m_kAnimation.initialize("ControlShip2","","Talking","BreathA");

		m_kDynamicObjects.offsetZ(0.5f);
		
		// A target one unit to the right matches the lookRight facing set above.
		m_kMovement.TargetPosition = m_kTransform.position + Vector3.right;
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
