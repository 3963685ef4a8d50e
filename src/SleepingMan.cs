/*
 * Places an NPC lying asleep at his spawn point who cannot be talked to, plays a looping sleep
 * clip and blocks the path tiles under him. He collides with nothing, and his hover area is a
 * flattened rect shifted to the left.
 */
using UnityEngine;

public class SleepingMan : NPC 
{
    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

    protected override void Awake()
    {
        base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_bCanTalk = false;
        Tools.addNpc(0, gameObject);

        // A target and a look point one unit back and to the right set the direction the body lies
        // in.
        Vector3 kBackPosition = m_kTransform.position + Vector3.back + Vector3.right;
        m_kMovement.TargetPosition = kBackPosition;
        Tools.lookAtPosition(m_kTransform, kBackPosition);

		m_kDynamicObjects.updateScale();
        m_bCanSave = false;

        m_kAnimation.initialize("LyingSleeping", "LyingSleeping", "LyingSleeping", "LyingSleeping" );
        m_kAnimation.MeshNode.animation.Play("LyingSleeping");

        m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override Rect collisionRect() { return new Rect(); }

    public override Rect hoverRect() 
    {
        // Example: a base rect 200 tall becomes 40 tall, and x moves left by 50 scaled by the
        // aspect factor.
        Rect kRect = base.hoverRect();
        kRect.height *= 0.2f;
        kRect.x -= 50f * Defines.AspectFactor.x;
        return kRect; 
    }
}
