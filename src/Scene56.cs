/*
 * Hands awake, update, spawning and speech to the Scene base class; events, item use and commands
 * do nothing, walk directions pass through unchanged and no floor colour redirects Jerrod.
 */
using UnityEngine;

public class Scene56 : Scene
{
    public Scene56()
    {

    }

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
    /// Returns at once when m_bSpawnNpcs is false; otherwise the n-th queued NPC key takes the n-th
    /// target position, and the NPC timer is stopped after each spawn.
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
