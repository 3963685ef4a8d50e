/*
 * Places a standing NPC at an inspector-set pixel spawn point facing right, registers it with the
 * NPCSpawner and loops its breathing animation.
 */
using UnityEngine;

public class MuleMan : NPC
{
    /// <summary>
    /// Given in HD pixels; Awake converts it to Unity units.
    /// </summary>
    public Vector2 m_kSpawnpoint = new Vector2(0,0);

    protected override void Awake()
    {
        base.Awake();
        m_bCanSave = false;
        Tools.lookRight(m_kTransform);
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0,gameObject);
        m_kMovement.TargetPosition = m_kTransform.position + Vector3.right;
        m_kAnimation.MeshNode.animation.Play("BreathA");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
