/*
 * Static registry that maps conversation ids to NPC names and marks which NPCs are talking.
 * initialize must run first, because every other member reads the dictionary or the manager it
 * sets up. An NPC may be listed under several ids, so its IsTalking flag is cleared only when its
 * last id is removed.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Conversation
{
	private static Dictionary<string,string> m_akNpc;	
	private static GameManager m_kGameManager;
	private static bool m_bIsRunning = false;


	#region Public Functions
	
	public static void initialize(GameManager kGameManager)
	{
		m_akNpc = new Dictionary<string, string>();
		m_bIsRunning = false;

		m_kGameManager = kGameManager;
	}

	public static void addNpc(string sNpc, string sId)
	{
		// A duplicate id is ignored, so the first NPC registered under it stays; NPCs whose
		// CanTalk is false are never added.
		if (m_akNpc.ContainsKey(sId))
		{
			return;
		}

        NPC kNpc = m_kGameManager.NPCSpawner.npc(sNpc);
        if (kNpc.CanTalk)
        {
            m_akNpc.Add(sId, sNpc);
        }		
	}

	public static bool contains(string sId)
	{
		return m_akNpc.ContainsKey (sId);
	}
	
	public static string getNpcFromId(string sId)
	{		
		if(!m_akNpc.ContainsKey(sId))
		{
			return string.Empty;
		}
		
		return m_akNpc[sId];
	}
	
	public static bool isNpcTalking(string sName)
	{
		if (m_akNpc.ContainsValue(sName))
		{
			return true;
		}
		
		return false;
	}

	public static void removeNpc(string sName)
	{
		// Keys are copied first because removing entries while enumerating the dictionary itself
		// would throw.
		List<string> asKeys = new List<string>(m_akNpc.Keys);
		foreach(string key in asKeys)
		{
			if (m_akNpc[key] == sName)
			{
				m_akNpc.Remove(key);
			}
		}
	}

	public static void keepNpcIds(List<string> asIds)
	{
		// Ids are collected before removal for the same reason: the dictionary cannot change
		// during its own enumeration.
		List<string> asRemoveIds = new List<string>();
		foreach(string id in m_akNpc.Keys)
		{
			if (!asIds.Contains(id))
			{
				asRemoveIds.Add(id);
			}
		}

		for (int i = 0; i < asRemoveIds.Count; i++)
		{
			m_akNpc.Remove(asRemoveIds[i]);
		}
	}

    public static void start(List<string> asIds)
    {
        m_bIsRunning = true;
        keepNpcIds(asIds);

        List<string> asNpcNames = new List<string>();

        foreach (string sKey in m_akNpc.Keys)
        {
            // Each distinct NPC is looked up once, even when several ids point to it.
            if (asNpcNames.Contains(m_akNpc[sKey]))
            {
                continue;
            }
            asNpcNames.Add(m_akNpc[sKey]);

            NPC kNpc = m_kGameManager.NPCSpawner.npc(m_akNpc[sKey]);
            kNpc.IsTalking = true;
        }
    }

	private static void lookToJerrod(string sNpc)
	{
		GameObject kNpc = m_kGameManager.NPCSpawner.npcObject(sNpc);
		
		if (kNpc == null)
		{
			return;
		}
		
		NPC kActualNPC = (NPC)kNpc.GetComponent(typeof(NPC));
		kActualNPC.Movement.lookAt(m_kGameManager.Jerrod.getRealPosition());
   }

	public static void startWith(params string[] asNpc)
	{
		List<string> asNpcNames = m_kGameManager.NPCSpawner.getNpcNames();
		Tools.removeNpcConditionsExcept(asNpcNames, asNpc);
		
		// Runs between removing and restoring conditions, so the parsed command sees conditions
		// only for the NPCs in asNpc.
		m_kGameManager.ParserInput.parse("speak boy");
		Tools.addNpcConditions(asNpcNames);
	}

	public static void remove(string sId)
	{

		string sNpc = string.Empty;
		
		if (m_akNpc.ContainsKey(sId))
		{
			sNpc = m_akNpc[sId];
			m_akNpc.Remove(sId);
		}				

		// IsTalking is cleared only when no other id still maps to this NPC; an unknown id leaves
		// sNpc empty and changes nothing.
		if ( !m_akNpc.ContainsValue(sNpc)  && sNpc != string.Empty)
		{
            NPC kNpc = m_kGameManager.NPCSpawner.npc(sNpc);
            kNpc.IsTalking = false;
        }
	}

	#endregion

	#region Properties

	static public bool IsRunning
	{
		get
		{
			return m_bIsRunning;
		}
		set
		{
			m_bIsRunning = value;
		}
	}

	#endregion
	
}
