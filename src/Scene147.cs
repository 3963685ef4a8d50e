/*
 * Runs a mine cave scene on top of MineScene. Awake starts the looping cave sound, switches Jerrod
 * to idle, stops his movement on a yellow spawn and raises the "Scene147" condition. Events, item
 * use and commands are ignored here.
 */
using UnityEngine;

public class Scene147 : MineScene
{
    public Scene147()
    {}

    protected override void Awake()
    {
        base.Awake();

        m_kGameManager.Sound.playSfx("Cave", true, 0.15f);
        m_kGameManager.Jerrod.Animation.startIdleAnimation();

        if(GameData.spawnColor() == PixelCheck.Yellow)
        {
            m_kGameManager.Jerrod.stopMovement();
        }

        ParserValues.addCondition("Scene147");
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void startEvent(string sEvent)
    {
    }

    public override void useItemWith(string sItem, string sObject)
    {
    }

    public override void use(string sCommand)
    {
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    { return false; }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // getSpawnPosition returns (1263, 390) for every color, but only a yellow spawn counts as
        // fixed.
        if (kSpawnColor == PixelCheck.Yellow)
        { return true; }

        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(new Vector2(1263f, 390f));
    }
}
