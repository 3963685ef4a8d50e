/*
 * Sets up a windy outdoor map scene. On load it turns on the map, loops the wind sound, fixes the
 * river coordinates at 21 east and 2 south, marks the mine as out of range and clears SuttersFort.
 * Update plays bird song on a random 8 to 13 second timer, and saved NPCs are respawned at their
 * stored target positions.
 */
using UnityEngine;

public class Scene190 : Scene
{

    private Timer m_kBirdSingingTimer = new Timer();
    private int m_nBirdSingingTime;

    public Scene190()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        m_bDrawMap = true;
        m_kGameManager.Sound.playMusic("Wind", 0.25f, true);

        GameData.AmericanRiverEastCoordinate = 21;
        GameData.AmericanRiverSouthCoordinate = 2;

        ParserValues.addCityCondition("MineOutOfRange");
        ParserValues.removeCityCondition("SuttersFort");

        m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
        m_kBirdSingingTimer.start();
    }

    protected override void Update()
    {
        base.Update();
        if (m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime)
        {
            float fVolume = UnityEngine.Random.Range(0.3f, 0.55f);
            m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);
            m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();

        }
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    /// <summary>
    /// Pairs each queued NPC key with a target position through a running counter, so the positions
    /// must be stored in the order the keys are enumerated; the NPC timer is stopped after each
    /// spawn.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
        if (m_bSpawnNpcs == false)
        {

            return;
        }

        int temp = 0;
        foreach (int i in m_akQueueNpcs.Keys)
        {
            int nIndex = i;
            m_kNPCSpawner.spawnWithPosition<NPC>(i,
                m_akQueueNpcs[i],
                m_afQueueTargetPositions[temp]);
            m_kNpcTimer.stop();
            temp = temp + 1;
        }
    }

    public override void startEvent(string sEvent)
    {
    }
}
