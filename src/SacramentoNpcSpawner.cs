/*
 * Spawns background NPCs from the NPCSpawner prefab list. The first spawn comes 2 seconds after
 * Start, and later spawns come every 6 to 9 seconds. Two dictionaries keyed by prefab name track
 * which prefab indices and which height lanes are in use, so each prefab and each lane holds at
 * most one NPC at a time. removeNpc frees an entry and restarts the timer. loadNpc fills the
 * dictionaries from saved values.
 */
using UnityEngine;
using System.Collections.Generic;

public class SacramentoNpcSpawner : MonoBehaviour
{
  public float[] m_afSpawnHeight;
  private Dictionary<string, int> ms_nSpawnedNpcs = new Dictionary<string, int>();
  private Dictionary<string, int> ms_nNpcHeights = new Dictionary<string, int>();
  private Timer m_kSpawnTimer = new Timer();
  private float m_fSpawnTime;
  private int m_nNpcCount;
  private NPCSpawner m_kNpcSpawner = null;

  private void Start()
  {
    m_fSpawnTime = 2.0f;
    m_kNpcSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
    m_nNpcCount = m_kNpcSpawner.m_akNPCPrefabs.Length;

    m_kSpawnTimer.start();
  }

  private void Update()
  {
    if(m_kSpawnTimer.IsRunning && m_kSpawnTimer.timeElapsedInSeconds() >= m_fSpawnTime)
    {
      // Tries up to 50 random prefab indices to find one not in use. If all tries fail, the timer
      // restarts with the current spawn time and it tries again later.
      int nTryCount = 50;
      int nNpcIndex = 0;
      do
      {
        nNpcIndex = Random.Range(0, m_nNpcCount);
        if(!ms_nSpawnedNpcs.ContainsValue(nNpcIndex))
        {
          break;
        }
        nTryCount--;
      }       
      while(nTryCount > 0);

      if(nTryCount <= 0)
      {
        m_kSpawnTimer.start();
        return;
      }
      
      // Integer overload, so the next delay is 6 to 9 whole seconds.
      m_fSpawnTime = Random.Range(6, 10);
      spawn(nNpcIndex);      
      m_kSpawnTimer.start();
    }
  }

  private void spawn(int nIndex)
  {
    string sNpcName = m_kNpcSpawner.m_akNPCPrefabs[nIndex].name;

    // Tries up to 50 times to find a free height lane. If none is found, nothing is recorded or
    // spawned.
    int nTryCount = 50;
    int nHeightIndex = 0;
    do
    {
      nHeightIndex = Random.Range(0, m_afSpawnHeight.Length);
      if(!ms_nNpcHeights.ContainsValue(nHeightIndex))
      {
        break;
      }
      nTryCount--;
    }    
    while(nTryCount > 0);

    if(nTryCount == 0)
    {
      return;
    }

    // Dictionary.Add throws if the name is already a key.
    ms_nSpawnedNpcs.Add(sNpcName, nIndex);
    ms_nNpcHeights.Add(sNpcName, nHeightIndex);

    Vector2[] akSpawnpoint = {
      new Vector2(-100, m_afSpawnHeight[nHeightIndex]),
      new Vector2(2020, m_afSpawnHeight[nHeightIndex])
    };

    // Random.Range(0, 2) yields 0 or 1, matching the two entries of akSpawnpoint at x -100 and x
    // 2020.
    m_kNpcSpawner.spawn<SacramentoNpc>(nIndex, Random.Range(0, 2), false, akSpawnpoint, new Vector2[0]); 
  }

  public void removeNpc(string sNpc)
  {
    ms_nNpcHeights.Remove(sNpc);
    ms_nSpawnedNpcs.Remove(sNpc);
    // Restarts the timer so the next spawn counts from the removal.
    m_kSpawnTimer.start();
  }

  public void loadNpc(string sName, int nKey, float fHeight)
  {
    ms_nSpawnedNpcs.Add(sName, nKey);

    for(int i = 0; i < m_afSpawnHeight.Length; ++i)
    {
      // The lane is matched by exact float equality with a configured height. If nothing matches,
      // the name stays in ms_nSpawnedNpcs without a height entry and an error is logged.
      if(m_afSpawnHeight[i] == fHeight)
      {
        ms_nNpcHeights.Add(sName, i);
        return;
      }
    }

    Debug.LogError("Couldnt load height!!");
  }
}
