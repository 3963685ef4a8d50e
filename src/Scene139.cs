/*
 * Runs a corridor with door 3. Awake places Jerrod at a fixed point facing left for a red spawn,
 * or just turns him down for a yellow one. Using door3 sends a knock command, and the "Knocking"
 * event plays the knock animation and sound. "ChangeScene" stores red as the spawn color before
 * changing scenes.
 */
using System.Collections;
using UnityEngine;

public class Scene139 : Scene
{
    public Scene139()
    {
    }

    protected override void Awake()
    {
        base.Awake();

        if (PixelCheck.compare(GameData.spawnColor(), PixelCheck.Red))
        {
            // A red spawn is moved to HD (1680, 580) here, which is a different point from the
            // (1600, 600) that getSpawnPosition returns for colors other than yellow.
            m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1680f, 580f)));
            Tools.lookLeft(m_kGameManager.Jerrod.Transform);
        }
        else if (GameData.spawnColor() == PixelCheck.Yellow)
        { Tools.lookDown(m_kGameManager.Jerrod.Transform); }
    }

    protected override void Update()
    {  }

    public override void use(string sCommand)
    {
        if (sCommand == "door3")
        {
            m_kGameManager.ParserInput.parse("knock door3");
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "ChangeScene")
        {
            // The spawn color is stored first so the next scene sees red as the entry color.
            GameData.spawnColor(PixelCheck.Red);
            m_kGameManager.changeScene(PixelCheck.Red);
        }

        else if (sEvent == "Knocking")
        { StartCoroutine(knocking()); }
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // A yellow spawn maps to (820, 600) and every other color to (1600, 600).
        // isSpawnPositionFixed only treats yellow and red as fixed.
        if (kColor == PixelCheck.Yellow)
        { return Calculator.HdPixelToUnity(new Vector2(820f, 600f)); }
        
        return Calculator.HdPixelToUnity(new Vector2(1600f, 600f));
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

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (kSpawnColor == PixelCheck.Yellow
        || kSpawnColor == PixelCheck.Red)
        { return true; }

        return false;
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        // Only orange pixels walk right. Every other color stops walking, and the requested
        // direction is never passed through.
        if (kColor == PixelCheck.Orange)
        { return WalkDirection.Right; }

        return WalkDirection.None;
    }
}
