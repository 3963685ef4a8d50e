/*
 * Background crowd NPC created by SacramentoNpcSpawner. Its hover, foot and collision rects are
 * all empty, so it cannot be hovered and locks no tiles.
 */
using UnityEngine;

public class SacramentoNpc : NPC
{
  protected override void Awake()
  {
    base.Awake();
  }

  protected override void FixedUpdate()
  {
    base.FixedUpdate();
  }

  public override Rect hoverRect()
  {
    return new Rect();
  }

  public override Rect footRect()
  {
    return new Rect();
  }

  public override Rect collisionRect()
  {
    return new Rect();
  }
}
