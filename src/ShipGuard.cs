/*
 * Places a seated guard at its spawn point facing down and registers it under key 0. Its idle
 * animation is SittingIdle and its speaking animation is SittingSpeakingFront. FixedUpdate is
 * empty, so no base per-tick behaviour runs.
 */
using UnityEngine;

public class ShipGuard : SittingNpc
{
  protected override void Awake()
  {
    base.Awake(); 
    m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

    m_bConversationFromDistance = true;

    Tools.lookDown(m_kTransform);
    Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, gameObject); 
    m_sIdleAnimation = "SittingIdle";
    m_kAnimation.initialize(m_sIdleAnimation, string.Empty, "SittingSpeakingFront", "SittingIdle");
  }

  protected override void FixedUpdate()
  {
  }
}
