/*
 * Places an exhausted traveler at his spawn point facing back and left, with a looping
 * out-of-breath clip. He cannot be talked to or saved, is registered under key 0 and has no
 * collision rect.
 */
using UnityEngine;

public class Traveler : NPC 
{
	public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

	protected override void Awake()
	{
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		Tools.lookAtPosition(m_kTransform, m_kTransform.position + Vector3.back + Vector3.left);
		m_bCanSave = false;
        m_bCanTalk = false;
        m_kAnimation.MeshNode.animation.Play("OutOfBreath");
		m_kAnimation.start("OutOfBreath", true);

        Tools.addNpc(0, gameObject);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override Rect collisionRect() { return new Rect(); }
}
