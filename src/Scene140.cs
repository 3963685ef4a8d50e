/*
 * Runs a scene with two doors. Using either door sends the matching knock command. The "Knocking"
 * event turns Jerrod toward the point one unit along +z, plays the knock animation, plays the
 * knock sound after 0.8 s and clears messages 1 s later.
 */
using System.Collections;

public class Scene140 : Scene
{
    public Scene140()
    {  }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    { base.Update(); }

    public override void use(string sCommand)
    {
        if (sCommand == "door1")
        { m_kGameManager.ParserInput.parse("knock door1"); }
        else if (sCommand == "door2")
        { m_kGameManager.ParserInput.parse("knock door2"); }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "Knocking")
        { StartCoroutine(knocking()); }
    }

    IEnumerator knocking()
    {
        // The turn is started without waiting, so it runs alongside the knock animation.
        StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition() + UnityEngine.Vector3.forward));

        m_kGameManager.Jerrod.Animation.start("Knocking", false);
        yield return new UnityEngine.WaitForSeconds(.8f);

        m_kGameManager.Sound.playSfx("Knocking", false, .25f);
        yield return new UnityEngine.WaitForSeconds(1f);

        m_kGameManager.MessageHandler.clear();
    }
}
