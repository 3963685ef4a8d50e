/*
 * Configures an ox with a faster walk and slow turning. Its mesh renderer can be hidden, which
 * also removes its hover area. It stays usable until the AnimalsDrank condition is set. spawn is
 * empty and its collision and foot rects are empty.
 */
using UnityEngine;

public class Oxen : Animal
{
  public GameObject m_kMesh = null;

  protected override void Awake()
  {
    base.Awake();   

    m_kMovement.Speed = 12.0f;
    // Enable the animations    
    m_kAnimation.initialize("OxIdle", "OxWalk", "", "");
    // The walk animation plays at double speed in every loaded level except 120.
    if(Application.loadedLevel != 120)
    {  
      m_kAnimation.speedFor(2.0f, "OxWalk");
    }
    m_kDynamicObjects.changeSize(1f, 1f);
    m_kMovement.RotationSpeed = 0.002f;
  }

  protected override void FixedUpdate()
  {
    base.FixedUpdate();
  }

  protected override void spawn()
  {    
  }

  public void hide()
  {
    m_kMesh.renderer.enabled = false;
  }

  public void show()
  {
    m_kMesh.renderer.enabled = true;
  }

  public override Rect hoverRect()
  {
    // An empty rect gives no hover while the mesh is hidden and in levels 119 and 120. Otherwise a
    // fixed HD rect is converted to screen space.
    if(!m_kMesh.renderer.enabled || Application.loadedLevel == 119 || Application.loadedLevel == 120)
    {
      return new Rect();
    }

    return Calculator.HdRectToScreenRect(new Rect(260.0f, 460.0f, 450.0f, 225.0f));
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
    return !ParserValues.getCondition("AnimalsDrank");
  }
}
