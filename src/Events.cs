/*
 * Holds two static, duplicate-free queues of event names, one for the scene and one for the city,
 * and flushes them into the game manager's Scene or City startEvent. initalize must supply the
 * manager before any trigger call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Events
{
	private static List<string> m_asSceneEvents = new List<string>();
	private static List<string> m_asCityEvents  = new List<string>();
	/// <summary>
	/// Only initalize sets this back to true; triggering or clearing the lists does not, and the
	/// lists themselves are not emptied by initalize.
	/// </summary>
	private static bool m_bIsEmpty = false;
	private static GameManager m_kGameManager = null;

	public static void initalize(GameManager kGameManager)
	{
		m_bIsEmpty = true;
		m_kGameManager = kGameManager;
	}

	public static void addScene(string sEvent)
	{
		if (!m_asSceneEvents.Contains(sEvent))
		{
			m_bIsEmpty = false;
			m_asSceneEvents.Add(sEvent);
		}
	}

	public static void addCity(string sEvent)
	{
		if (!m_asCityEvents.Contains(sEvent))
		{
			m_asCityEvents.Add(sEvent);
		}
	}

	public static void triggerSceneEvents()
	{
		for (int i = 0; i < m_asSceneEvents.Count; i++)
		{
			m_kGameManager.Scene.startEvent(m_asSceneEvents[i]);
		}

		// Cleared after the loop, so a name can be queued again once it has been started.
		m_asSceneEvents.Clear();
	}

	public static void triggerCityEvents()
	{
		for (int i = 0; i < m_asCityEvents.Count; i++)
		{
			m_kGameManager.City.startEvent(m_asCityEvents[i]);
		}

		m_asCityEvents.Clear();
	}

	public static void triggerSceneEvent(string sEvent)
	{
		if (m_asSceneEvents.Contains(sEvent))
		{
			m_kGameManager.Scene.startEvent(sEvent);
			m_asSceneEvents.Remove(sEvent);
		}
	}

	public static void triggerCityEvent(string sEvent)
	{
		if (m_asSceneEvents.Contains(sEvent))
		{
		}
	}

	public static bool IsEmpty
	{
		get
		{
			return m_bIsEmpty;
		}
	}
}
