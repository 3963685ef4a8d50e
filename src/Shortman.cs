/*
 * Runs Shortman, who starts at a random one of two hutch points and then keeps walking between
 * them with random pauses of 1 to 5.5 seconds. moveInFrontOfLivery waits until he stops, then
 * halts the wandering and walks him out through two livery points. moveIntoHutch brings him back
 * through the first livery point to hutch point 0 and restarts the wandering timer. Parser
 * conditions report where he is.
 */
using UnityEngine;
using System.Collections;

public class Shortman : NPC
{
  private Vector2[] m_akSpawningPoints = 
  {
    new Vector2(630, 415),
    new Vector2(980, 415)
  };

  private Vector2[] m_akOutsideLiveryPoints = 
  {
    new Vector2(740, 415),
    new Vector2(740, 300)
  };

  private float m_fMoveInHutchTime;
  private Timer m_kMoveInHutchTimer = new Timer();
  private bool m_bMoveInFrontOfLivery;
  private bool m_bIsMoving;

  protected override void Awake()
  {
    base.Awake();    
    ParserValues.addCondition("ShortManInHutch");
    m_bCanSave = false;

    // Yields 0 or 1. moveInsideLivery increments the index first, so he immediately walks to the
    // other point. For example, spawning at 0 walks to 1.
    m_nSpawnedIndex = Random.Range(0, 2);
    m_kTransform.position = Calculator.HdPixelToUnity(m_akSpawningPoints[m_nSpawnedIndex]);

    Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, gameObject);

    m_bConversationFromDistance = true;
    m_bCanSave = false;

    m_kAnimation.initialize(m_kMovement, m_bIsFemale);

    StartCoroutine(moveInsideLivery());

    m_kAnimation.MeshNode.animation.Play("BreathA");
  }

  protected override void FixedUpdate()
  {
    // Move shortman around, if he is inside the livery
    if(!m_bIsMoving && m_kMoveInHutchTimer.IsRunning && m_kMoveInHutchTimer.timeElapsedInSeconds() > m_fMoveInHutchTime)
    {
      m_kMoveInHutchTimer.stop();
      StartCoroutine(moveInsideLivery());
    }

    // Set when moveInFrontOfLivery was called mid-walk. Each tick restarts it until the walk ends,
    // and then it clears the flag.
    if(m_bMoveInFrontOfLivery)
    {
      StartCoroutine(moveInFrontOfLivery());
    }
  }

  private IEnumerator moveInsideLivery()
  {
    m_nSpawnedIndex = (m_nSpawnedIndex + 1) % 2;
    m_bIsMoving     = true;    

    yield return StartCoroutine(m_kMovement.moveToHd(m_akSpawningPoints[m_nSpawnedIndex]));
    m_bIsMoving = false;

    // Float overload, so any pause from 1.0 to 5.5 seconds.
    m_fMoveInHutchTime = Random.Range(1.0f, 5.5f);
    m_kMoveInHutchTimer.start();
  }

  public IEnumerator moveIntoHutch()
  {
    ParserValues.addCondition("ShortManGoInside");

    Vector2 kTargetPoint = m_akOutsideLiveryPoints[0];

    ParserValues.addCondition("ShortManInHutch");

    yield return StartCoroutine(m_kMovement.moveToHd(kTargetPoint));

    yield return StartCoroutine(m_kMovement.moveToHd(m_akSpawningPoints[0]));

    ParserValues.removeCondition("ShortManGoInside");
    // Resumes the hutch wandering once he is back at hutch point 0.
    m_kMoveInHutchTimer.start();
  }

  public IEnumerator moveInFrontOfLivery()
  {
    if(m_bIsMoving)
    {
      m_bMoveInFrontOfLivery = true;
      yield break;
    }

    // Stopping the timer keeps FixedUpdate from starting a hutch walk while he is outside.
    m_kMoveInHutchTimer.stop();
    m_bMoveInFrontOfLivery = false;
    
    int nOutsideLiveryWaypoint = 0;
        
    yield return StartCoroutine(m_kMovement.moveToHd(m_akOutsideLiveryPoints[nOutsideLiveryWaypoint]));

    nOutsideLiveryWaypoint++;
    yield return StartCoroutine(m_kMovement.moveToHd(m_akOutsideLiveryPoints[nOutsideLiveryWaypoint]));
    
    ParserValues.addCondition("ShortManInHutch", false);
    ParserValues.addCondition("ShortManArrivedOutside");
  }
}
