/*
 * Places a clerk at his spawn point facing left, who can be talked to from a distance, registers
 * him under key 0 and plays a breathing idle.
 */
using UnityEngine;

public class TheClerk : NPC 
{
    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

    protected override void Awake()
    {
        base.Awake();
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_bConversationFromDistance = true;
		Tools.lookLeft(m_kTransform);
        Tools.addNpc(0, gameObject);
        m_kAnimation.MeshNode.animation.Play("BreathA");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
