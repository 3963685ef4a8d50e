/*
 * Runs the room with a trapdoor and a box of matches. The trapdoor blockade is kept active and
 * registered as a blocking object. When the player returns from scene 150, the trapdoor plays its
 * closing animation, carpet1 is removed and a sound plays; otherwise carpet2 is removed and the
 * trapdoor's z is set to 20. Clicking on a blue scene-color area moves to scene 150 with a blue
 * spawn. "TakeMatches" gives exactly five matches.
 */
using System.Collections;
using UnityEngine;

public class Scene145 : Scene
{
    public Blockade m_kBlockTrapdoor;
    public GameObject m_kTrapDoor;

    private Jerrod m_kJerrod;

    public Scene145()
    { }

    protected override void Awake()
    {
        base.Awake();

        m_kJerrod = m_kGameManager.Jerrod;
        m_kBlockTrapdoor.IsActive = true;

        if (ParserValues.getCondition("AfterScene150"))
        {
            // Setting time to the clip length and speed to -1 makes CrossFade play "Open" from its
            // end back to its start.
            m_kTrapDoor.animation["Open"].time = m_kTrapDoor.animation["Open"].length;
            m_kTrapDoor.animation["Open"].speed = -1;
            m_kTrapDoor.animation.CrossFade("Open");

            Tools.lookAtPosition(m_kJerrod.Transform, Calculator.HdPixelToUnity(new Vector2(845f, 400f)));
            destroyLayer("carpet1");
            m_kGameManager.Sound.playSfx("TrapDoor", false, .35f);

            // Clearing the city condition means the closing sequence only runs on the first load
            // after scene 150.
            ParserValues.removeCityCondition("AfterScene150");
        }
        else
        {
            destroyLayer("carpet2");

            Vector3 kPosition = m_kTrapDoor.transform.position;
            kPosition.z = 20f;
            m_kTrapDoor.transform.position = kPosition;
        }

        m_kJerrod.stopMovement();

        m_akBlockingObjects.Add(m_kBlockTrapdoor);
        DebugDraw.hdRectangle(m_kBlockTrapdoor.BlockSceneChange, PixelCheck.Blue, 10f);
    }

    protected override void Update()
    { }
    
    public override void use(string sCommand)
    {
        if (sCommand == "matches")
        { m_kGameManager.ParserInput.parse("acquire matches"); }
    }

    public override void useItemWith(string sItem, string sObject)
    { }

    public override string speak(string sNpc)
    { return base.speak(sNpc); }

    public override void startEvent(string sEvent)
    {
        // Reactivates the blockade and reuses the same backward playback as the scene-150 return
        // in Awake.
        if (sEvent == "TrapdoorFallDown")
        {
            m_kBlockTrapdoor.IsActive = true;
            m_kTrapDoor.animation["Open"].time = m_kTrapDoor.animation["Open"].length;
            m_kTrapDoor.animation["Open"].speed = -1;
            m_kTrapDoor.animation.CrossFade("Open");
        }

        else if (sEvent == "TakeMatches" && !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.MatchesId]))
        { StartCoroutine(takeMatches()); }
    }

    IEnumerator takeMatches()
    {
        GameData.preventInteraction(true);

        m_kJerrod.Animation.start("TakeStand", false);

        ItemHandler kItemHandler = new ItemHandler();

        // Any existing stack is dropped first, so the count ends at exactly 5 instead of growing.
        if (kItemHandler.hasItem(Defines.Items.MatchesId))
        { kItemHandler.dropItem(Defines.Items.MatchesId); }

        kItemHandler.addItem(Defines.Items.MatchesId, 5);
        ParserValues.addCityCondition("Matches5");

        // Interaction stays locked for 3.5 s while the TakeStand animation plays.
        yield return new WaitForSeconds(3.5f);

        GameData.preventInteraction(false);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    { return WalkDirection.None; }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    { return false; }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    { return true; }

    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        // kMousePosition is passed by reference, so the position used for the walk below is the
        // one searchSceneColor leaves behind.
        Color kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);

        if (kColor == PixelCheck.Blue)
        {
            GameData.spawnColor(PixelCheck.Blue);
            StartCoroutine(changeScene(150));
        }
        else
        { m_kJerrod.MovementMouse.startMoveToSceneEnd(kMousePosition); }

        yield return null;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // A blue spawn, coming back from scene 150, lands at (845, 364), just below the (845, 400)
        // point that Awake turns Jerrod toward. Every other color spawns at (950, 100).
        if (PixelCheck.compare(kColor, PixelCheck.Blue))
        { return Calculator.HdPixelToUnity(new Vector2(845f, 364f)); }
        
        return Calculator.HdPixelToUnity(new Vector2(950f, 100f));
    }
}
