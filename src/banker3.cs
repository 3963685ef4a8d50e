/*
 * An NPC that cannot talk or save, placed at a fixed HD-pixel point; its FixedUpdate is empty, so
 * the base per-tick update never runs.
 */
using UnityEngine;

public class Banker3 : NPC
{
    private Vector2 m_kSpawnPosition = new Vector2(371f, 191f);

    protected override void Awake()
    {
        base.Awake();
        m_bCanTalk = false;
        m_bCanSave = false;
        spawn();
    }

    protected override void FixedUpdate()
    {
    }

    public override void spawn()
    {
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnPosition);
    }
}
