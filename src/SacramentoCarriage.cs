/*
 * Moves a coach along hard-coded HD pixel routes. driveToSuttersFort plays the looping Coach
 * sound, drives off past x -100, sets the AfterScene72 city condition and changes to scene 76.
 * deliverJerrod stops at (1060,300), places Jerrod just below after 3 seconds, re-enables
 * interaction and drives off before dying. FixedUpdate is empty, so no base per-tick behaviour
 * runs.
 */
using UnityEngine;
using System.Collections;

public class SacramentoCarriage : NPC
{
  public Vector2 m_kSpawnpoint = new Vector2(0, 0);
  private bool   m_bDeliveredJerrod = false;

  protected override void Awake()
  {
    base.Awake();

    // The inspector spawn point is only applied in loaded level 72.
    if(Application.loadedLevel == 72)
    {
      m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
    }

    m_kMovement.Speed = 16.0f;
  }

  protected override void FixedUpdate()
  {
  }

  public IEnumerator driveToSuttersFort()
  {
    m_kGameManager.Sound.playSfx("Coach", true, 0.5f);

    yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(1060, 386)));
    yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(658, 341)));
    yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(-100, 341)));
    ParserValues.addCityCondition("AfterScene72");
    m_kGameManager.changeScene(76);
  }

  public IEnumerator deliverJerrod(bool bLeft)
  {
    yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(1060, 300)));

    yield return new WaitForSeconds(3.0f);

    // Put Jerrod into city
    m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1060, 330)));

    yield return new WaitForSeconds(0.5f);

    GameData.preventInteraction(false);
    // Drives to x 2250 when bLeft is true, and to x -150 otherwise. Both are beyond the visible
    // 1920 HD width.
    if(bLeft)
    {
      yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(2250, 300)));
    }
    else
    {
      yield return StartCoroutine(m_kMovement.moveToHd(new Vector2(-150, 300)));
    }

    die();
  }

  public bool DeliveredJerrod
  {
    get
    {
      return m_bDeliveredJerrod;
    }
  }
}
