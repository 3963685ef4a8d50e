/*
 * An NPC that only forwards Awake and FixedUpdate to its base.
 */
using UnityEngine;

public class AnimalMoving : NPC {

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
