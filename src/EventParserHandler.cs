/*
 * Each frame while the game is running, drains text from an EventParser into the MessageHandler
 * and then fires queued scene events through Events. initialize must run before the first Update,
 * since Update reads the game manager and parser it sets.
 */
using UnityEngine;

public class EventParserHandler : MonoBehaviour
{
	EventParser m_kEventParser = null;
	GameManager m_kGameManager = null;
	MessageHandler m_kMessageHandler = null;

	public void Start()
	{
		m_kMessageHandler = (MessageHandler)GameObject.Find("MessageHandler").GetComponent(typeof(MessageHandler));
	}

	public void Update()
	{
		if (m_kGameManager.Gamestate == GameState.Running)
		{
			parse();
		}
	}

	void parse()
	{
		// With nothing parsed, queued scene events are also left waiting this frame.
		if (m_kEventParser.empty())
		{
			return;
		}

		string[,] akArray = m_kEventParser.text();

		if (akArray.GetLength(0) > 0)
		{
			m_kMessageHandler.addText(akArray);
		}

		if	(!Events.IsEmpty)
		{
			Events.triggerSceneEvents();
		}
	}

	public void initialize(GameManager kGameManager, TextAsset kSceneEventTextFile)
	{
		m_kGameManager = kGameManager;
		// The parser is created before the file checks, so it exists even when no scene file is
		// given.
		m_kEventParser = new EventParser(m_kGameManager);

		try
		{
			if (kSceneEventTextFile == null || kSceneEventTextFile.text == string.Empty)
			{
				return;
			}

			string sScene = kSceneEventTextFile.text;
			
			m_kEventParser.parseScene(sScene);
		}
		catch (System.Exception np)
		{
			Debug.Log(np.Message);
		}
	}
}
