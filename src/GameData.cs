/*
 * Keeps the game's global state in static fields: money, gold, points, quest flags, mule data and
 * player settings. Some setters also write to PlayerPrefs or to the parser's city conditions,
 * money and gold changes are mirrored into inventory item quantities, and points into a "Points"
 * plus total condition. Buying works in two steps: itemPrice sets a price, then buyItem or
 * buyItemForGold checks the balance, pays and clears it. gameManager must be called before any
 * method that reaches the inventory or Jerrod.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameData
{
	private static Color		m_kSpawnColor;
	private static GameManager	m_kGameManager = null;		// Saving/ Loading
	/// <summary>
	/// Zero means no price has been set; see buyItem.
	/// </summary>
	private static int			m_nItemPrice = 0;			// Item
	private static int			m_nMoney = 15;				// Item
	private static int			m_nGold = 0;				// Item
	private static int			m_nPreviousScene = 0;		// Return to Errant Knight's Alter
	private static int			m_nStartedScene = 0;		// Monastery Time Sequence
	private static int			m_nPoints = 0;				// Tracker
	private static int			m_nQuality = 0;				// Settings
	private static int			m_nSaveSlot = 0;			// Application specific saving to slot
	private static int			m_nAmericanRiverEastCoordinate = 0;	// American River
	private static int			m_nAmericanRiverSouthCoordinate = 0;// American River
	private static int			m_nAmericanRiverGoldFound = 0;		// American River
	private static float		m_fCharacterMinSize = 0.1f;	// Character Scale for Jerrod
	private static float		m_fCharacterMaxSize = 1.3f;	// Character Scale for Jerrod
	private static bool			m_bIntroFinished = false;		// Repeat Cut Scene Errant Knight
	private static bool			m_bKeyboardMovement = false;	// Settings
	private static bool			m_bPreventInteraction = false;	// Cut Scenes
	private static bool			m_bPointsSound = false;
	private static bool			m_bCutScene = false;		// Cut Scenes
	private static bool			m_bShowCaption = true;		// Settings
	private static bool			m_bEnglish = false;			// Settings
	private static bool			m_bVoices = true;
	private static bool			m_bInitialized	= false;		// Settings
	private static bool			m_bLoadedGame = false;		// After loading, so the game doesn't return to the start
	private static bool			m_bJerrodDied = false;		// Quest when Jerrod Died, to skip part of monestary
	private static bool			m_bWestJerrod = false;		// An attempt to put in a positioning of cutscenes after teleporting to West Jerrod

	/// <summary>
	/// Filled from the Screen size by initialize or set through screenResolution.
	/// </summary>
	private static Vector2		m_kScreenResolution = Vector2.zero;		// Settings
	private static List<string> m_asAddedPointsIds = new List<string>();// Tracker in monastery, to prevent points form being added twice for the same thing
	private static Lit			m_eLit = Lit.None;							// American River
	private static string		m_sMule = string.Empty;						// Monastery, it stores the name of the current mule/ used in parser mostly
	private static string		m_sTiedInBarnMuleName = string.Empty;
	private static string		m_sPreviousParserInput = string.Empty;		// Parser, to allow to retry last input
	private static Mule.Status	m_eMuleStatus = Mule.Status.None;			// Monastery, to store status of last mule, needed for calling new mule, to get status and add upper/ lower case letter

	public static void initialize()
	{
		// Stamps the stored version as 1.1 only when it is absent or older, so a newer stored
		// version is left as is.
		if (isNewVersion("1.1"))
		{
			Version = "1.1";
		}
		
		// In the editor the method returns here, leaving m_bInitialized false, so screenResolution
		// calls initialize again on each read.
		if (Application.isEditor)
		{
			m_kScreenResolution = new Vector2(Screen.width, Screen.height);
			return;
		}
		else
		{
			m_kScreenResolution = new Vector2(Screen.width, Screen.height);
		}

		m_bKeyboardMovement = false;
		// A missing Language key defaults to 0, which means English.
		m_bEnglish = PlayerPrefs.GetInt("Language", 0) == 0 ? true : false;

		m_bInitialized = true;
	}

	public static void itemPrice(int nPrice)
	{
		m_nItemPrice = nPrice;
	}

	public static bool buyItem()
	{
		// A price of zero counts as not set, so a free item cannot be bought through this path.
		if (m_nItemPrice == 0)
		{
			Debug.LogError("Item price not set!");
			return false;
		}

		if (canBuy())
		{
			m_nMoney -= m_nItemPrice;
			// Resetting the price makes each purchase require a new itemPrice call.
			m_nItemPrice = 0;
			m_kGameManager.Inventory.item(1).quantity(m_nMoney);
			return true;
		}
		
		return false;
	}

	public static bool buyItemForGold()
	{
		if (m_nItemPrice == 0)
		{
			Debug.LogError("Item price not set!");
			return false;
		}

		if (canBuyForGold())
		{
			m_nGold -= m_nItemPrice;
			m_nItemPrice = 0;
			m_kGameManager.Inventory.item(48).quantity(m_nGold);
			return true;
		}
		
		return false;
	}

	public static void gameManager(GameManager kGameManager)
	{
		m_kGameManager = kGameManager;
	}

	public static void keyboardMovement(bool bKeyboardMovement)
	{
		// Enabling keyboard movement also sets English and adds a KeyboardMovement city condition;
		// the stored key is 0 when enabled and 1 when disabled.
		if (bKeyboardMovement)
		{
			m_bEnglish = true;
			ParserValues.addCityCondition("KeyboardMovement");
			PlayerPrefs.SetInt("KeyboardMovement", 0);
		}
		else
		{
			ParserValues.removeCityCondition("KeyboardMovement");
			PlayerPrefs.SetInt("KeyboardMovement", 1);
		}
		
		m_bKeyboardMovement = bKeyboardMovement;
	}

	public static bool keyboardMovement()
	{
		return m_bKeyboardMovement;
	}

	public static void preventInteraction(bool bPreventInteraction)
	{
		m_bPreventInteraction = bPreventInteraction;

		// During a cut scene the flag is stored but Jerrod's mouse and keyboard movement are not
		// stopped.
		if (m_bPreventInteraction == true
		&& m_bCutScene == false)
		{
			m_kGameManager.Jerrod.MovementMouse.stop();
			m_kGameManager.Jerrod.MovementKeyboard.stop();
		}
	}

	public static bool preventInteraction()
	{
		return m_bPreventInteraction;
	}

	public static int quality()
	{
		return m_nQuality;
	}

	public static void quality(int nQuality)
	{
		m_nQuality = nQuality;
		PlayerPrefs.SetInt("Quality", m_nQuality);
	}

	public static bool canBuy()
	{
		return m_nMoney >= m_nItemPrice;
	}

	public static bool canBuyForGold()
	{
		return m_nGold >= m_nItemPrice;
	}

	public static void money(int nMoney)
	{
		m_nMoney = nMoney;
	}

	public static int money()
	{
		return m_nMoney;
	}

	public static void gold(int nGold)
	{
		m_nGold = nGold;
	}

	public static int gold()
	{
		return m_nGold;
	}

	public static int points()
	{
		return m_nPoints;
	}

	public static void points(int nPoints)
	{
		 m_nPoints = nPoints;
	}

	public static void addPoints(int nPoint)
	{
		// The condition for the old total is removed first, so the old and new totals are not both
		// set as conditions.
		ParserValues.removeCityCondition("Points" + m_nPoints);

		// The loss sound plays for any negative change, even when the total is already 0 and
		// nothing changes.
		if (nPoint < 0)
		{
			Sound kSound = Tools.findGameObject<Sound>("Sound");
			kSound.playSfx("Loose Points", 0.5f);
		}

		// Totals are clamped to 0 through 250: with 245 points, adding 10 gives 250 and condition
		// Points250; with 3 points, adding -5 gives 0 and Points0.
		if (m_nPoints + nPoint < 0)
		{
			m_nPoints = 0;
			ParserValues.addCityCondition("Points" + m_nPoints);
			return;
		}

		if (m_nPoints + nPoint > 250)
		{
			m_nPoints = 250;
			ParserValues.addCityCondition("Points" + m_nPoints);
			return;
		}

		m_nPoints += nPoint;
		ParserValues.addCityCondition("Points" + m_nPoints);
	}

	public static void addPoints(int nPoint, string sId)
	{
		addPoints(nPoint);
		// Ids are appended without a duplicate check; pointsFromId only tests presence.
		m_asAddedPointsIds.Add(sId);
		
		// Awarding 43_48 also marks 55_44 as awarded, so pointsFromId reports both.
		if (sId == "43_48")
		{
			m_asAddedPointsIds.Add("55_44");
		}
	}

	public static bool pointsFromId(string sId)
	{
		if (m_asAddedPointsIds.Contains(sId))
		{
			return true;
		}
	
		return false;
	}

	public static void addMoney(int nMoney)
	{
		m_nMoney += nMoney;
		
		// Money is always added, but the inventory quantity is only synced when the money item is
		// held.
		if (new ItemHandler().hasItem(Defines.Items.MoneyID))
		{
			m_kGameManager.Inventory.item(1).quantity(m_nMoney);
		}
	}

	public static void addGold(int nGold)
	{
		m_nGold += nGold;
		// Unlike addMoney, the inventory quantity is updated without checking that the item is
		// held.
		m_kGameManager.Inventory.item(48).quantity(m_nGold);
	}

	public static void spawnColor(Color kSpawnColor)
	{
		m_kSpawnColor = kSpawnColor;
	}

	public static Color spawnColor()
	{
		return m_kSpawnColor;
	}

	public static bool showCaption()
	{
		return m_bShowCaption;
	}

	public static void showCaption(bool bShowCaption)
	{
		m_bShowCaption = bShowCaption;
	}

	public static void cutScene(bool bCutScene)
	{
		m_bCutScene = bCutScene;
	}

	public static bool cutScene()
	{
		return m_bCutScene;
	}

	public static void startedScene(int nStartedScene)
	{
		m_nStartedScene = nStartedScene;
	}

	public static int startedScene()
	{
		return m_nStartedScene;
	}

	public static float CharacterMinSize
	{
		get
		{
			return m_fCharacterMinSize;
		}

		set
		{
			m_fCharacterMinSize = value;
		}
	}

	public static float CharacterMaxSize
	{
		get
		{
			return m_fCharacterMaxSize;
		}

		set
		{
			m_fCharacterMaxSize = value;
		}
	}

	public static int PreviousScene
	{
		get
		{
			return m_nPreviousScene;
		}

		set
		{
			m_nPreviousScene = value;
		}
	}

	public static bool English
	{
		get
		{
			return m_bEnglish;
		}

		set
		{
			// Stored inverted: 0 means English and 1 the other language, matching the default read
			// in initialize.
			PlayerPrefs.SetInt("Language", value ? 0 : 1);
			m_bEnglish = value;
		}
	}

	public static bool voices()
	{
		return m_bVoices;
	}

	public static void voices(bool bVoices)
	{
		m_bVoices = bVoices;
	}

	/// <summary>
	/// Persists both axes and saves PlayerPrefs at once, whereas quality only sets its key.
	/// </summary>
	public static void screenResolution(Vector2 kResolution)
	{
		m_kScreenResolution = kResolution;
		PlayerPrefs.SetFloat("ResolutionX", kResolution.x);
		PlayerPrefs.SetFloat("ResolutionY", kResolution.y);
		PlayerPrefs.Save();
	}

	public static Vector2 screenResolution()
	{
		// Lazy initialization, so the first read works even if initialize was never called.
		if (!m_bInitialized)
		{
			initialize();
		}
		
		return m_kScreenResolution;
	}

	public static int SaveSlot
	{
		get
		{
			return m_nSaveSlot;
		}

		set
		{
			m_nSaveSlot = value;
		}
	}

	public static int AmericanRiverEastCoordinate
	{
		get
		{
			return m_nAmericanRiverEastCoordinate;
		}

		set
		{
			m_nAmericanRiverEastCoordinate = value;
		}
	}

	public static int AmericanRiverSouthCoordinate
	{
		get
		{
			return m_nAmericanRiverSouthCoordinate;
		}

		set
		{
			m_nAmericanRiverSouthCoordinate = value;
		}
	}

	public static int AmericanRiverGoldFound
	{
		get
		{
			return m_nAmericanRiverGoldFound;
		}

		set
		{
			m_nAmericanRiverGoldFound = value;
		}
	}

	public static Lit Lit
	{
		get
		{
			return m_eLit;
		}

		set
		{
			m_eLit = value;
		}
	}

	public static string MuleName
	{
		get
		{
			return m_sMule;
		}

		set
		{
			m_sMule = value;
		}
	}

	public static Mule.Status MuleStatus
	{
		get
		{
			return m_eMuleStatus;
		}

		set
		{
			m_eMuleStatus = value;
		}
	}

	public static bool LoadedGame
	{
		get
		{
			return m_bLoadedGame;
		}

		set
		{
			m_bLoadedGame = value;
		}
	}

	public static bool PointsSound
	{
		get
		{
			return m_bPointsSound;
		}

		set
		{
			m_bPointsSound = value;
		}
	}

	public static bool JerrodDied
	{
		get
		{
			return m_bJerrodDied;
		}

		set
		{
			m_bJerrodDied = value;
		}
	}

	public static bool IntroFinished
	{
		get
		{
			return m_bIntroFinished;
		}

		set
		{
			m_bIntroFinished = value;
		}
	}

	public static bool WestJerrod
	{
		get
		{
			return m_bWestJerrod;
		}

		set
		{
			m_bWestJerrod = value;
		}
	}

	public static List<string> AddedPointsIds
	{
		get
		{
			return m_asAddedPointsIds;
		}

		set
		{
			// Replaces the list instance, so callers holding the old list no longer see additions.
			m_asAddedPointsIds = value;
		}
	}

	public static string PreviousParserInput
	{
		get
		{
			return m_sPreviousParserInput;
		}

		set
		{
			m_sPreviousParserInput = value;
		}
	}

	public static string TiedInBarnMuleName
	{
		get
		{
			return m_sTiedInBarnMuleName;
		}

		set
		{
			m_sTiedInBarnMuleName = value;
		}
	}

	public static string Version
	{
		get
		{
			// GetString returns an empty string when no Version key exists, which isNewVersion
			// treats as older than anything.
			return PlayerPrefs.GetString("Version");
		}

		set
		{
			PlayerPrefs.SetString("Version", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Compares dotted versions part by part as integers and returns true when sNewVersion is
	/// higher than the stored one. With stored 1.0 and new 1.1, the second parts give 0 &lt; 1, so
	/// true; with stored 1 and new 1.1, the shared part ties and the longer new version wins, so
	/// true.
	/// </summary>
	public static bool isNewVersion(string sNewVersion)
	{
		if (Version == sNewVersion)
		{
			return false;
		}

		if (Version == string.Empty)
		{
			return true;
		}

		string[] asOldVersion = Version.Split('.');
		string[] asNewVersion = sNewVersion.Split('.');

		for (int i = 0; i < asOldVersion.Length
		&& i < asNewVersion.Length; i++)
		{
			// int.Parse throws on a part that is not a number, such as 1a.
			int nOldVersion = int.Parse(asOldVersion[i]);
			int nNewVersion = int.Parse(asNewVersion[i]);

			if (nOldVersion < nNewVersion)
			{
				return true;
			}

			if (nOldVersion > nNewVersion)
			{
				return false;
			}
		}

		// Extra parts count as newer even when zero, so stored 1.1 against 1.1.0 returns true.
		if (asNewVersion.Length > asOldVersion.Length)
		{
			return true;
		}
	
		return false;
	}
}
