/*
 * Places a pig at its spawn point with a zero Z offset and always reports it as usable. spawn is
 * empty, and its collision and foot rects are empty.
 */
using UnityEngine;

public class Pig : Animal
{
  protected override void Awake()
  {
    base.Awake(); 

    m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
    m_kDynamicObjects.offsetZ(0.0f);
  }

  protected override void FixedUpdate()
  {
    base.FixedUpdate();
  }

  protected override void spawn()
  {    
  }

  public override Rect hoverRect()
  {
    Rect kHoverRect = base.hoverRect();
    // Keeps the base hover rect's position but shrinks its height to a quarter, for example 200 to
    // 50.
    kHoverRect.height *= 0.25f;

    return kHoverRect;
  }

  public override Rect collisionRect()
  {
    return new Rect();
  }

  public override Rect footRect()
  {
    return new Rect();
  }

  public override bool isUsable()
  {
    return true;
  }
}
