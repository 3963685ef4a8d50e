/*
 * Runs a second ledge scene with a window and a railing: Awake stops Jerrod, then puts him into
 * slow ledge walking with forced looking, and change() undoes this and restores speed 8. Parser
 * events open or close the window, walk to it and climb in through the pink exit, climb the
 * railing to scene 136, or call pushJerrod on WomanBehindWindow while setting JerrodDied and
 * JerrodDead. The Window12Open city condition keeps the window state and is written as soon as the
 * event arrives, before the animation runs.
 */
using UnityEngine;
using System.Collections;

public class Scene243 : Scene
{
    public WomanBehindWindow m_kWomanBehindWindow;
    public GameObject m_kWindow;
    Jerrod m_kJerrod;

    protected override void Awake()
    {
        base.Awake();
        m_kJerrod = m_kGameManager.Jerrod;
        m_kJerrod.stopMovement();
        m_kJerrod.movementSpeed(4.0f);
        m_kJerrod.forceLooked(true);
        AnimationJerrod kAnimation = (AnimationJerrod)m_kJerrod.Animation;
        kAnimation.LedgeWalking = true; // Set on ledge
        kAnimation.AnimationState = AnimationStates.None; // allow immediate change to walk

        // Three spawn spots: dark blue at HD (316, 444), pink at (1500, 448), which moveToWindow
        // also walks to, and any other colour at (1875, 448).
        if (PixelCheck.compare(GameData.spawnColor(), PixelCheck.DarkBlue))
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(316, 444)));
        else if (PixelCheck.compare(GameData.spawnColor(), PixelCheck.Pink))
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1500, 448)));
        else
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1875, 448)));
        
        if (!ParserValues.getCondition("Window12Open"))
        {
            // Speed -1 plays WindowOpen backwards so the window shows closed while Window12Open is
            // unset.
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
        base.Update();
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

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    public override UnityEngine.Vector3 getSpawnPosition(Color kColor, UnityEngine.Vector2 kPercent)
    {
        // Dark blue uses the Defines.Scene242 spawn point and pink HD (1250, 420); other colours
        // fall back to the base Scene rule, and Awake also sets the position from
        // GameData.spawnColor().
        if (PixelCheck.compare(kColor, PixelCheck.DarkBlue))
        {
            return Calculator.HdPixelToUnity(Defines.Scene242.DarkBlueSpawnpoint);
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            return Calculator.HdPixelToUnity(new Vector2(1250, 420));
        }

        return base.getSpawnPosition(kColor, kPercent);
    }

    public override void use(string sCommand)
    {
        // window1 climbs when Window12Open holds and opens the window otherwise; railing always
        // becomes climb railing.
        if (sCommand == "window1") {
            if (ParserValues.getCondition("Window12Open")) {
                m_kGameManager.ParserInput.parse("climb window");
            }
            else {
                m_kGameManager.ParserInput.parse("open window");
            }
        }
		else if(sCommand == "railing") {
			m_kGameManager.ParserInput.parse("climb railing");
		}
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "JerrodDies")
        {
            m_kWomanBehindWindow.pushJerrod();
            ParserValues.addCondition("JerrodDied", true);
            ParserValues.addCondition("JerrodDead");
        }
		else if(sEvent == "ClimbRailing") {
			// The spawn colour is set to dark blue before scene 136 is loaded, and interaction is
			// left blocked here.
			GameData.spawnColor(PixelCheck.DarkBlue);
			GameData.preventInteraction(true);
			StartCoroutine(changeScene(136));
		}
        else if (sEvent == "ClimbWindow")
        {
            StartCoroutine(climbInWindow());
        }
        else if (sEvent == "OpenWindow")
        {
            // The condition is written before openWindow's 0.2 s wait, so it already holds while
            // the animation starts.
            ParserValues.addCityCondition("Window12Open");
            StartCoroutine(openWindow());
        }
        else if (sEvent == "CloseWindow")
        {
            ParserValues.removeCityCondition("Window12Open");
            StartCoroutine(closeWindow());
        }
        else if (sEvent == "MoveToWindow")
        {
            StartCoroutine(moveToWindow());
        }
    }

    private IEnumerator openWindow()
    {
        m_kJerrod.Animation.start("OpenWindow", false);
        
        yield return new WaitForSeconds(0.2f);

        m_kWindow.animation["WindowOpen"].speed = 1.0f;
        m_kWindow.animation.CrossFade("WindowOpen");
        
        yield return new WaitForSeconds(2.0f);
    }

    private IEnumerator closeWindow()
    {
        m_kJerrod.Animation.startBackwards("OpenWindow", false);
        
        yield return new WaitForSeconds(0.5f);
        
        m_kWindow.animation["WindowOpen"].speed = -1.0f;
        // Starting at the clip length makes the reversed run go from the open pose back to closed.
        m_kWindow.animation["WindowOpen"].time = m_kWindow.animation["WindowOpen"].length;
        m_kWindow.animation.CrossFade("WindowOpen");

        yield return new WaitForSeconds(1.7f);

        m_kJerrod.Animation.start("BalanceLedge", true);
    }

    private IEnumerator moveToWindow()
    {
        m_kJerrod.Animation.start("BalanceLedge", true);
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(1500, 448)));
        m_kGameManager.ParserInput.parse("climb window");
    }

    /// <summary>
    /// Checks once per frame until no message is visible, then leaves with the pink colour.
    /// </summary>
    private IEnumerator climbInWindow()
    {
        while (m_kGameManager.MessageHandler.IsVisible) // When message visible wait until it´s out of screen
        {
            yield return new WaitForEndOfFrame();
        }

        m_kGameManager.changeScene(PixelCheck.Pink);
    }
}
