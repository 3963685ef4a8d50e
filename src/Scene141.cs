/*
 * Runs a scene with one door that can be knocked on. A blue spawn turns Jerrod to face down. The
 * "Knocking" event plays the same timed animation, sound and message clearing as the other door
 * scenes.
 */
using System.Collections;
using UnityEngine;

public class Scene141 : Scene
{
    public Scene141()
    { }

    protected override void Awake()
    {
        base.Awake();

        if (GameData.spawnColor() == PixelCheck.Blue)
        { Tools.lookDown(m_kGameManager.Jerrod.Transform); }
    }

    protected override void Update()
    { base.Update(); }

    public override void use(string sCommand)
    {
        if (sCommand == "door1")
        {
            // The command is "knock door", not "knock door1".
            m_kGameManager.ParserInput.parse("knock door");
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "Knocking")
        { StartCoroutine(knocking()); }
    }

    IEnumerator knocking()
    {
        StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition() + Vector3.forward));

        m_kGameManager.Jerrod.Animation.start("Knocking", false);
        yield return new WaitForSeconds(.8f);

        m_kGameManager.Sound.playSfx("Knocking", false, .25f);
        yield return new WaitForSeconds(1f);

        m_kGameManager.MessageHandler.clear();
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        // Blue walk-mask pixels stop walking; every other color keeps the requested direction.
        if (kColor == PixelCheck.Blue)
        { return WalkDirection.None; }
        
        return eWalkDirection;
    }
}
