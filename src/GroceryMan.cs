/*
 * Spawns a shopkeeper on the left and walks him through three waypoints to the bar. There he sets
 * GroceryManBehindDesk and turns toward Jerrod. He is registered with the spawner, can be talked
 * to from a distance and is not saved. FixedUpdate replaces the base update with a call to
 * drawPosition.
 */
using UnityEngine;
using System.Collections;

public class GroceryMan : NPC
{	
	/// spawn position (HD Pixel)
	private Vector2 m_kSpawnpoint = new Vector2(55, 410);	
	/// Waypoints
    private Vector2[] m_akBarWaypoints = new Vector2[3]
    {
        new Vector2(480, 410),
		new Vector2(625, 600),
		new Vector2(950, 510)		
    };

    private Vector2 m_kBehindBarPoint = new Vector2(1450, 310);	

    protected override void Awake() 
	{
        base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        
        m_bConversationFromDistance = true;                
        m_bCanSave = false;
		
		NPCSpawner kNPCSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
		kNPCSpawner.NPCs.Add((int)GAMEDATACODES.NPC.GUY_STANDING_BEHIND_BAR, gameObject);
		m_kAnimation.MeshNode.animation.Play("BreathA");
		
		// Starting the walk here sends him to the bar as soon as the object is created.
		StartCoroutine(moveToBar());
    }

	protected override void FixedUpdate()
    {
		drawPosition();		
		Vector2 kCheckPos = Calculator.UnityToHd(m_kTransform.position);		
    }
	
    private IEnumerator moveToBar()
    {	
        // Indexes 0 to 2 match the three entries of m_akBarWaypoints.
        int nWaypointIndex = 0;        
        yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nWaypointIndex]));
                        
        nWaypointIndex++;
        yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nWaypointIndex]));
                        
        nWaypointIndex++;
        yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nWaypointIndex]));
        
        // I m at the bar now!
        ParserValues.addCondition("GroceryManBehindDesk", true);
		
		// turn back
		Tools.lookAtTarget(m_kTransform, m_kGameManager.Jerrod.Transform);
    }
}
