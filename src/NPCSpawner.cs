/*
 * Keeps a registry of live characters keyed by integer. Prefabs come from m_akNPCPrefabs at the
 * same index; each new character is given its spawn points and waypoints and started with spawn,
 * or with load for saved data. Scripted characters add themselves to NPCs under fixed keys, and
 * NPC.die removes entries through clear. The query methods walk the registry for positions, names
 * and save data. Several of them skip characters whose CanWalk or CanSave is false, keeping
 * scripted characters out of saves. initialize must run before any method that reads the game
 * manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// Spawns autonoumous npc characters
public class NPCSpawner : MonoBehaviour 
{
	/// <summary>
	/// The prefab index also serves as the registry key.
	/// </summary>
	public GameObject[] m_akNPCPrefabs;
	
	/// <summary>
	/// Keys of characters that register themselves: LeonardBHuge takes 4, the key Scene3 reads; the
	/// others lie above every spawner range and every literal key (0 to 6).
	/// </summary>
	public enum NPCTypes
	{
		LeonardBHuge = 4,
		Louise = 20,
		MachineMan = 21,
		ManAtTable = 22,
		ManFloor = 23,
		Man11 = 24,
		ManInCamp2 = 25,
		ManInCamp3 = 26,
		ManSittingOnLog = 27,
		Miner = 28
	}
	
	/// <summary>
	/// Holds one character per key; a spawn under a key already in use only logs. Entries whose
	/// object was destroyed compare equal to null and are skipped by most queries.
	/// </summary>
	private Dictionary<int, GameObject> m_akNPCs = new Dictionary<int, GameObject>();	
	
	private GameManager m_kGameManager;
	
	public void Awake()
	{
	}
	
	public void Update()
	{
	}
	
	public void initialize(GameManager kGameManager)
	{
		m_kGameManager = kGameManager;
	}	
	
	/// <summary>
	/// Uses points supplied by the caller instead of the scene's, and starts at the given spawn
	/// index.
	/// </summary>
	public void spawn<ObjectType>(int nIndex, int nSpawnIndex, bool bCanLeaveAtSpawnedPoint, Vector2[] akSpawnpoints, Vector2[] akWaypoints) where ObjectType : NPC
	{       
        if (m_akNPCs.ContainsKey(nIndex)) {
            Debug.Log("KEY EXIST: " + nIndex);
            return;
        }	
        		
      	GameObject kNPCObject = (GameObject) Instantiate(m_akNPCPrefabs[nIndex]);
		
		m_akNPCs.Add(nIndex, kNPCObject);	
       	
        ObjectType kNPC = (ObjectType) m_akNPCs[nIndex].GetComponent(typeof(ObjectType));	
		
		kNPC.SpawnPoints = akSpawnpoints;
		
		kNPC.Waypoints = akWaypoints;
		
       	kNPC.spawn(nSpawnIndex, bCanLeaveAtSpawnedPoint);
    }	
	
	public void spawn<ObjectType>(int nIndex) where ObjectType : NPC
	{       
        if (m_akNPCs.ContainsKey(nIndex)) {
            Debug.Log("KEY EXIST: " + nIndex);
            return;
        }	
        		
		// A prefab index past the array end logs an error and spawns nothing.
		if (nIndex >= m_akNPCPrefabs.Length) {
			Debug.LogError("Index " + nIndex + " to spawn npc from prefab out of range!");
            return;
        }

        // The character appears at a parking spot; NPC.spawn then moves it off screen beside its
        // entry point.
        GameObject kNPCObject = (GameObject) Instantiate(m_akNPCPrefabs[nIndex], new Vector3(0, -20, -20), Quaternion.LookRotation(Vector3.forward));
		
		m_akNPCs.Add(nIndex, kNPCObject);	
       	
        ObjectType kNPC = (ObjectType) m_akNPCs[nIndex].GetComponent(typeof(ObjectType));	
		
		kNPC.SpawnPoints = m_kGameManager.Scene.getSpawnpoints(nIndex);
		
		kNPC.Waypoints = m_kGameManager.Scene.getWaypoints(nIndex);
		
       	kNPC.spawn();
    }	
	
	/// <summary>
	/// Only instantiates and registers the object; no points are assigned and spawn is not called.
	/// </summary>
	public void spawnSpecialNpc<ObjectType>(int nIndex) where ObjectType : NPC
	{   
        if (m_akNPCs.ContainsKey(nIndex)) {
            Debug.Log("KEY EXIST: " + nIndex);
            return;
        }	
        		
      	GameObject kNPCObject = (GameObject) Instantiate(m_akNPCPrefabs[nIndex]);
		
		m_akNPCs.Add(nIndex, kNPCObject);	
    }
	
	public void spawnWithPosition<ObjectType>(int nIndex, float[] afPosition, float[] afTargetPosition) where ObjectType : NPC
	{
		// Restores with spawn index 0.
		spawnWithPosition<ObjectType>(nIndex, afPosition, afTargetPosition, 0);
	}
	
	public void spawnWithPosition<ObjectType>(int nIndex, float[] afPosition, float[] afTargetPosition, int nSpawnIndex) where ObjectType : NPC
	{
		// The saved target is turned into pixels because NPC.load expects pixels and converts them
		// back.
		Vector2 kTargetPosition = Calculator.UnityToPixel(new Vector3(afTargetPosition[0], afTargetPosition[1], afTargetPosition[2]));
		
		Vector3 kPosition = new Vector3(afPosition[0], afPosition[1], afPosition[2]);
	
      	GameObject kNPCObject = (GameObject) Instantiate(m_akNPCPrefabs[nIndex]);
		// The clone suffix is stripped before registration so name lookups match.
		kNPCObject.name = Tools.getNameFromClone(kNPCObject.name);	
		
		m_akNPCs.Add(nIndex, kNPCObject);			
        		
       	ObjectType kNPC = (ObjectType) m_akNPCs[nIndex].GetComponent(typeof(ObjectType));	
		
		// When the prefab lacks the requested component, the object is destroyed and nothing is
		// started.
		if (kNPC == null) {
			Debug.Log("NPC IS NULL!!");
			Destroy(kNPCObject);
			return;
		}
		
		kNPC.SpawnPoints = m_kGameManager.Scene.getSpawnpoints(nIndex);
		
		kNPC.Waypoints = m_kGameManager.Scene.getWaypoints(nIndex);

       	kNPC.load(kPosition, kTargetPosition, nSpawnIndex);
	}
	
	public void spawnRandomNpc<ObjectType>(int nStartIndex) where ObjectType : NPC
	{           	
		// The int Range excludes its upper bound, so any prefab from nStartIndex to the last can
		// be drawn.
		int nRandomIndex = UnityEngine.Random.Range(nStartIndex, m_akNPCPrefabs.Length);

		spawn<ObjectType>(nRandomIndex);
	}
	
	/// <summary>
	/// Collects the saved targets of saveable walking characters.
	/// </summary>
	public List<float[]> npcTargetPositions()
	{
		List<float[]> akTargetPositions = new List<float[]>();
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			NPC kNPC = (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));
			
			if (kNPC.CanWalk == false || kNPC.CanSave == false) {
				continue;	
			}
			
			akTargetPositions.Add(kNPC.targetPosition());
		}
		
		return akTargetPositions;
	}
	
	/// <summary>
	/// Uses the same filters and dictionary order as npcTargetPositions, so saved targets and spawn
	/// indices pair up.
	/// </summary>
	public List<int> npcSpawnPositions()
	{
		List<int> akSpawnPositions = new List<int>();
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			NPC kNPC = (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));
			
			if (kNPC.CanWalk == false || kNPC.CanSave == false) {
				continue;	
			}
			
			akSpawnPositions.Add(kNPC.spawnedIndex());
		}
		
		return akSpawnPositions;
	}
	
	/// <summary>
	/// Distances in HD pixels from the player, keyed by object name.
	/// </summary>
	public Dictionary<string, float> distancesToPlayer()
	{
		Dictionary<string, float> akDistances = new Dictionary<string, float>();		
		
		Vector3 kPlayerPosition = (Vector3) m_kGameManager.Jerrod.getHdPosition();
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex].gameObject == null) {
				continue;
			}
			
			NPC kNPC = (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));
			
			float fDistance = Vector2.Distance(kPlayerPosition, kNPC.getHdPosition());
			
			string sName = m_akNPCs[nIndex].name;
			
			akDistances.Add(sName, fDistance);
		}
		
		return akDistances;
	}
	
	/// <summary>
	/// Maps each position to its foot rectangle.
	/// </summary>
	public Dictionary<Vector3, Rect> npcPositionsAndFootRects()
	{	
		Dictionary<Vector3, Rect> akPositions = new Dictionary<Vector3, Rect>();		
				
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			NPC kNPC = (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));
			
			Vector3 kPosition = kNPC.position();
						
			Rect kFootRect = kNPC.footRect();
			
			// Keyed by position; a second character at the exact same spot is skipped.
			if (!akPositions.ContainsKey(kPosition))
				akPositions.Add(kPosition, kFootRect);
		} 
				
		return akPositions;
	}
	
	/// <summary>
	/// True while any entry remains, including entries whose object has been destroyed.
	/// </summary>
	public bool isNpcAlive()
	{
		if (m_akNPCs.Count > 0) {
			return true;	
		}
		
		return false;
	}
	
	/// <summary>
	/// Finds the key by object reference. If no entry matches, Remove is called with -1.
	/// </summary>
	public void clear(GameObject kNpc)
	{          
		int nIndex = -1;
		
		foreach (int n in m_akNPCs.Keys) {
			if (m_akNPCs[n] == kNpc) {
				nIndex = n;	
			}
		
		}
      	m_akNPCs.Remove(nIndex);
    }
	
	/// <summary>
	/// Both clear methods only empty the registry; the objects themselves are not destroyed.
	/// </summary>
	public void clear()
	{          
      	m_akNPCs.Clear();
    }	
	
	public void stopAnimations()
	{
	}
	
	public void resumeAnimations()
	{
	}
		
	public void clearWithParserValues()
	{
		m_akNPCs.Clear();
	}
	
	public Dictionary<string, Vector3> npcsAndPositions()
	{
		Dictionary<string, Vector3> akNpcs = new Dictionary<string, Vector3>();	
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex].gameObject == null) {
				continue;
			}
			
			string sName = m_akNPCs[nIndex].name;
			
			akNpcs.Add(sName, m_akNPCs[nIndex].transform.position);
		}
		
		return akNpcs;
	}
	
	/// <summary>
	/// Saved positions keyed by registry index, with the same filters as the other save lists.
	/// </summary>
	public Dictionary<int, float[]> npcIndexAndPositions()
	{
		Dictionary<int, float[]> akNpcs = new Dictionary<int, float[]>();		
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			NPC kNpc = (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));
			
			if (kNpc.CanWalk == false || kNpc.CanSave == false) {
				continue;	
			}

			float[] afPosition = new float[3];
			
			afPosition[0] = kNpc.getRealPosition().x;
			
			afPosition[1] = kNpc.getRealPosition().y;
			
			afPosition[2] = kNpc.getRealPosition().z;
			
			akNpcs.Add(nIndex, afPosition);
		}
		
		return akNpcs;
	}
	
	/// <summary>
	/// The array is sized to the full count, so skipped null entries leave zero vectors at the end.
	/// </summary>
	public Vector3[] npcPositions()
	{
		Vector3[] akPositions = new Vector3[m_akNPCs.Count];
		
		int nCounter = 0;
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			akPositions[nCounter] = m_akNPCs[nIndex].transform.position;
			
			nCounter++;
		}
		
		return akPositions;
	}
	
	/// <summary>
	/// The index must be registered, because the dictionary indexer throws for a missing key.
	/// </summary>
	public Vector3 npcPosition(int nIndex)
	{
		if (m_akNPCs[nIndex].gameObject == null) {
			return Vector3.zero;
		}
		return (Vector3) m_akNPCs[nIndex].transform.position;
	}
	
	/// <summary>
	/// Returns the first registered character whose object name equals sName, or null if none does.
	/// </summary>
	public NPC npc(string sName)
	{
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			string sNpcName = m_akNPCs[nIndex].name;
			
			if (sName == sNpcName) {
				return (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));	
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns -1 when no registered object has this name.
	/// </summary>
	public int npcIndex(string sName)
	{
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			if (sName == m_akNPCs[nIndex].name) {
				return nIndex;
			}
		}
		
		return -1;
	}
	
	public GameObject npcObject(string sName)
	{
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			if (m_akNPCs[nIndex].name == sName) {
				return m_akNPCs[nIndex];	
			}
		}	
		
		return null;	
	}
	
	public List<string> getNpcNames()
	{
		List<string> akNpcNames = new List<string>();
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			akNpcNames.Add(m_akNPCs[nIndex].name);	
		}
		
		return akNpcNames;
	}
	
	/// <summary>
	/// The array is sized to the full count, so skipped entries leave null slots at the end.
	/// </summary>
	public NPC[] npcs()
	{
		int nNpcCount = 0;
		
		NPC[] akNpcs = new NPC[m_akNPCs.Count];
		
		foreach (int nIndex in m_akNPCs.Keys) {
			if (m_akNPCs[nIndex] == null) {
				continue;
			}
			
			akNpcs[nNpcCount] = (NPC) m_akNPCs[nIndex].GetComponent(typeof(NPC));	
			
			nNpcCount++;
		}
		
		return akNpcs;
	}
	
	/// <summary>
	/// Returns the live dictionary, so the scripted characters can add themselves to it directly.
	/// </summary>
	public Dictionary<int, GameObject> NPCs
	{
		get {
			return m_akNPCs;	
		}
	}
}
