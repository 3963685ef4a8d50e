/*
 * Sets up a stationary ox seller at an inspector-set HD pixel spawn point. It faces right, is
 * registered as NPC 0, and plays its breathing idle. Its foot tiles are locked in the A* grid and
 * its collision rect is empty.
 */
using UnityEngine;

public class Oxseller : NPC
{
  public  Vector2 m_kSpawnpoint = new Vector2(0, 0);

  protected override void Awake()
  {
    base.Awake();

    m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
    
    m_bCanSave = false;

    Tools.lookRight(m_kTransform);
    Tools.addNpc(0, gameObject);

    m_kDynamicObjects.updateScale();
    // Locks the foot tiles so mouse pathfinding routes around the seller.
    m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);
    m_kAnimation.MeshNode.animation.Play("BreathA");
  }

  protected override void FixedUpdate()
  {
    base.FixedUpdate();
  }

  public override Rect collisionRect()
  {
    return new Rect();
  }

  public override bool IsTalking
  {
    get
    {
      return m_bIsTalking;
    }
    set
    {
      if(!value && !m_kMovement.Paused)
      {
      }
      m_bIsTalking = value;
    }
  }  
}
