/*
 * Runs a ledge scene. Awake stops the hero, sets speed 3, places the hero at HD (350,448) in
 * ledge-walking mode and blocks interaction. It then starts a walk to (1200,448) that ends in a
 * fall. use maps clicks on window1 and railing to parser commands. startEvent reacts to the events
 * those commands raise: opening, closing or climbing the window, climbing the railing, walking to
 * the window, or recording the hero's death.
 */
using UnityEngine;
using System.Collections;

public class OuttakeScene243 : Scene
{
    public GameObject m_kWindow;

    private Jerrod m_kJerrod;
	
    public OuttakeScene243() : base()
    {
    }
	
	protected override void Awake()
	{
		base.Awake();
		
		m_kJerrod = m_kGameManager.Jerrod;
		m_kJerrod.stopMovement();
        m_kJerrod.movementSpeed(3f);
        m_kJerrod.forceLooked(true);
		m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(350, 448)));
        // The cast requires the hero's Animation to be an AnimationJerrod.
        AnimationJerrod kJerrodAnimation = (AnimationJerrod)m_kJerrod.Animation;
        kJerrodAnimation.LedgeWalking = true;
        kJerrodAnimation.AnimationState = AnimationStates.None;
        Tools.lookUp(m_kJerrod.Transform);
        GameData.preventInteraction(true);
		StartCoroutine(moveOnLedge());
	}
	
    private IEnumerator moveOnLedge()
    {
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1200, 448)));
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(jerrodFlyDown());
	}
	
	
	private IEnumerator jerrodFlyDown()
	{
        // The fall starts at speed 4 and adds 0.195 every frame, scaled by smoothDeltaTime, so
        // after 100 frames the speed is 23.5. The hero moves along negative z until its HD y drops
        // below -400.
        float m_fJerrodFallDownSpeed = 4f;
		Jerrod kJerrod = m_kGameManager.Jerrod;
		yield return new WaitForSeconds(0.220f);
		kJerrod.Animation.start("FallFromLedge", true);
        yield return new WaitForSeconds(1.1f);
        float fGravity = 0.0f;
        while (true)
        {
            float fSpeed = (m_fJerrodFallDownSpeed + fGravity) * Time.smoothDeltaTime * -1.0f;
            m_kGameManager.Jerrod.setPosition(m_kGameManager.Jerrod.getPosition() + new Vector3(0, 0, fSpeed));
            if (m_kGameManager.Jerrod.getHdPosition().y < -400)
                break;
            fGravity += 0.195f;
            yield return null;
        }
        yield return null;
	}
	
	/// <summary>
	/// This empty override means the base Update does not run in this scene.
	/// </summary>
	protected override void Update()
	{
		
	}
	
	/// <summary>
	/// Every spawn colour counts as fixed here.
	/// </summary>
	public override bool isSpawnPositionFixed(Color kSpawnColor)
	{
		return true;
	}
	
	public override void use(string sCommand)
	{
		// window1 becomes "climb window" once "Window12Open" is set, and "open window" before
		// that.
		if (sCommand == "window1")
		{
			if (ParserValues.getCondition("Window12Open"))
				m_kGameManager.ParserInput.parse("climb window");
			else
				m_kGameManager.ParserInput.parse("open window");
		}
		else if (sCommand == "railing")
		{
			m_kGameManager.ParserInput.parse("climb railing");
		}
	}
	
	public override void startEvent (string sEvent)
	{
		if (sEvent == "JerrodDies")
		{
			ParserValues.addCondition("JerrodDied", true);
			// Two conditions are set here: "JerrodDied" with true, and "JerrodDead".
			ParserValues.addCondition("JerrodDead");
		}
		else if (sEvent == "ClimbRailing")
		{
			GameData.spawnColor(PixelCheck.DarkBlue);
			StartCoroutine(changeScene(136));
		}
		else if (sEvent == "ClimbWindow")
		{
			StartCoroutine(climbInWindow());
		}
		else if (sEvent == "OpenWindow")
		{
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
		m_kWindow.animation["WindowOpen"].speed = 1f;
		m_kWindow.animation.CrossFade("WindowOpen");
		yield return new WaitForSeconds(2.0f);
	}
	
	private IEnumerator closeWindow()
	{
		m_kJerrod.Animation.startBackwards("OpenWindow", false);
		yield return new WaitForSeconds(0.5f);
		// Playing the open clip at speed -1 from its full length runs it backwards, which closes
		// the window.
		m_kWindow.animation["WindowOpen"].speed = -1f;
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
	
	private IEnumerator climbInWindow()
	{
		// Waits until any message is hidden before changing scene through the Pink spawn colour.
		while (m_kGameManager.MessageHandler.IsVisible)
			yield return new WaitForEndOfFrame();
		
		m_kGameManager.changeScene(PixelCheck.Pink);
	}
}
