/*
 * Places a standing, non-walking NPC at its spawn point facing right and registers it via
 * Tools.addNpc under index 3. It then blocks the pathfinding tiles under its feet and loops
 * BreathA.
 */
using UnityEngine;

public class CaptainBuddy : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);

    protected override void Awake()
    {
        base.Awake();
        
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		Tools.lookRight(m_kTransform);
		Tools.addNpc(3, this.gameObject);
		
		m_kDynamicObjects.updateScale();
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

        Vector3 kTargetPoint = m_kTransform.position + Vector3.right;
		m_kMovement.TargetPosition = kTargetPoint;
		m_bCanWalk = false;
		m_bConversationFromDistance = true;
		m_bCanSave = false;
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}
	
	protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}

    public override Rect collisionRect()
    {
        return new Rect();
    }
}
