/*
 * Stops all sounds as soon as the scene wakes and otherwise hands update, spawning and speech to
 * the Scene base class. Events, item use and commands change nothing, walk directions pass through
 * unchanged and no floor colour triggers a fixed walk target.
 */
using UnityEngine;

public class Scene55 : Scene
{
    public Scene55()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        // Runs after base.Awake(), so anything the base starts playing is stopped as well.
        m_kGameManager.Sound.stop();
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
    /// When m_bSpawnNpcs is set, each queued NPC is spawned at the target position matching its
    /// running index, so the key order and the position list must line up; the NPC timer is stopped
    /// after every spawn.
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
        if (sEvent == "SpeakToCaptain")
        {
        }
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
