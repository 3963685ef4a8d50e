/*
 * Holds a clip object and otherwise passes awake, update, NPC spawning and speech to the Scene
 * base class, leaving events, item use and commands without effect. Walking keeps the given
 * direction, and no floor colour sends Jerrod to a fixed position.
 */
using UnityEngine;

public class Scene53 : Scene
{
    public UseObject m_kClip = null;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    /// <summary>
    /// Pairs each queued NPC with the target position at the same running index, so the position
    /// list must follow the order in which the keys are enumerated; the NPC timer is stopped once
    /// for each NPC spawned.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
        if (!m_bSpawnNpcs) return;
        int nIndex = 0;
        foreach (int nNpcId in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(nNpcId, m_akQueueNpcs[nNpcId], m_afQueueTargetPositions[nIndex]);
            m_kNpcTimer.stop();
            nIndex += 1;
        }
    }

    public override void startEvent(string sEvent)
    {
        
    }

    public override void useItemWith(string sItem, string sObject)
    {
       
    }
  
    public override void use(string sCommand)
    {

    }

    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}
