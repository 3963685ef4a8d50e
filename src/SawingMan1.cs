/*
 * Sets up a non-talking NPC that loops the Sawing1 animation. It allows conversation from a
 * distance, is registered under key 0 and has an empty collision rect.
 */
using UnityEngine;

public class SawingMan1 : NPC
{
  public  Vector2 m_kSpawnpoint = new Vector2(0, 0);

  protected override void Awake()
  {
    base.Awake();   
    m_bCanTalk = false;
    m_bConversationFromDistance = true;
    m_bCanSave = false;

    // Enable the animations    
    m_kAnimation.initialize("Sawing1", string.Empty, string.Empty, string.Empty);

    Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, gameObject);
    m_kAnimation.MeshNode.animation.Play("Sawing1");
  }

  public override Rect collisionRect()
  {
    return new Rect();
  }

  protected override void FixedUpdate()
  {
    base.FixedUpdate();
  }
}
