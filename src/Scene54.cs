/*
 * Passes awake, update, spawning and speech to the Scene base class, does nothing on events, item
 * use or commands, keeps any walk direction and never redirects Jerrod to a fixed position.
 */
using UnityEngine;

public class Scene54 : Scene
{
    private int m_nSpeakToCaptain = 0;

    public Scene54()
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
    /// Spawns nothing unless m_bSpawnNpcs is set; otherwise each queued NPC gets the target
    /// position at its running index, e.g. the second key takes m_afQueueTargetPositions[1], and
    /// the NPC timer is stopped after each spawn.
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
