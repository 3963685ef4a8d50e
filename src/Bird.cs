/*
 * An NPC that only moves itself to its HD-pixel spawn point after the base Awake.
 */
using UnityEngine;

public class Bird : NPC {

    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);

    protected override void Awake()
    {
        base.Awake();
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
