/*
 * Runs one room: Awake rebuilds the window and the man from saved conditions and picks how Jerrod
 * enters from the spawn colour, and startEvent maps named events to condition changes and
 * coroutines. Clicks handled by use and look become parser text, which in turn raises the events
 * here. The fireplace works both ways: leaving through it changes scene with LightGreen, and
 * arriving with a LightGreen spawn colour plays the crouched walk out. Shared conditions such as
 * ManShout and Window11Open decide both the setup and which command a click sends.
 */
using UnityEngine;
using System.Collections;

public class Scene11 : Scene
{
    public Window m_kWindow;

    private Jerrod m_kJerrod;

	#region MonoBehaviour
	protected override void Awake()
	{
		base.Awake();

        m_kJerrod = m_kGameManager.Jerrod;

        // Starting the timer only when it is idle keeps a timer that is already running going,
        // rather than starting it again on each load.
        if (!Timings.ManGoBackTimer.IsRunning) {
			Timings.ManGoBackTimer.start();
		}

		// Check if the window should be open
		if (!ParserValues.getCondition("Window11Open")) {
			m_kWindow.closeImmediate();
		}

		// Check if the man is there
		if (!ParserValues.getCondition("ManOutOfRoom")) {
			// While the man is still in the room, he is placed at HD pixel (600, 200), faces (950,
			// 450), the same point getSpawnPosition returns, and ManShout is set.
			ManInRoom11 kMan = Tools.findGameObject<ManInRoom11>("ManInRoom11");
			kMan.Transform.position = Calculator.HdPixelToUnity(new Vector2(600, 200));
			Tools.lookAtPosition(kMan.Transform, Calculator.HdPixelToUnity(new Vector2(950, 450)));
			ParserValues.addCondition("ManShout");
		}

		// Check where jerrod has to spawn
		if (PixelCheck.compare(PixelCheck.LightGreen, GameData.spawnColor())) {
			// A LightGreen spawn colour means Jerrod arrives from the fireplace and crouch-walks
			// out. A Blue arrival keeps its facing, and any other colour turns him to face down.
			m_kJerrod.Animation.start("WalkCrouch", true);
			StartCoroutine(climbOutOfFireplace());
		} else if (!PixelCheck.compare(PixelCheck.Blue, GameData.spawnColor())) {
			Tools.lookDown(m_kJerrod.Transform);
		}
	}

    protected override void Update()
    {
    }

    public override void startEvent(string sEvent)
    {
		if (sEvent == "HangJerrod") {
			ParserValues.removeCondition("ManShout");
			StartCoroutine(jerrodDie());
		}
		else if (sEvent == "OpenFireplace") {
			ParserValues.addCityCondition("FireplaceOpen");
			m_kJerrod.Animation.start("UseCanon", true);
		}
		else if (sEvent == "CloseFireplace") {
			ParserValues.removeCityCondition("FireplaceOpen");
			m_kJerrod.Animation.start("UseCanon", false);
		}
		else if (sEvent == "StopTurnWheel") {
			StartCoroutine(stopTurnWheel());
		}
		else if (sEvent == "ClimbFireplace") {
			StartCoroutine(climbIntoFireplace());
		}
		else if (sEvent == "OpenWindow") {
			// Window11Open is set at once, while the window itself opens 0.2 seconds later inside
			// the coroutine.
			StartCoroutine(openWindow());
			ParserValues.addCityCondition("Window11Open");
		}
		else if (sEvent == "CloseWindow") {
			StartCoroutine(closeWindow());
			ParserValues.removeCityCondition("Window11Open");
		}
		else if (sEvent == "ClimbOutOfWindow") {
			StartCoroutine(climbWindow());
		}
		else if (sEvent == "ManGoBack") {
			// ManShout is set only after the man has walked to (950, 125) in moveManIntoRoom.
			GameData.preventInteraction(true);
			StartCoroutine(moveManIntoRoom());
			base.startEvent (sEvent);
		}
    }

	private IEnumerator openWindow()
	{
		m_kJerrod.Animation.start("OpenWindow", false);
		yield return new WaitForSeconds(0.2f);
		m_kWindow.open();
	}

	private IEnumerator closeWindow()
	{
		m_kJerrod.Animation.startBackwards("OpenWindow", false);
		yield return new WaitForSeconds(0.5f);
		m_kWindow.close();
	}

	private IEnumerator stopTurnWheel()
	{
		yield return new WaitForSeconds(1.5f);
		m_kJerrod.Animation.startIdleAnimation();
	}

	private IEnumerator jerrodDie()
	{
		// Waits frame by frame, so the death sequence starts only after the visible message is
		// dismissed.
		while (m_kGameManager.MessageHandler.IsVisible) {
			yield return new WaitForEndOfFrame();
		}

		StartCoroutine(m_kGameManager.jerrodDies());
	}

	private IEnumerator moveManIntoRoom()
	{
		ManInRoom11 kMan = Tools.findGameObject<ManInRoom11>("ManInRoom11");
		m_kGameManager.Sound.playMusic("20. Suspension", 0.4f, false);
		yield return StartCoroutine(kMan.Movement.moveToHd(new Vector2(950, 125)));
		ParserValues.addCondition("ManShout");
	}

	private IEnumerator climbIntoFireplace()
	{
		// Each moveToHd is yielded, so the steps run in order: walk to (1255, 295), turn right,
		// crouch, wait 0.25 seconds, crawl to (1550, 295), then leave with LightGreen.
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1255, 295)));
		yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.right));
		m_kJerrod.Animation.start("WalkCrouch", true);
		yield return new WaitForSeconds(0.25f);
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1550, 295)));
		m_kGameManager.changeScene(PixelCheck.LightGreen);
	}

	private IEnumerator climbOutOfFireplace()
	{
		m_kJerrod.Animation.start("WalkCrouch", true);
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1295, 295)));
		m_kJerrod.Animation.startIdleAnimation();
	}

	private IEnumerator climbWindow()
	{
		while (m_kGameManager.MessageHandler.IsVisible) {
			yield return new WaitForEndOfFrame();
		}

		m_kGameManager.changeScene(PixelCheck.Yellow);
	}

    public override void useItemWith(string sItem, string sObject)
    {

    }

    public override void use(string sCommand)
    {
		if (sCommand == "fireplace") {
			m_kGameManager.ParserInput.parse("climb fireplace");
		}
		else if (sCommand == "cannon") {
			m_kGameManager.ParserInput.parse("turn wheel");
		}
		else if (sCommand == "window1") {
			// The first window toggles on state: when closed it sends "open window", and when open
			// it sends "climb window".
			if (ParserValues.getCondition("Window11Open")) {
				m_kGameManager.ParserInput.parse("climb window");
			}
			else {
				m_kGameManager.ParserInput.parse("open window");
			}
		}
		else if (sCommand == "window2") {
			m_kGameManager.ParserInput.parse("close window");
		}
    }

	public override void look(string sObject)
	{
		if (sObject == "window1" || sObject == "window2") {
			m_kGameManager.ParserInput.parse("examine window");
		}
		else {
			base.look(sObject);
		}
	}

	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		// Returns (950, 450) for every colour and percentage.
		return Calculator.HdPixelToUnity(new Vector2(950, 450));
	}

	public override bool isSpawnPositionFixed(Color kSpawnColor)
	{
		// LightGreen and Blue arrivals report a spawn that is not fixed. Every other colour
		// reports a fixed spawn.
		if (kSpawnColor == PixelCheck.LightGreen || kSpawnColor == PixelCheck.Blue) {
			return false;
		}
		return true;
	}

	public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
	{
		if (kSpawnColor == PixelCheck.Blue) {
			// For Blue, only y is set to 70 and x keeps the caller's value. The method returns
			// true for every colour.
			kTargetPosition.y = 70;
		}
		return true;
	}
	#endregion //MonoBehaviour
}
