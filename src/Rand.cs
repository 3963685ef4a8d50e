/*
 * Runs Rand, who waits behind a door for a random 2 to 6 seconds. He then walks through waypoints
 * 0 and 1 to the bar, goes behind it to waypoint 2, waits 2 seconds and walks back to his spawn
 * point, where the timer starts again. Each tick also checks whether Jerrod is within 100 HD
 * pixels. If so, and no message is visible, it marks RandReachedJerrod and RandAtBar.
 */
using UnityEngine;
using System.Collections;

public class Rand : NPC
{
  private Vector2 m_kSpawnpoint = new Vector2(1110, 605);

  private Vector2[] m_akBarWaypoints = 
  {
    new Vector2(1260, 605),
    new Vector2(1260, 515),
    new Vector2(600, 515)
  };

  private Timer m_kBehindDoorTimer = new Timer();
  private float m_fBehindDoorTime;
  /// <summary>
  /// Gates the door timer check. moveBehindBar clears it, and moveBehindDoor sets it again after
  /// returning.
  /// </summary>
  private bool m_bBehindDoor = true;

  protected override void Awake()
  {
    base.Awake();

    m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

    m_kBehindDoorTimer.start();
    // Integer overload, so the wait is 2 to 6 whole seconds.
    m_fBehindDoorTime = Random.Range(2, 7);

    ParserValues.addCondition("RandBehindDoor");

    m_bConversationFromDistance = true;

    m_bCanSave = false;

    Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, gameObject);

    m_kAnimation.MeshNode.animation.Play("BreathA");
  }

  protected override void FixedUpdate()
  {    
    if(m_bBehindDoor && m_kBehindDoorTimer.IsRunning && m_kBehindDoorTimer.timeElapsedInSeconds() > m_fBehindDoorTime)
    {
      m_kBehindDoorTimer.stop();
      ParserValues.addCondition("RandBehindDoor", false);     

      StartCoroutine(moveToBar());
    }

    // Both positions are converted to HD pixels, so the 100 threshold is in HD pixel units.
    float fDifference = Vector2.Distance(Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition()), Calculator.UnityToHd(m_kTransform.position));
    Debug.Log("Distance: " + fDifference);
    // Setting RandAtBar in the same step keeps this from firing again while that condition stays
    // set.
    if( fDifference < 100.0f && !ParserValues.getCondition("RandAtBar") && !m_kGameManager.MessageHandler.IsVisible)
    {
      ParserValues.addCondition("RandReachedJerrod");
      ParserValues.addCondition("RandAtBar");
    }
  }

  public void startWorking()
  {
    m_bIsTalking = false;
  }

  private IEnumerator moveToBar()
  {
    int nBarWaypoint = 0;
    // Move to door
    yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nBarWaypoint]));
    
    nBarWaypoint++;
    // Move to desk
    yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nBarWaypoint]));
    
    StartCoroutine(moveBehindBar());
  }

  public IEnumerator moveBehindDoor()
  {
    // Retraces from waypoint 1 to 0 and then to the spawn point, for example (1260,515), then
    // (1260,605), then (1110,605).
    int nBarWaypoint = 1;

    ParserValues.addCondition("RandWalkedBack");

    // Move to desk
    yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nBarWaypoint]));

    nBarWaypoint--;
    // Move to door
    yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nBarWaypoint]));

    // Move to door
    yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));

    ParserValues.addCondition("RandWalkedBack", false);   


    m_kBehindDoorTimer.start();
    m_bBehindDoor = true;
    m_fBehindDoorTime = Random.Range(2, 7);
  }

  private IEnumerator moveBehindBar()
  {
    // Clears the flag at the start so the door timer check in FixedUpdate stays off while Rand is
    // away.
    m_bBehindDoor = false;

    ParserValues.addCondition("RandBehindBar");

    int nBarWaypoint = 2;

    // Move to desk
    yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nBarWaypoint]));

    // Wait till we have completed telling location of Ma
    yield return new WaitForSeconds(2.0f);

    nBarWaypoint--;
    // Move to bar
    yield return StartCoroutine(m_kMovement.moveToHd(m_akBarWaypoints[nBarWaypoint]));

    // Waited on, so RandBehindBar is cleared only once he is back at the spawn point.
    yield return StartCoroutine(moveBehindDoor());

    ParserValues.addCondition("RandBehindBar", false);
  }
}
