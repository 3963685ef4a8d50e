/*
 * A plain scene that adds nothing to the base behavior and ignores every event.
 */
using UnityEngine;

public class Scene21 : Scene
{
    public Scene21()
    {

    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    public override void startEvent(string sEvent)
    {
      
    }
}
