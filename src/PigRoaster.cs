/*
 * Places a stationary pig roaster at an inspector-set HD pixel spawn point and registers it as NPC
 * 1. It faces diagonally, locks its foot tiles and plays its breathing idle. Its collision rect is
 * empty.
 */
using UnityEngine;

public class PigRoaster : NPC
{
  public  Vector2 m_kSpawnpoint = new Vector2(0, 0);

  protected override void Awake()
  {
    base.Awake();
    
    m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

    Tools.addNpc(1, gameObject);

    m_bCanSave = false;

    m_kDynamicObjects.updateScale();

    // The look point is one unit forward and one unit left of the roaster's position, so it faces
    // diagonally.
    Vector3 kLookPosition = m_kTransform.position + Vector3.forward + Vector3.left;
    Tools.lookAtPosition(m_kTransform, kLookPosition);
    m_kMovement.TargetPosition = kLookPosition;
    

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
}
