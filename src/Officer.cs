/*
 * Runs a patrolling officer NPC. After spawning, it either warns Jerrod or paths by tiles to the
 * first waypoint, then walks the waypoints in a random back-and-forth order. Once its leave timer
 * passes 60 seconds while it stands at either end waypoint, it walks back to waypoint 0 and exits.
 * goToJerrod can interrupt both patrolling and leaving. Requests made while a message is visible
 * are stored as flags, and FixedUpdate retries them. The parser conditions LeavingScene,
 * OfficerGoToJerrod and OfficerReachedJerrod are the state these coroutines share.
 */
using UnityEngine;
using System.Collections;

public class Officer : NPC
{
  /// <summary>
  /// Set when goToJerrod is called while a message is visible. FixedUpdate then restarts goToJerrod
  /// on each tick until it can run.
  /// </summary>
  private bool m_bStartGoToJerrod = false;

  private bool m_bMoveToJerrod    = false;
  private bool m_bMoveWithWaypoints = false;
  private bool m_bMoveWithTiles = false;
  private bool m_bStartWaypointMovement = false;
  private bool m_bGoBackwards = false;
  /// <summary>
  /// Counts toward the 60 second leave threshold checked in moveWithWaypoints. FixedUpdate pauses
  /// it while a message is shown, so dialogue time is not counted.
  /// </summary>
  private Timer m_kLeaveTimer = new Timer();

  protected override void Awake()
  {    
    base.Awake();
    
    m_bCanSave = false;    
    m_kLeaveTimer.start();
  }

  protected override void FixedUpdate()
  {
    // Dont update if officer should leave
    if(ParserValues.getCondition("LeavingScene"))
    {
      // While leaving, the leave timer is not paused or resumed and no deferred movement starts.
      // goToJerrod removes this condition to take control back.
      return;
    }

    // Pause or resume leave timer when message is visible
    if(m_kGameManager.MessageHandler.IsVisible)
    {
      m_kLeaveTimer.pause();
    }
    else if(m_kLeaveTimer.IsPaused)
    {
      m_kLeaveTimer.resume();
    }

    if(m_bStartGoToJerrod)
    {
      // goToJerrod clears m_bStartGoToJerrod only when no message is visible. Until then, each
      // tick starts a coroutine that sets the flag again and exits.
      StartCoroutine(goToJerrod());
      return;
    }
    else if(m_bStartWaypointMovement)
    {
      StartCoroutine(startMoveWithWaypoints());
      return;
    }
    else if(m_bMoveToJerrod)
    {
      // Check if reached Jerrod
      if(m_kMovement.isTileMovementFinished())
      {
        // Arrival is found by polling here because goToJerrod starts moveToJerrod without waiting
        // for it.
        ParserValues.addCondition("OfficerReachedJerrod", true);
        ParserValues.removeCondition("OfficerGoToJerrod");

        m_bMoveToJerrod = false;

        // Turns collision back on, since goToJerrod switched it off for the walk.
        m_kMovement.collisionActive(true);
      }
    }
    else if(m_bMoveWithTiles)
    {
      // Check if reached waypoint, start waypoint movement again
      if(m_kMovement.isTileMovementFinished())
      {
        m_bMoveWithTiles = false;
        // Hands control from tile pathing (used only to reach waypoint 0) over to the
        // self-restarting waypoint walk.
        StartCoroutine(moveWithWaypoints());
      }
    }
  }

  IEnumerator leaveScene()
  {
    // An officer already headed for Jerrod does not leave. The timer is started again so the leave
    // check can trigger later.
    if(ParserValues.getCondition("OfficerGoToJerrod"))
    {
      // Resume timer
      m_kLeaveTimer.start();
      yield break;
    }

    // Set while leaving, so FixedUpdate starts no other movement and goToJerrod can cancel the
    // walk back.
    ParserValues.addCondition("LeavingScene");
    // Waypoints are retraced from the one before the current index down to 0. For example, index 3
    // becomes 2, and the officer walks 2, 1, 0 and then moves out. Index 0 exits directly.
    if(m_nWaypointIndex == 0)
    {
      StartCoroutine(moveOutOfScene());
    }
    else
    {
      m_nWaypointIndex--;
      for(int nWaypoint = m_nWaypointIndex; nWaypoint >= 0; nWaypoint--)
      {        
        yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[nWaypoint]));
        // goToJerrod removes LeavingScene, which ends the walk back at the next waypoint.
        if(!ParserValues.getCondition("LeavingScene"))
        {
          // Jerrod arrested, so stop leaving
          yield break;
        }
        if(nWaypoint == 0)
        {
          StartCoroutine(moveOutOfScene());
        }
      }
    } 
  }

  protected override IEnumerator moveOutOfScene()
  {
    ParserValues.addCondition("LeavingScene");
    m_bLeaving = true;

    // Exits by walking 2 world units to the left of the current position, then calls die().
    Vector3 kTargetPosition = m_kTransform.position + Vector3.left * 2.0f;
    yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));

    // Cleared before die() so the condition does not block a later officer's FixedUpdate.
    ParserValues.removeCondition("LeavingScene");
    die();
  }

  public IEnumerator goToJerrod()
  {
    // Stops any patrol or leave walk in progress and cancels leaving, so the leaveScene loop stops
    // at its next check.
    m_kMovement.stop();

    ParserValues.removeCondition("LeavingScene");

    m_bMoveWithWaypoints = false;
    m_bMoveWithTiles = false;

    if(m_kGameManager.MessageHandler.IsVisible)
    {
      m_bStartGoToJerrod = true;
      yield break;
    }

    m_bStartGoToJerrod = false;

    // Calculate free tile
    Vector2 kScreenPoint = Calculator.UnityToPixel(m_kTransform.position);

    // If the current tile is blocked for A* pathing, the officer first steps to a free tile found
    // nearby so moveToJerrod has a valid start.
    if(!m_kGameManager.AStarMouseMovement.isTileFree(kScreenPoint))
    {
      Debug.Log("OFFICER TILE NOT FREE: " + Calculator.ScreenToHd(kScreenPoint));
      Vector2 kGoToPoint = m_kGameManager.AStarMouseMovement.searchFreeTile(kScreenPoint);
      Debug.Log("GOTO: " + Calculator.ScreenToHd(kGoToPoint));
      yield return StartCoroutine(m_kMovement.moveTo(Calculator.PixelToUnity(kGoToPoint)));
    }

    ParserValues.addCondition("OfficerGoToJerrod", true);
    m_bMoveToJerrod    = true;

    // Collision is off for the walk to Jerrod. FixedUpdate turns it back on when tile movement
    // finishes.
    m_kMovement.collisionActive(false);

    StartCoroutine(m_kMovement.moveToJerrod());
  }

  /// <summary>
  /// Each call moves one waypoint and then starts a new instance of itself, so patrolling continues
  /// until the leave branch ends the chain.
  /// </summary>
  protected override IEnumerator moveWithWaypoints()
  {
    // Leave Scene
    if(m_kLeaveTimer.IsRunning && m_kLeaveTimer.timeElapsedInSeconds() > 60.0f)
    {
      // Leaving is only started at an end waypoint. Stopping the timer keeps this check from
      // firing again.
      if(m_nWaypointIndex == m_akWaypoints.Length - 1 || m_nWaypointIndex == 0)
      {
        StartCoroutine(leaveScene());
        m_kLeaveTimer.stop();
        m_bMoveWithWaypoints = false;
        yield break;
      }
    }
        
    // Must run before the index changes. It forces the direction at the ends so the index stays in
    // range. For example, with 4 waypoints at index 3 it goes back to 2.
    verifyDirection();    
    m_nWaypointIndex = m_bGoBackwards ? m_nWaypointIndex - 1 : m_nWaypointIndex + 1;

    yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[m_nWaypointIndex]));   
    StartCoroutine(moveWithWaypoints());
  }

  public override IEnumerator startMoveWithWaypoints()
  {
    if(m_kGameManager.MessageHandler.IsVisible)
    {
      m_bStartWaypointMovement = true;
      yield break;
    }

    m_bStartWaypointMovement = false;
    m_bMoveWithTiles = true;
    // Tile movement to waypoint 0 is checked in FixedUpdate through m_bMoveWithTiles.
    m_nWaypointIndex = 0;
    StartCoroutine(m_kMovement.moveWithTilesTo(m_akWaypoints[m_nWaypointIndex]));
  }

  private void verifyDirection()
  {
    // The integer range 1 to 10 makes this a 50% chance to reverse on each step. The end checks
    // below override it.
    if(Random.Range(1, 11) <= 5)
    {
      m_bGoBackwards = !m_bGoBackwards;
    }

    // Force to go backwards if we are at end of array
    if(m_nWaypointIndex == m_akWaypoints.Length - 1)
    {
      m_bGoBackwards = true;
    }
    else if(m_nWaypointIndex == 0)
    {
      m_bGoBackwards = false;
    }
  }

  protected override IEnumerator moveIntoScene()
  {   
    yield return StartCoroutine(m_kMovement.moveToHd(m_akSpawnPoints[m_nSpawnedIndex]));

    // In this branch patrolling is not started. The officer faces Jerrod, blocks interaction, and
    // after 1 second sets OfficerWarnJerrod.
    if(ParserValues.getCondition("JerrodOnGrass"))
    {
      m_kGameManager.Sound.playSfx("PoliceOfficerWhistles", false, 0.35f);
      GameData.preventInteraction(true);
      Tools.lookAtTarget(m_kTransform, m_kGameManager.Jerrod.Transform);
      yield return new WaitForSeconds(1.0f);
      ParserValues.addCondition("OfficerWarnJerrod", true);
    }
    else
    {
      StartCoroutine(startMoveWithWaypoints());
    }
  }

  public void resume()
  {
    m_bIsTalking = false;
    // Unlocks the tiles under its feet so pathing can pass through again, then resumes the paused
    // movement.
    m_kGameManager.AStarMouseMovement.lockTiles(footRect(), false);
    m_kMovement.resume();
  }
}
