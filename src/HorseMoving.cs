/*
 * A horse variant that adds nothing to the base Horse behaviour.
 */
using UnityEngine;

public class HorseMoving : Horse
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
