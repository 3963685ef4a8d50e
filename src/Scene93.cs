/*
 * Runs a jungle scene in which Jerrod can receive a bible and may be surrounded by four ant
 * groups. When AfterScene52 is set, Jerrod walks in and the ants stay in the scene. Entering
 * StartAntsRect switches Jerrod's collision and the mouse pathfinding to the ant texture and runs
 * startAnts. The AntsSpawned event then runs moveAnts, which starts m_kAntsTimer. Update reads
 * that timer to raise timed hit conditions, or to run antsLeave once Jerrod hangs on the vine.
 * antsLeave restores the normal collision mask and marks the task solved.
 */
using System.Collections;
using UnityEngine;

public class Scene93 : Scene
{
    public JungleBibleMan m_kBibleMan;
    /// <summary>
    /// Collision texture used for both Jerrod and A* mouse movement while the ants are active;
    /// antsLeave switches both back to the game manager's m_kCollisionMask.
    /// </summary>
    public Texture2D m_kAntsCollision;
    /// <summary>
    /// The four groups always move together, and each stage waits only on the top group's movement.
    /// </summary>
    public Ants m_kBottomAnts;
    public Ants m_kTopAnts;
    public Ants m_kRightAnts;
    public Ants m_kLeftAnts;

    private Jerrod m_kJerrod;
    /// <summary>
    /// Started at the end of moveAnts, paused by pauseTimer while a message is visible, and stopped
    /// in Update before antsLeave runs.
    /// </summary>
    private Timer m_kAntsTimer = new Timer();
    /// <summary>
    /// True from the moment the swarm is triggered until antsLeave finishes; it blocks
    /// re-triggering and leaving the scene, and enables the vine jump.
    /// </summary>
    private bool m_bAnts = false;
    /// <summary>
    /// Number of timed hit stages already raised (0, 1 or 2), so that each stage fires once and in
    /// order.
    /// </summary>
    private int m_nAntsHitJerrod = 0;
    private InfoBox m_kInfoBox;

    protected override void Awake()
    {
        base.Awake();
        m_kJerrod = m_kGameManager.Jerrod;
        m_kInfoBox = Tools.findGameObject<InfoBox>("InfoBox");
        m_kJerrod.Animation.startIdleAnimation();

        GameData.preventInteraction(false);
        GameData.cutScene(false);

        // Without AfterScene52 the ant groups are destroyed, and the m_kTopAnts null check in
        // Update then keeps the swarm from starting.
        if (ParserValues.getCondition("AfterScene52"))
        {
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(2020, 880)));
            m_kJerrod.Movement.preventInteractionWhileMoving();
            StartCoroutine(moveJerrodIntoScene());
        }
        else
        {
            Destroy(m_kTopAnts);
            Destroy(m_kBottomAnts);
            Destroy(m_kLeftAnts);
            Destroy(m_kRightAnts);
        }

        m_kGameManager.Sound.playSfx("JungleNoise", true, 0.1f);
    }

    /// <summary>
    /// Blocks input during the walk to HD (1820, 870), autosaves on arrival, then re-enables input.
    /// </summary>
    private IEnumerator moveJerrodIntoScene()
    {
        GameData.preventInteraction(true);
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1820, 870)));
        m_kGameManager.autosave();
        GameData.preventInteraction(false);
    }

    protected override void Update()
    {
        DebugDraw.hdRectangle(1410, 1, 125, 220, PixelCheck.Orange, 0.1f);
        Vector2 position = m_kJerrod.getHdPosition();
        // Fires once per swarm: it needs the swarm to be inactive, Jerrod inside StartAntsRect,
        // the ants present and the task not yet solved.
        if (!m_bAnts && Defines.Scene93.StartAntsRect.Contains(position) && m_kTopAnts != null && !ParserValues.getCondition("AntsTaskSolved"))
        {
            m_bAnts = true;
            m_kJerrod.stopMovement();
            ParserValues.addCondition("Ants", true);
            Collision coll = new Collision(m_kAntsCollision);
            m_kJerrod.setCollision(coll);
            m_kGameManager.AStarMouseMovement.setCollisionMask(m_kAntsCollision);
            StartCoroutine(startAnts());
        }

        // While the timer runs and Jerrod is off the vine, the 3.5 s and 9 s stages each raise the
        // next hit condition. For example, at 9.2 s with the counter at 1, AntsHitJerrod3 is set
        // and the counter becomes 2. Because the branches are else-if, at most one stage fires per
        // frame.
        if (m_kAntsTimer.IsRunning && m_kAntsTimer.timeElapsedInSeconds() >= 3.5f && m_nAntsHitJerrod == 0 && !ParserValues.getCondition("JerrodOnVine"))
        {
            m_nAntsHitJerrod++;
            ParserValues.addCondition("AntsHitJerrod2", true);
        }
        else if (m_kAntsTimer.IsRunning && m_kAntsTimer.timeElapsedInSeconds() >= 9f && m_nAntsHitJerrod == 1 && !ParserValues.getCondition("JerrodOnVine"))
        {
            m_nAntsHitJerrod++;
            ParserValues.addCondition("AntsHitJerrod3", true);
        }
        else if (m_kAntsTimer.IsRunning && m_kAntsTimer.timeElapsedInSeconds() >= 11.75f && ParserValues.getCondition("JerrodOnVine"))
        {
            m_kAntsTimer.stop();
            StartCoroutine(antsLeave());
        }
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    /// <summary>
    /// A vine click releases the vine if Jerrod is on it, or jumps onto it only while the ants are
    /// active; otherwise it does nothing.
    /// </summary>
    public override void use(string sCommand)
    {
        if (sCommand == "vine")
        {
            if (ParserValues.getCondition("JerrodOnVine"))
            {
                m_kGameManager.ParserInput.parse("release");
            }
            else if (m_bAnts)
            {
                m_kGameManager.ParserInput.parse("jump vine");
            }
        }
    }

    /// <summary>
    /// Leaving by mouse is refused while the ants are active or Jerrod hangs on the vine.
    /// </summary>
    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        if (m_bAnts || ParserValues.getCondition("JerrodOnVine"))
        {
            yield break;
        }
        else
        {
            m_kJerrod.MovementMouse.MoveToSceneEnd = false;
            m_kJerrod.MovementMouse.startMoveToSceneEnd(kMousePosition);
            yield return null;
        }
    }

    public override void startEvent(string sName)
    {
        if (sName == "TakeBible")
        {
            StartCoroutine(takeBible());
        }
        else if (sName == "ReceivedBible")
        {
            ParserValues.removeCondition("ReceivedBible");
        }
        else if (sName == "AntsSpawned")
        {
            ParserValues.removeCondition("AntsSpawned");
            StartCoroutine(moveAnts());
        }
        else if (sName == "PauseTimer")
        {

            // PauseTimer and JumpAnimation both freeze the ant timer until the message box closes.
            StartCoroutine(pauseTimer());
            ParserValues.removeCondition("AntsHitJerrod2");
        }
        else if (sName == "JumpAnimation")
        {
            // Turns Jerrod toward a point one unit along world forward and locks that facing until
            // jumpOffVine calls forceLooked(false).
            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getRealPosition() + Vector3.forward));
            m_kJerrod.forceLooked(true);
            ParserValues.removeCondition("AntsHitJerrod");
            StartCoroutine(pauseTimer());
        }
        else if (sName == "AntsHitsJerrod2")
        {
            ParserValues.removeCondition("AntsHitJerrod2");
        }
        else if (sName == "JerrodDies")
        {
            // Stops every coroutine of this scene first, including ant movements and timer pauses,
            // so nothing else moves Jerrod during the death animation.
            StopAllCoroutines();
            m_kJerrod.stopMovement();
            GameData.preventInteraction(true);
            ParserValues.removeCondition("AntsHitJerrod3");
            m_kJerrod.Animation.start("DieFromAnts", false);
            StartCoroutine(die());
        }
        else if (sName == "JumpOnVine")
        {
            Debug.Log("Event: JumpOnVine");
            // JerrodOnVine is set before the jump coroutine, so Update's stages and moveToSceneEnd
            // see it at once.
            ParserValues.addCondition("JerrodOnVine", true);
            StartCoroutine(jumpOnVine());
        }
        else if (sName == "ReleaseVine")
        {
            ParserValues.removeCondition("JerrodOnVine");
            StartCoroutine(jumpOffVine());
        }
    }

    /// <summary>
    /// Waits for any open message and walks Jerrod to HD (1350, 640). The bible is added to the
    /// inventory before the animations. Give and take then play with fixed delays of 0.15 s, 1.75 s
    /// and 1.75 s, after which input returns and ReceivedBible is set.
    /// </summary>
    private IEnumerator takeBible()
    {
        while (m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
        GameData.preventInteraction(true);
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(1350, 640)));

        ItemHandler kItemHandler = new ItemHandler();
        kItemHandler.addItem(Defines.Items.BibleId);

        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kBibleMan.getPosition()));
        if (m_kBibleMan != null)
        {
            StartCoroutine(m_kBibleMan.Animation.startOnceAndResume("BibleMan_GiveBook"));
            yield return new WaitForSeconds(0.15f);
            m_kBibleMan.giveBible();
        }
        yield return new WaitForSeconds(1.75f);
        StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
        yield return new WaitForSeconds(1.75f);
        GameData.preventInteraction(false);

        ParserValues.addCondition("ReceivedBible");
    }

    private IEnumerator die()
    {
        // Lets the DieFromAnts animation play for three seconds before the game manager's death
        // sequence.
        yield return new WaitForSeconds(3);
        StartCoroutine(m_kGameManager.jerrodDies());
    }

    private IEnumerator jumpOnVine()
    {
        // Input stays blocked for the whole jump. Speed is 30 for the swing, and the z offset of
        // -3.5 stays until jumpOffVine resets it to 0. After a 1.2 s wind-up, Jerrod moves to
        // JumpOnVinePoint and speed returns to 8.
        GameData.preventInteraction(true);
        showInfo(0);
        m_kJerrod.Movement.Speed = 30;
        m_kJerrod.Animation.start("JumpOnVine", true);
        m_kJerrod.DynamicObjects.offsetZ(-3.5f);
        yield return new WaitForSeconds(1.2f);
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene93.JumpOnVinePoint));
        m_kJerrod.Animation.start("OnVineIdle", true);
        m_kJerrod.Movement.Speed = 8;
        GameData.preventInteraction(false);
    }

    private void showInfo(uint unId)
    {
        // Id 0 shows the jump-on text; any other id shows the jump-off text.
        if (unId == 0)
        {
            m_kInfoBox.show(Text.Scene93.JumpOnVine(), 1.0f);
        }
        else
        {
            m_kInfoBox.show(Text.Scene93.JumpOffVine(), 1.0f);
        }
    }

    private IEnumerator jumpOffVine()
    {
        // Mirrors jumpOnVine at speed 25 without an input lock. On landing it unlocks facing,
        // resets the z offset and speed, and plays idle again after 2 s.
        showInfo(1);
        m_kJerrod.Movement.Speed = 25;
        m_kJerrod.Animation.startIdleAnimation();
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene93.JumpOffVinePoint));
        m_kJerrod.forceLooked(false);
        m_kJerrod.DynamicObjects.offsetZ(0);
        m_kJerrod.Movement.Speed = 8;
        yield return new WaitForSeconds(2);
        m_kJerrod.Animation.startIdleAnimation();
    }

    private IEnumerator pauseTimer()
    {
        m_kAntsTimer.pause();
        // Checks once per end of frame until the message handler reports no visible message, then
        // resumes the timer.
        while (m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
        m_kAntsTimer.resume();
    }

    public IEnumerator startAnts()
    {
        m_kGameManager.Sound.playMusic("3. Cop gives a ticket", 0.5f, false);
        StartCoroutine(m_kBottomAnts.Movement.moveToHd(new Vector2(1600, -100)));
        StartCoroutine(m_kLeftAnts.Movement.moveToHd(new Vector2(1300, -80)));
        StartCoroutine(m_kRightAnts.Movement.moveToHd(new Vector2(1950, -50)));
        // The other three groups move in parallel; AntsSpawned is set when the top group arrives.
        yield return StartCoroutine(m_kTopAnts.Movement.moveToHd(new Vector2(1600, -40)));

        ParserValues.addCondition("AntsSpawned", true);
    }

    public IEnumerator moveAnts()
    {
        m_kGameManager.Sound.playSfx("Ants2-03", true, 0.25f);
        // Waits for messages to close before moving the groups to their second, closer targets.
        while (m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(m_kTopAnts.Movement.moveToHd(new Vector2(1600, -20)));
        StartCoroutine(m_kLeftAnts.Movement.moveToHd(new Vector2(1300, -35)));
        StartCoroutine(m_kRightAnts.Movement.moveToHd(new Vector2(1800, -15)));
        yield return StartCoroutine(m_kBottomAnts.Movement.moveToHd(new Vector2(1600, -10)));

        // AntsHitJerrod is skipped if Jerrod already reached the vine. The timer starts only here,
        // so Update's stage times count from the end of this approach.
        if (!ParserValues.getCondition("JerrodOnVine"))
        {
            ParserValues.addCondition("AntsHitJerrod", true);
        }
        m_kAntsTimer.start();
    }

    private IEnumerator antsLeave()
    {
        m_kGameManager.Sound.stop("13. Chase Song - expanded looped", 0.5f);
        m_kGameManager.Sound.stop("Ants2-03", 0.1f);
        ParserValues.addCondition("AntsLeaving", true);
        // Each group returns to its own m_kSpawnpoint. All four GameObjects are destroyed once the
        // top group arrives.
        StartCoroutine(m_kLeftAnts.Movement.moveToHd(m_kLeftAnts.m_kSpawnpoint));
        StartCoroutine(m_kRightAnts.Movement.moveToHd(m_kRightAnts.m_kSpawnpoint));
        StartCoroutine(m_kBottomAnts.Movement.moveToHd(m_kBottomAnts.m_kSpawnpoint));
        yield return StartCoroutine(m_kTopAnts.Movement.moveToHd(m_kTopAnts.m_kSpawnpoint));
        Destroy(m_kTopAnts.gameObject);
        Destroy(m_kBottomAnts.gameObject);
        Destroy(m_kLeftAnts.gameObject);
        Destroy(m_kRightAnts.gameObject);

        // Recording AntsTaskSolved keeps the trigger check in Update from starting the swarm
        // again.
        ParserValues.addCityCondition("AntsTaskSolved");

        m_bAnts = false;
        Collision kCollision = new Collision(m_kGameManager.m_kCollisionMask);
        m_kJerrod.setCollision(kCollision);
        m_kGameManager.AStarMouseMovement.setCollisionMask(m_kGameManager.m_kCollisionMask);

        // Ants and AntsLeaving are cleared only after collision is restored.
        ParserValues.removeCondition("Ants");
        ParserValues.removeCondition("AntsLeaving");
    }

    public override void change()
    {
        base.change();
    }

    public override string debugState()
    {
        return "Ants: " + m_bAnts;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Every spawn uses HD (1920, 150) whatever the colour or percentage, consistent with
        // isSpawnPositionFixed returning true.
        return Calculator.HdPixelToUnity(new Vector2(1920, 150));
    }
}
