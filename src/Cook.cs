/*
 * Places a standing cook at his spawn point facing right, with his depth offset by 0.3. He blocks
 * the pathfinding tiles under his feet, loops BreathA and has no collision rect.
 */
using UnityEngine;

public class Cook : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);

    protected override void Awake()
    {
        base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		m_bConversationFromDistance = true;
		m_bCanSave = false;
		
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(3, this.gameObject);

        m_kDynamicObjects.updateScale();
        m_kDynamicObjects.offsetZ(0.3f);

		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);

		Tools.lookRight(m_kTransform);
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}

	protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}
	
    public override Rect footRect()
    {
        // A fixed scale of 0.2 keeps the blocked foot area independent of the transform's scale.
        return Calculator.CharacterFootRect(getPosition(), 0.2f);
    }

    public override Rect collisionRect()
    {
        return new Rect();
    }
}
