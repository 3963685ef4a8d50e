/*
 * Runs a ledge scene in front of a window: Awake switches Jerrod to slow ledge walking with forced
 * looking, and change() reverts those settings and restores speed 8, so the two must stay paired.
 * Parser events open or close the window, walk Jerrod to it and climb through the yellow exit, or
 * call pushJerrod on GuyBehindWindow or ManRoom11BehindWindow while setting JerrodDied and
 * JerrodDead. The Window11Open city condition keeps the window state across loads, and Awake plays
 * the window animation backwards when it is unset.
 */
using UnityEngine;
using System.Collections;

public class Scene242 : Scene
{
    public GuyBehindWindow m_kGuyBehindWindow;
    public ManRoom11BehindWindow m_kMan;
    public GameObject m_kWindow;
    Jerrod m_kJerrod;


    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Jerrod.movementSpeed(4.0f); // Slow down
        m_kJerrod = m_kGameManager.Jerrod;
        m_kJerrod.forceLooked(true);

        AnimationJerrod kAnimation = (AnimationJerrod)m_kJerrod.Animation;
        kAnimation.LedgeWalking = true; // Set on ledge
        kAnimation.AnimationState = AnimationStates.None; // allow immediate change to walk

        // A yellow spawn puts Jerrod at HD (350, 420), the spot moveToWindow walks to; any other
        // colour puts him at (100, 420).
        if(PixelCheck.compare(GameData.spawnColor(), PixelCheck.Yellow))
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(350, 420)));
        else
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(100, 420)));
        
        if (!ParserValues.getCondition("Window11Open"))
        {
            // Playing WindowOpen at speed -1 runs it backwards so the window shows closed when
            // Window11Open is unset.
            m_kWindow.animation["WindowOpen"].speed = -1.0f;
            m_kWindow.animation.CrossFade("WindowOpen");
        }

        // Init camera
        m_kGameManager.Sound.playMusic("Ledge", 0.6f, true);
        Tools.lookUp(m_kJerrod.Transform);
        GameData.preventInteraction(false);
    }

    protected override void Update()
    {
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "JerrodDies")
        {
            m_kGuyBehindWindow.pushJerrod();
            ParserValues.addCondition("JerrodDied", true);
            ParserValues.addCondition("JerrodDead");
        }
        else if (sEvent == "ClimbWindow")
        {
            StartCoroutine(climbInWindow());
        }
        else if (sEvent == "OpenWindow")
        {
            StartCoroutine(openWindow());
        }
        else if (sEvent == "CloseWindow")
        {
            StartCoroutine(closeWindow());
        }
        else if(sEvent == "MoveToWindow")
        {
            StartCoroutine(moveToWindow());
        }
        else if(sEvent == "JerrodDiesByMan")
        {
            m_kMan.pushJerrod();
            ParserValues.addCondition("JerrodDied", true);
            ParserValues.addCondition("JerrodDead");
        }
    }

    /// <summary>
    /// Window11Open is recorded only after the 0.2 s wait, as the window starts opening; the final
    /// 2 s wait just keeps the coroutine alive.
    /// </summary>
    private IEnumerator openWindow()
    {
        m_kJerrod.Animation.start("OpenWindow", false);
        
        yield return new WaitForSeconds(0.2f);

        ParserValues.addCityCondition("Window11Open");
        m_kWindow.animation["WindowOpen"].speed = 1.0f;
        m_kWindow.animation.CrossFade("WindowOpen");
        
        yield return new WaitForSeconds(2.0f);
    }

    private IEnumerator closeWindow()
    {
        m_kJerrod.Animation.startBackwards("OpenWindow", false);
        
        yield return new WaitForSeconds(0.5f);
        
        ParserValues.removeCityCondition("Window11Open");
        m_kWindow.animation["WindowOpen"].speed = -1.0f;
        // Setting time to the clip length makes the reversed playback start from the fully open
        // pose and run back to closed.
        m_kWindow.animation["WindowOpen"].time = m_kWindow.animation["WindowOpen"].length;
        m_kWindow.animation.CrossFade("WindowOpen");

        yield return new WaitForSeconds(1.7f);

        // After the 1.7 s window animation Jerrod returns to BalanceLedge.
        m_kJerrod.Animation.start("BalanceLedge", true);
    }

    /// <summary>
    /// Walks along the ledge to HD (350, 420), waiting for arrival, then issues climb window
    /// through the parser.
    /// </summary>
    private IEnumerator moveToWindow()
    {
        m_kJerrod.Animation.start("BalanceLedge", true);
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(350, 420)));
        m_kGameManager.ParserInput.parse("climb window");
    }

    /// <summary>
    /// Leaves through the yellow exit once no message is visible.
    /// </summary>
    private IEnumerator climbInWindow()
    {
        while(m_kGameManager.MessageHandler.IsVisible) // When message visible wait until it´s out of screen
        {
            yield return new WaitForEndOfFrame();
        }

        m_kGameManager.changeScene(PixelCheck.Yellow);
    }

    /// <summary>
    /// Tapping window1 climbs through when Window11Open holds and opens the window otherwise.
    /// </summary>
    public override void use(string sCommand)
    {
        if(sCommand == "window1")
        {
            if(ParserValues.getCondition("Window11Open"))
                m_kGameManager.ParserInput.parse("climb window");
            else
                m_kGameManager.ParserInput.parse("open window");
        }
    }

    public override void change()
    {
        base.change();        
        m_kJerrod.forceLooked(false);
        AnimationJerrod kAnimation = (AnimationJerrod)m_kJerrod.Animation;
        kAnimation.LedgeWalking = false;
        m_kJerrod.Animation.startIdleAnimation();
        m_kGameManager.Jerrod.movementSpeed(8.0f);
    }

    /// <summary>
    /// Returns None for every colour and incoming direction.
    /// </summary>
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return WalkDirection.None;
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    /// <summary>
    /// Yellow spawns resolve to HD (1250, 420), all others to (100, 420); Awake also sets the
    /// position itself from GameData.spawnColor().
    /// </summary>
    public override UnityEngine.Vector3 getSpawnPosition(Color kColor, UnityEngine.Vector2 kPercent)
    {
        if(PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            return Calculator.HdPixelToUnity(new Vector2(1250, 420));
        }

        return Calculator.HdPixelToUnity(new Vector2(100, 420));
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}
