/*
 * Defines a scene whose overrides do nothing or just defer to the base class. Update, use, item
 * use and events are empty. The walk direction is passed through unchanged, and every spawn is
 * fixed at Vector3.zero.
 */
using UnityEngine;

public class Scene144 : Scene
{
    public Scene144()
    {
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
    }

    public override void use(string sCommand)
    {
    }

    public override void useItemWith(string sItem, string sObject)
    {
    }

    /// <summary>
    /// using this to activate a topic while speaking
    /// </summary>
    /// <param name="sNpc"></param>
    /// <returns></returns>
    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }

    public override void startEvent(string sEvent)
    {
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    { return eWalkDirection; }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    { return false; }

    /// <summary>
    /// Every spawn color counts as fixed, and getSpawnPosition returns the Unity origin directly
    /// instead of a converted HD pixel point.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    { return true; }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    { return Vector3.zero; }
}
