/*
 * Drives the bank teller as a small state machine that shares its state with dialogue through
 * ParserValues conditions. After spawning at a random spot it loops: walk to a random drawer
 * waypoint, open and close that drawer, wait a random time, repeat. A request such as goToWindow,
 * giveMoney, openMoneyDrawer or goToQuail that arrives while a message is shown, or goToWindow
 * while a trip is running, sets a flag instead. FixedUpdate then restarts that request on a later
 * tick. pauseMovement stops the loop until startWorking is called again.
 */
using UnityEngine;
using System.Collections;

public class Banker : NPC {

    public GameObject[] m_akDrawers = null;
    private int m_nWaypoint = 0;

    /// <summary>
    /// Timer for the pause between drawer trips; FixedUpdate calls startWorking once it is running
    /// and has passed m_fWaitingTime seconds.
    /// </summary>
    Timer m_kWaitingTimer = null;
    float m_fWaitingTime = 0f;
    bool m_bWorking = false;
    /// <summary>
    /// Retry flags: each is set when its coroutine had to give up, and FixedUpdate clears it and
    /// restarts that coroutine.
    /// </summary>
    bool m_bGoToQuail = false;
    bool m_bGiveMoney = false;
    bool m_bOpenMoneyDrawer = false;
    bool m_bGoToWindow = false;
    bool m_bStopMovement = false;
    DynamicObjects m_kDynamicObject = null;

    Vector2 m_kSpawnPosition = new Vector2(850f, 100f);
    Vector2 m_kCounterPosition = new Vector2(1200f, 100f);
    /// <summary>
    /// Two HD-pixel points walked in order toward the quail; goBehindCounter walks back only to the
    /// first.
    /// </summary>
    Vector2[] m_akQuailWaypoints = new Vector2[] { new Vector2(760f, 100f), new Vector2(620f, 200f) };

    protected override void Awake()
    {
        base.Awake();
        m_bCanSave = false;

        ParserValues.addCondition("TellerWorking", true);
        
        m_bConversationFromDistance = true;
        m_fWaitingTime = Random.Range(0, 4);
        m_kWaitingTimer = new Timer();
        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
        kSpawner.NPCs.Add((int)NPCID.BANKER, gameObject);
        m_kAnimation.MeshNode.animation.Play("BreathA");
        spawn();
    }

    protected override void FixedUpdate()
    {
        // While talking, the teller neither updates the window condition nor retries queued
        // requests.
        if (m_bIsTalking)
        {return; }

        Vector2 kHdPosition = Calculator.UnityToHd(m_kTransform.position);
        if (Defines.Scene22.CloseWindowRect.Contains(kHdPosition))
        {
            ParserValues.addCondition("TellerAtClosedWindow", true);
        }
        else
        {
            ParserValues.removeCondition("TellerAtClosedWindow");
        }

        // Only one queued request is restarted per tick, checked in the order quail, money,
        // drawer, window; the others stay set for later ticks.
        if (m_bGoToQuail && !m_kGameManager.MessageHandler.IsVisible)
        {
            m_bGoToQuail = false;
            StartCoroutine(goToQuail());
            return;
        }

        if (m_bGiveMoney)
        {
            m_bGiveMoney = false;
            StartCoroutine(giveMoney());
            return;
        }

        if (m_bOpenMoneyDrawer)
        {
            m_bOpenMoneyDrawer = false;
            StartCoroutine(openMoneyDrawer());
            return;
        }

        if (m_bGoToWindow)
        {
            m_bGoToWindow = false;
            StartCoroutine(goToWindow());
            return;
        }

        // Both checks are needed: work starts the timer only when a trip ends unpaused, and
        // goToWindow and pauseMovement stop it.
        if (m_kWaitingTimer.timeElapsedInSeconds() >= m_fWaitingTime && m_kWaitingTimer.IsRunning)
        {
            startWorking();
        }
    }

    public void startWorking()
    {
        m_bStopMovement = false;
        m_kWaitingTimer.stop();
        m_bWorking = true;
        // Integer Random.Range excludes its max, so the index is 0 to BankerWaypointLength - 1;
        // the same index picks the drawer in m_akDrawers.
        m_nWaypoint = Random.Range(0, Defines.Scene24.BankerWaypointLength);
        Vector2 kTargetPosition = Defines.Scene24.BankerWaypoints[m_nWaypoint];
        ParserValues.addCondition("TellerWorking", true);
        StartCoroutine(work(kTargetPosition));
    }

    public IEnumerator startWorkingAfterMessage()
    {
        while(m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForFixedUpdate();
        startWorking();
    }

    private IEnumerator work(Vector2 kTargetPosition)
    {
        ParserValues.addCondition("TellerAtWindow", false);
        ParserValues.addCondition("TellerStartSpeaking", false);
        yield return StartCoroutine(m_kMovement.moveToHd(kTargetPosition));

        yield return StartCoroutine(openDrawer());
        
        m_bWorking = false;
        // The next pause is 1 to 3 whole seconds.
        m_fWaitingTime = Random.Range(1, 4);
        // When m_bStopMovement is set the timer stays stopped, so FixedUpdate starts no further
        // trip.
        if (!m_bStopMovement)
        {
            m_kWaitingTimer.start();
        }
    }

    private IEnumerator openDrawer()
    {
        // The teller first turns toward a point one unit above its position along y, then plays
        // the desk animation.
        yield return StartCoroutine(m_kMovement.startLookAt(m_kTransform.position + new Vector3(0f, 1f, 0f)));

        m_kAnimation.start("OpenDeskDrawer2", false);
        // The waits open the drawer 1.1 s into the desk animation and keep it open 2 s. The drawer
        // then closes 0.7 s after the desk animation starts running backwards.
        yield return new WaitForSeconds(1.1f);
        m_akDrawers[m_nWaypoint].animation["OpenDrawer"].speed = 1;
        m_akDrawers[m_nWaypoint].animation.CrossFade("OpenDrawer");
        m_kGameManager.Sound.playSfx("OpenDrawer", 0.5f);
        yield return new WaitForSeconds(2f);
        m_kAnimation.startBackwards("OpenDeskDrawer2", false);
        yield return new WaitForSeconds(0.7f);
        // Closing replays the same clip backwards: speed -1 and time set to the clip's end.
        m_akDrawers[m_nWaypoint].animation["OpenDrawer"].speed = -1;
        m_akDrawers[m_nWaypoint].animation["OpenDrawer"].time = m_akDrawers[m_nWaypoint].animation["OpenDrawer"].length;
        m_akDrawers[m_nWaypoint].animation.CrossFade("OpenDrawer");
        m_kGameManager.Sound.playSfx("OpenDrawer", 0.5f);
        yield return new WaitForSeconds(3f);
    }

    public IEnumerator goToWindow()
    {
        // If a drawer trip is running, the request is queued, and FixedUpdate retries it each tick
        // until the trip has ended.
        if (m_bWorking)
        {
            m_bGoToWindow = true;
            yield break;
        }

        // Stopping the timer keeps FixedUpdate from sending the teller back to work while at the
        // window.
        m_kWaitingTimer.stop();
        ParserValues.addCondition("TellerWorking", false);
        ParserValues.addCondition("TellerGoToWindow", true);
        yield return StartCoroutine(m_kMovement.moveToHd(m_kCounterPosition));
        ParserValues.addCondition("TellerGoToWindow", false);
        ParserValues.addCondition("TellerAtWindow", true);
        ParserValues.addCondition("TellerStartSpeaking", true);
        
    }

    public IEnumerator giveMoney()
    {
        if (m_kGameManager.MessageHandler.IsVisible)
        {
            m_bGiveMoney = true;
            yield break;
        }
        m_bStopMovement = false;
        // Player interaction is blocked for the walk and the drawer sequence that follows.
        GameData.preventInteraction(true);
        ParserValues.addCondition("TellerGoToWindow", true);
        ParserValues.addCondition("TellerWorking", false);
        yield return StartCoroutine(m_kMovement.moveToHd(m_kCounterPosition));
        ParserValues.addCondition("TellerAtWindow", true);
        ParserValues.addCondition("TellerGoToWindow", false);
        // openMoneyDrawer is started without being awaited, so giveMoney ends as soon as the walk
        // ends.
        StartCoroutine(openMoneyDrawer());
    }

    public IEnumerator openMoneyDrawer()
    {
        if (m_kGameManager.MessageHandler.IsVisible)
        {
            m_bOpenMoneyDrawer = true;
            yield break;
        }
        GameData.preventInteraction(true);
        yield return StartCoroutine(m_kMovement.startLookAt(m_kTransform.position + new Vector3(0f, 1f, 0f)));

        m_kAnimation.start("OpenDeskDrawer2", false);
        yield return new WaitForSeconds(1.1f);
        // Always uses drawer 1, whatever the last work waypoint was.
        m_akDrawers[1].animation["OpenDrawer"].speed = 1;
        m_akDrawers[1].animation.CrossFade("OpenDrawer");
        m_kGameManager.Sound.playSfx("OpenDrawer", 0.5f);
        yield return new WaitForSeconds(2f);
        m_kAnimation.startBackwards("OpenDeskDrawer2", false);
        yield return new WaitForSeconds(0.7f);
        m_akDrawers[1].animation["OpenDrawer"].speed = -1;
        m_akDrawers[1].animation["OpenDrawer"].time = m_akDrawers[1].animation["OpenDrawer"].length;
        m_akDrawers[1].animation.CrossFade("OpenDrawer");
        m_kGameManager.Sound.playSfx("OpenDrawer", 0.5f);
        yield return new WaitForSeconds(2.5f);
        // GiveMoney is set only after the whole drawer sequence, 1.1 + 2 + 0.7 + 2.5 = 6.3 s plus
        // the turn.
        ParserValues.addCondition("GiveMoney", true);
        m_kGameManager.Sound.playSfx("GiveMoney", 1f);
    }

    public IEnumerator goToQuail()
    {
        if (m_kGameManager.MessageHandler.IsVisible)
        {
            m_bGoToQuail = true;
            yield break;
            
        }
        Debug.Log("BANKER GO TO QUAIL!");
        ParserValues.addCondition("TellerGoToQuail", true);
        ParserValues.addCondition("TellerAtWindow", false);
        yield return StartCoroutine(m_kMovement.moveToHd(m_akQuailWaypoints[0]));
        yield return StartCoroutine(m_kMovement.moveToHd(m_akQuailWaypoints[1]));
        ParserValues.addCondition("TellerSpeakToQuail", true);
        
    }

    public IEnumerator goBehindCounter()
    {
        // Walks back only to the first quail waypoint, clears TellerGoToQuail, then starts a turn
        // toward a fixed scene point without waiting for it.
        yield return StartCoroutine(m_kMovement.moveToHd(m_akQuailWaypoints[0]));
        ParserValues.addCondition("TellerGoToQuail", false);
        StartCoroutine(m_kMovement.startLookAt(new Vector3(-2f, 0f, 12f)));
    }

    public override void pauseMovement()
    {
        // Stops all coroutines running on this component, which includes the walk and drawer steps
        // started through it.
        base.StopAllCoroutines();
        m_bStopMovement = true;
        ParserValues.addCondition("TellerWorking", false);
        m_kWaitingTimer.stop();
    }

    public override void spawn()
    {
        // The x offset is 0 to 900, so the first spawn lies between x 850 and 1750 at y 100; the
        // offset is added to the stored position, so a repeat call shifts it further.
        int nAdd = Random.Range(0, 901);
        m_kSpawnPosition = new Vector2(m_kSpawnPosition.x + nAdd, m_kSpawnPosition.y);
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnPosition);
        startWorking();
    }
}
