/*
 * Drives a postman who paces between two door waypoints, waiting a random 1 to 6 seconds at each.
 * Dialogue-triggered coroutines send him to the bar, make him check the desk for the letter, or
 * send him back behind the door. These update parser conditions as he goes. Calls made while a
 * message is visible, or during a door walk for goToBar, set flags that startCoroutines picks up.
 * FixedUpdate does nothing while the game state is not Running.
 */
using UnityEngine;
using System.Collections;

public class Postman : NPC
{ 
  private Vector2[] m_akDoorWaypoints = 
  {
    new Vector2(460, 455),
    new Vector2(800, 455)
  };

  /// <summary>
  /// Index into m_akDoorWaypoints. It starts at 0, so spawn places him at the first door point.
  /// </summary>
  private int m_nDoorWaypoint;
  private Timer m_kWaypointTimer;
  private float m_fWaypointTime;  

  private bool m_bGoToBar;
  /// <summary>
  /// True while moveBehindDoor walks. goToBar waits for it to clear so the two walks don't overlap.
  /// </summary>
  private bool m_bIsGoing;
  private bool m_bCheckLetter;
  private bool m_bGoBehindDoor;
  
  protected override void Awake()
  {    
    base.Awake();

    m_kWaypointTimer = new Timer();
    m_kWaypointTimer.start();
    // The integer overload excludes the upper bound, giving a wait of 1 to 6 whole seconds.
    m_fWaypointTime = Random.Range(1, 7);
    m_bConversationFromDistance = true;
    m_bCanSave = false;

    ParserValues.addCondition("PostmanBehindDoor");

    Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, gameObject);

    spawn();

    m_kAnimation.MeshNode.animation.Play("BreathA");
  }

  protected override void FixedUpdate()
  {
    // Dont do any AI, if we are inside the dialog
    if(m_kGameManager.Gamestate != GameState.Running)
    {
      return;
    }

    // Retries deferred coroutines first. Each flag is cleared before its coroutine starts, and the
    // coroutine sets it again if it must still wait.
    startCoroutines();

    if(m_kWaypointTimer.IsRunning && m_kWaypointTimer.timeElapsedInSeconds() > m_fWaypointTime)
    {
      // Stopped so only one door walk runs. moveBehindDoor starts the timer again when it arrives.
      m_kWaypointTimer.stop();

      m_bIsGoing = true;
      StartCoroutine(moveBehindDoor());
    }
  }

  private void startCoroutines()
  {
    if(m_bGoToBar)
    {
      m_bGoToBar = false;
      StartCoroutine(goToBar());
    }

    if(m_bCheckLetter)
    {
      m_bCheckLetter = false;
      StartCoroutine(checkLetter());
    }

    if(m_bGoBehindDoor)
    {
      m_bGoBehindDoor = false;
      StartCoroutine(goBehindDoor());
    }
  }

  IEnumerator moveBehindDoor()
  {   
    // Alternates between the two door points: 0 becomes 1, and 1 becomes 0.
    m_nDoorWaypoint = (m_nDoorWaypoint + 1) % m_akDoorWaypoints.Length;
    yield return StartCoroutine(m_kMovement.moveToHd(m_akDoorWaypoints[m_nDoorWaypoint]));
    
    m_fWaypointTime = Random.Range(1, 7);
    m_kWaypointTimer.start();
    m_bIsGoing = false;
  }

  public IEnumerator goToBar()
  {
    // If we are inside MessageHandler, cache the goToBar variable and wait until its finished
    if(m_kGameManager.MessageHandler.IsVisible || m_bIsGoing)
    {
      m_bGoToBar = true;
      yield break;
    }

    // Stop waypoint timer
    m_kWaypointTimer.stop();

    // Add condition
    ParserValues.addCondition("PostmanGoToBar");

    // The path uses Defines.Postman.BarWaypoints index 0 (door) and then 1 (bar). checkLetter uses
    // 2 and 3, and goBehindDoor returns to 0.
    int nBarWaypoint = 0;
    // Move to door
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));

    // Move to bar
    nBarWaypoint++;
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));

    ParserValues.addCondition("PostmanGoToBar", false);
    ParserValues.addCondition("PostmanAtBar");

    ParserValues.addCondition("PostmanBehindDoor", false);
  }

  public IEnumerator checkLetter()
  {
    // If we are inside MessageHandler, cache the checkLetter variable and wait until its finished
    if(m_kGameManager.MessageHandler.IsVisible)
    {
      m_bCheckLetter = true;
      yield break;
    }

    ParserValues.removeCondition("PostmanAtBar");

    ParserValues.addCondition("PostmanCheckLetter");

    int nBarWaypoint = 2;
    // Move to bar
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));

    // Move to desk
    nBarWaypoint++;
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));

    // Check if the letter is on the desk
    if(ParserValues.getCondition("LetterArrived") && !ParserValues.getCondition("LetterOnTable") && !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.EnvelopeId]))
    {     
      // Plays the take animation. After 1.2 seconds it fires DestroyMailboxLetter, then waits 1.55
      // seconds more so the animation can finish before he walks back.
      m_kAnimation.start("TakeStand", false);

      yield return new WaitForSeconds(1.2f);

      m_kGameManager.Scene.startEvent("DestroyMailboxLetter");

      yield return new WaitForSeconds(1.55f);
    }
    else
    {
      // No letter to take, so he only pauses 1 second at the desk.
      yield return new WaitForSeconds(1.0f);
    }

    // Move to bar
    nBarWaypoint--;
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));

    // Move to door
    nBarWaypoint--;
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));


    StartCoroutine(m_kMovement.startLookAt(m_kGameManager.Jerrod.Transform.position));

    ParserValues.addCondition("PostmanAtBar", true);
    ParserValues.addCondition("PostmanCheckLetter", false);

    // PostmanCheckedLetter is added without an explicit value when the letter has arrived, and
    // with true when it has not.
    if(ParserValues.getCondition("LetterArrived"))
    {
      ParserValues.addCondition("PostmanCheckedLetter");
    }
    else
    {
      ParserValues.addCondition("PostmanCheckedLetter", true);
    }
  }

  public IEnumerator goBehindDoor()
  {
    // If we are inside MessageHandler, cache the checkLetter variable and wait until its finished
    if(m_kGameManager.MessageHandler.IsVisible)
    {
      m_bGoBehindDoor = true;
      yield break;
    }

    ParserValues.addCondition("PostmanAtBar", false);
    ParserValues.addCondition("PostmanGoBehindDoor");

    int nBarWaypoint = 0;
    // Move to door
    yield return StartCoroutine(m_kMovement.moveToHd(Defines.Postman.BarWaypoints[nBarWaypoint]));

    ParserValues.addCondition("PostmanGoBehindDoor", false);
    ParserValues.addCondition("PostmanBehindDoor");
   
    ParserValues.addCondition("PostmanStartSpeaking", false); 

    m_bIsGoing = true;
    // Restarts the door pacing. The door index carries on from its last value, and moveBehindDoor
    // restarts the waypoint timer.
    StartCoroutine(moveBehindDoor());
  }


  public override void spawn()
  {
    m_kTransform.position = Calculator.HdPixelToUnity(m_akDoorWaypoints[m_nDoorWaypoint]);
  }

}
