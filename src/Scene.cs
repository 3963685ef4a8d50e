/*
 * Base behaviour for every scene. Awake resets interaction and cutscene state, applies the scene's
 * character size range to GameData and to the player's DynamicObjects, starts the NPC and carriage
 * timers, and restores any NPCs queued through queueNpcs. Each frame, Update calls spawnNpc. Once
 * the NPC timer passes a random delay, spawnNpc spawns a random NPC from the range a subclass
 * sets. Most other members are virtual hooks with neutral defaults (false, an empty value or the
 * unchanged input), which scene subclasses override for spawn positions, walking and parser input.
 * changeScene waits for messages to close, runs change, then loads the next level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Scene : MonoBehaviour
{
	#region ATTRIBUTES
	/// <summary>
	/// Inspector-set arrays. getSpawnpoints and getWaypoints return them for any NPC index unless a
	/// subclass overrides those methods.
	/// </summary>
	public Vector2[]  m_akNpcSpawnpoints = null;
	public Vector2[]  m_akNpcWaypoints = null;
	/// <summary>
	/// Copied to GameData.CharacterMinSize/MaxSize in Awake and passed to the player's
	/// DynamicObjects.changeSize when that object exists.
	/// </summary>
	public float m_fCharacterMinSize = 0.0f;
	public float m_fCharacterMaxSize = 0.0f;
	
	protected GameManager m_kGameManager = null;
	
	protected NPCSpawner m_kNPCSpawner = null;
	/// <summary>
	/// The NPC timer must exceed this many seconds before spawnNpc spawns. It is redrawn as a
	/// random whole number after each spawn.
	/// </summary>
	protected float m_fNpcSpawnTime = 0.0f;
	/// <summary>
	/// The last index chosen by spawnNpc, so the same NPC is never picked twice in a row. -1 means
	/// none has been picked yet.
	/// </summary>
	protected int m_nPreviousSpawnedNpcIndex = -1;
	/// <summary>
	/// Inclusive NPC index range for spawnNpc. While both stay 0, the base spawnNpc does nothing,
	/// so subclasses set them after base.Awake.
	/// </summary>
	protected int m_nNpcStartIndex = 0;
	protected int m_nNpcEndIndex = 0;
	protected Timer m_kNpcTimer = new Timer();
	protected Timer m_kCarriageTimer = new Timer();
	
	protected List<UseObject>	m_akUseObjects = null;
	protected List<LookObject> 	m_akLookObjects = null;
	protected List<Blockade>	m_akBlockingObjects = null;
	
	/// <summary>
	/// Saved NPC data handed over by queueNpcs. The dictionary is keyed by NPC index. Target
	/// positions and spawn indexes sit in parallel lists that are read by their position during the
	/// dictionary's key enumeration.
	/// </summary>
	protected Dictionary<int, float[]> m_akQueueNpcs = null;
	protected List<float[]> m_afQueueTargetPositions = null;
	protected List<int> m_anQueueSpawnIndexes = null;
	/// <summary>
	/// Set only by queueNpcs. While false, both restore methods return before touching the queue
	/// fields, which are otherwise still null.
	/// </summary>
	protected bool m_bSpawnNpcs = false;
	
	/// <summary>
	/// Returned by targetPosition and written only by setSpawnTargetPosition.
	/// </summary>
	protected Vector3 m_kSpawnTargetPosition = Vector3.zero;
	private DynamicObjects m_kJerrodsDynamicObject = null;
	
	/// <summary>
	/// When true, OnGUI draws the coordinate map every GUI pass.
	/// </summary>
	protected bool m_bDrawMap = false;
	#endregion
	
	#region Inherited
	/// <summary>
	/// The GameManager lookup must come first because every later step reads it. Subclasses shown
	/// here call this before setting their own NPC ranges and music.
	/// </summary>
	protected virtual void Awake()
	{
		GameData.cutScene(false);
		
		m_kGameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		m_kGameManager.Inventory.releaseItems();
		
		// Interaction is re-enabled only when the player exists and is not in a movement that
		// blocks interaction.
		if(m_kGameManager.Jerrod != null && !m_kGameManager.Jerrod.Movement.isInteractionPreventedWhileMoving())
		{
			GameData.preventInteraction(false);
		}
		
		if(m_kGameManager.Jerrod != null)
			m_kGameManager.Jerrod.Animation.MeshNode.transform.localPosition = new Vector3(0.0f, -1.2f, 0.0f);
		
		GameData.CharacterMinSize = m_fCharacterMinSize;
		GameData.CharacterMaxSize = m_fCharacterMaxSize;

        DynamicObjects kDynamic = Tools.jerrodDynamic();
        if (kDynamic != null)
        {
		    kDynamic.changeSize(m_fCharacterMinSize, m_fCharacterMaxSize);
        }
		
		m_akUseObjects = new List<UseObject>();
		m_akLookObjects = new List<LookObject>();
		m_akBlockingObjects = new List<Blockade>();
		// Integer Random.Range excludes its upper bound, so the first delay is 2 to 5 seconds.
		// Later delays in spawnNpc are 2 to 8 seconds.
		m_fNpcSpawnTime = UnityEngine.Random.Range (2, 6);
		m_kNPCSpawner = m_kGameManager.NPCSpawner;
		
		GameData.LoadedGame = false;
		
		if(m_kNpcTimer == null)
			m_kNpcTimer = new Timer();
		
		if(m_kCarriageTimer == null)
			m_kCarriageTimer = new Timer();
		
		// Timers are started before spawnSavedNpcs so that it can stop the matching timer for each
		// restored NPC.
		m_kNpcTimer.start();
		m_kCarriageTimer.start();
		spawnSavedNpcs();
		
		
		// Adds a condition named after the loaded level index, for example "Scene1" for level 1.
		// change removes all conditions again when the scene is left.
		ParserValues.addCondition("Scene" + Application.loadedLevel);
	}
	
	
	protected virtual void Update()
	{
		spawnNpc();
	}
	
	
	public virtual void OnGUI()
	{
		if (m_bDrawMap)
		{
			drawMap();
		}
	}
	#endregion
	
	#region Map
	/// <summary>
	/// Draws the map at 75% of its texture size, scaled against a 1080-pixel reference height. At a
	/// 720-high screen the factor is 0.667, so a 400-wide texture is drawn 200 wide. When the
	/// inventory is taller than the vertical letterbox offset, the map and labels move down by 75%
	/// of the inventory height.
	/// </summary>
	private void drawMap()
	{
		GUI.depth = 100;
		
		Texture2D kMapTexture = Initializer.mapTexture();
		
		float fScaleFactor = Defines.AspectScreenHeight/1080.0f;
		Rect kScaledRect = new Rect((AspectRatioEnforcer.xOffset + 5.0f*fScaleFactor),(AspectRatioEnforcer.yOffset + 50.0f*fScaleFactor), 0.75f*kMapTexture.width*fScaleFactor, 0.75f*kMapTexture.height*fScaleFactor);
		float fOffset = 0.0f;
		if(m_kGameManager.Inventory.Height > AspectRatioEnforcer.yOffset)
		{
			fOffset = m_kGameManager.Inventory.Height * 0.75f;
		}
		kScaledRect.y += fOffset;
		GUI.DrawTexture(kScaledRect, kMapTexture);
		
		GUIStyle kGuiStyle = new GUIStyle();
		kGuiStyle.fontSize = (int)(25*fScaleFactor);
		// Coordinates are stored zero-based and shown one-based, so a stored 0 is displayed as 1.
		int nEastCoordinate = GameData.AmericanRiverEastCoordinate;
		GUI.Label(new Rect((AspectRatioEnforcer.xOffset + 25.0f*fScaleFactor), fOffset + (AspectRatioEnforcer.yOffset + 65.0f*fScaleFactor), 250.0f*fScaleFactor, 50.0f*fScaleFactor), Text.Scene121.East() + " " + (nEastCoordinate + 1).ToString(), kGuiStyle);
		
		int nSouthCoordinate = GameData.AmericanRiverSouthCoordinate;
		GUI.Label(new Rect((AspectRatioEnforcer.xOffset + 25.0f*fScaleFactor), fOffset + (AspectRatioEnforcer.yOffset + 115.0f*fScaleFactor), 250.0f*fScaleFactor, 50.0f*fScaleFactor), Text.Scene121.South() + " " + (nSouthCoordinate + 1).ToString(), kGuiStyle);
	}
	#endregion
	
	#region Mouse Movement
	/// <summary>
	/// When the collision mask is black at the clicked point, the target is first replaced by a
	/// free tile found by the A* mouse movement. Only then does the walk coroutine start.
	/// </summary>
	public void startWalkTo(Vector2 kMousePosition)
	{
		Color kCollisionColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
		if (PixelCheck.compare(kCollisionColor, new Color(0.0f, 0.0f, 0.0f)))
		{
			kMousePosition = m_kGameManager.AStarMouseMovement.searchFreeTile(kMousePosition);	
		}
		
		StartCoroutine (walkTo(kMousePosition));
	}
	
	/// <summary>
	/// The base version starts mouse movement and ends after yielding once. Overrides run as the
	/// coroutine that startWalkTo starts.
	/// </summary>
	public virtual IEnumerator walkTo(Vector2 kMousePosition)
	{
		m_kGameManager.Jerrod.MovementMouse.start(kMousePosition);
		yield return null;
	}
	
	public void startMoveToSceneEnd(Vector2 kMousePosition)
	{
		StartCoroutine (moveToSceneEnd(kMousePosition));
	}
	
	public virtual IEnumerator moveToSceneEnd(Vector2 kMousePosition)
	{
		m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(kMousePosition);
		yield return null;
	}

	public virtual string speak(string sNpc)
	{
		return "speak boy";
	}
	#endregion
	
	#region Action Objects
	public void addUseObject(UseObject kUseObject)
	{
		m_akUseObjects.Add(kUseObject);
	}
	#endregion
	
	#region Timer
	/// <summary>
	/// Starts the timer only if it is stopped, so a running timer keeps its elapsed time.
	/// </summary>
	protected void startTimer(Timer kTimer)
	{
		if (!kTimer.IsRunning) {
			kTimer.start ();
		}
	}
	#endregion
	
	#region Gamestate
	protected IEnumerator waitForGamestateRunning()
	{
		// Polls once per frame until the game is running again.
		while (m_kGameManager.Gamestate != GameState.Running) {
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
	#endregion
	
	#region Blockades
	protected void checkBlocks(Blockade kBlockade)
	{
	}
	#endregion
	
	#region NPCs
	/// <summary>
	/// Returns early for level 0, for levels 245 and above, and when no NPC range is set. Stopping
	/// the timer means no further spawn happens until a startTimer call restarts it.
	/// </summary>
	protected virtual void spawnNpc()
	{
		if (Application.loadedLevel == 0 || Application.loadedLevel >= 245 || (m_nNpcStartIndex == 0 && m_nNpcEndIndex == 0)) {
			return;
		}
		
		if (m_kNpcTimer.IsRunning && m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime) {
			m_kNpcTimer.stop();
			m_fNpcSpawnTime = UnityEngine.Random.Range (2, 9);
			
			int nNpcIndex = 0;
			do {
				// The +1 is needed because integer Random.Range excludes its maximum. With range
				// 2..4 and a previous pick of 3, draws of 3 are rejected until 2 or 4 comes up.
				nNpcIndex = UnityEngine.Random.Range(m_nNpcStartIndex, m_nNpcEndIndex + 1);
			} while (nNpcIndex == m_nPreviousSpawnedNpcIndex);
			m_nPreviousSpawnedNpcIndex = nNpcIndex;
			
			m_kNPCSpawner.spawn<NPC>(nNpcIndex);
		}
	}
	
	/// <summary>
	/// nSpawn pairs each dictionary key with the entry at the same position in both lists, so the
	/// lists must follow the dictionary's key enumeration order. Each restored NPC stops the NPC
	/// timer, which delays the next random spawn.
	/// </summary>
	protected virtual void spawnSavedNpcs()
	{
		if(!m_bSpawnNpcs) {
			return;
		}
		
		int nSpawn = 0;
		foreach(int nKey in m_akQueueNpcs.Keys) {
			int nSpawnIndex = 0;
			nSpawnIndex = m_anQueueSpawnIndexes[nSpawn];
			
			m_kNPCSpawner.spawnWithPosition<NPC>(nKey, m_akQueueNpcs[nKey], m_afQueueTargetPositions[nSpawn], nSpawnIndex);
			m_kNpcTimer.stop();
			nSpawn++;
		}
	}
	
	/// <summary>
	/// Restores key 0 as a Carriage and key 1 as a Carriage2, each stopping the carriage timer. All
	/// other keys are restored as NPCs and stop the NPC timer.
	/// </summary>
	protected virtual void spawnSavedNpcsWithCarriages()
	{
		if(!m_bSpawnNpcs) {
			return;
		}
		
		int nSpawn = 0;
		foreach(int nKey in m_akQueueNpcs.Keys) {
			int nSpawnIndex = 0;
			nSpawnIndex = m_anQueueSpawnIndexes[nSpawn];
			
			switch(nKey) {
			case 0:
				m_kNPCSpawner.spawnWithPosition<Carriage>(nKey, m_akQueueNpcs[nKey], m_afQueueTargetPositions[nSpawn], nSpawnIndex);
				m_kCarriageTimer.stop();
				break;
			
			case 1:
				m_kNPCSpawner.spawnWithPosition<Carriage2>(nKey, m_akQueueNpcs[nKey], m_afQueueTargetPositions[nSpawn], nSpawnIndex);
				m_kCarriageTimer.stop();
				break;
			
			default:
				m_kNPCSpawner.spawnWithPosition<NPC>(nKey, m_akQueueNpcs[nKey], m_afQueueTargetPositions[nSpawn], nSpawnIndex);
				m_kNpcTimer.stop();
				break;
			}
			
			// Every restored object, carriages included, is fetched through its NPC component to
			// resume movement.
			NPC kNPC = (NPC)m_kNPCSpawner.NPCs[nKey].GetComponent(typeof(NPC));
			kNPC.resumeMovement();
			nSpawn++;
		}
	}
	#endregion
	
	#region Parser
	public virtual Dictionary<string, bool> parserValues()
	{
		return ParserValues.Conditions;
	}
	
	/// <summary>
	/// Stores the caller's collections by reference and sets m_bSpawnNpcs. They are consumed by
	/// spawnSavedNpcs, which Awake calls.
	/// </summary>
	public virtual void queueNpcs(Dictionary<int, float[]> akNpcs, List<float[]> afTargetPositions, List<int> anNpcSpawnIndex)
	{
		m_akQueueNpcs = akNpcs;
		m_afQueueTargetPositions = afTargetPositions;
		m_anQueueSpawnIndexes = anNpcSpawnIndex;
		m_bSpawnNpcs = true;
	}
	
	/// <summary>
	/// The base version only removes the parser condition with this name.
	/// </summary>
	public virtual void startEvent(string sName)
	{
		ParserValues.removeCondition(sName);
	}
	
	/// <summary>
	/// Replaces the German answers "Ja" and "Nein" with "Yes" and "No" in place. Any other text is
	/// left unchanged.
	/// </summary>
	public virtual void translateChoice(ref string sChoice)
	{
		if (sChoice == "Ja") {
			sChoice = "Yes";
		} else if (sChoice == "Nein") {
			sChoice = "No";
		}
		
	}
	
	public virtual bool checkCondition(string sCondition)
	{
		return false;
	}
	
	#endregion
	
	#region Spawning/Walking
	public virtual UnityEngine.Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		Vector3 kSpawnPosition = new Vector3();
		return kSpawnPosition;
	}

	public virtual bool isSpawnPositionFixed(Color kSpawnColor)
	{
		return false;
	}
	
	public Vector3 targetPosition()
	{
		return m_kSpawnTargetPosition;
	}
	
	/// <summary>
	/// Pulls an off-screen HD pixel position just inside the 1920x1080 frame, then converts it to
	/// Unity space. It checks x ≤ 0, x ≥ 1920, y ≤ 0 and y ≥ 1080 in that order and adjusts only
	/// the first match. For example, (-10, 500) becomes (20, 500) and (800, 1100) becomes (800,
	/// 1060).
	/// </summary>
	protected void setSpawnTargetPosition(Vector2 kPixelPosition)
	{
		Vector2 kTargetPosition = new Vector2();
		if (kPixelPosition.x <= 0) {
			kTargetPosition = new Vector2(20, kPixelPosition.y); 
		} else if (kPixelPosition.x >= 1920.0f) {
			kTargetPosition = new Vector2(1900.0f, kPixelPosition.y); 
		} else if (kPixelPosition.y <= 0) {
			kTargetPosition = new Vector2(kPixelPosition.x, 40); 
		} else if (kPixelPosition.y >= 1080.0f) {
			kTargetPosition = new Vector2(kPixelPosition.x, 1060.0f); 
		}
		
		m_kSpawnTargetPosition = Calculator.HdPixelToUnity(kTargetPosition);
	}

	public virtual bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
	{
		return false;
	}
	
	/// <summary>
	/// Converts the position to HD screen pixels. Within 100 pixels of an edge it moves the world
	/// position outward: -1 or +1 in x for left or right, -0.5 in z for y ≤ 100, or +1 in z for y ≥
	/// 980. Only the first matching edge applies, and positions further in are returned unchanged.
	/// </summary>
	public virtual Vector3 outOfScreenPosition(Transform kTransform)
	{
		Vector3 kMousePosition = kTransform.position;
		Vector2 kScreenPosition = Calculator.ScreenToHd(Calculator.UnityToPixel(kMousePosition));
		if(kScreenPosition.x <= 100)
		{
			kMousePosition.x += -1.0f;
		}
		else if(kScreenPosition.x >= 1820.0f)
		{
			kMousePosition.x += 1.0f;
		}
		else if(kScreenPosition.y <= 100)
		{
			kMousePosition.z += -0.5f;
		}
		else if(kScreenPosition.y >= 980.0f)
		{
			kMousePosition.z += 1.0f;
		}
		
		return kMousePosition;
	}
	#endregion
	
	#region Scene Changing
	/// <summary>
	/// Clears all parser conditions, the sound and the player's z offset before a level swap.
	/// Movement is stopped only when the player is not using keyboard movement.
	/// </summary>
	public virtual void change()
	{
		ParserValues.removeConditions();
		m_kGameManager.Sound.stop();
		m_kGameManager.Sound.clear();
		m_kGameManager.Jerrod.DynamicObjects.offsetZ(0.0f);
		if(!GameData.keyboardMovement())
		{
			m_kGameManager.Jerrod.stopMovement();
		}
		
		if (m_kGameManager.MessageHandler.IsVisible) {
			m_kGameManager.MessageHandler.clear();	
		}
	}
	#endregion
	
	#region Input
	public virtual void useItemWith(string sItem, string sObject)
	{}
	
	public virtual void look(string sObject)
	{
		m_kGameManager.ParserInput.parse("examine " + sObject);
	}
	
	/// <summary>
	/// Pausing both timers keeps spawn delays from advancing while the game is paused. resume
	/// continues them.
	/// </summary>
	public virtual void pause()
	{
		if (m_kNpcTimer != null) {
			m_kNpcTimer.pause();
		}
		
		if (m_kCarriageTimer != null) {
			m_kCarriageTimer.pause();
		}
	}
	
	public virtual void resume()
	{
		if (m_kNpcTimer != null) {
			m_kNpcTimer.resume();
		}
		
		if (m_kCarriageTimer != null) {
			m_kCarriageTimer.resume();
		}
	}
	#endregion
	
	#region Coroutines
	/// <summary>
	/// Waits for the first message to close, runs change, waits one second, then waits again in
	/// case a message appeared during that second before loading level nId.
	/// </summary>
	protected IEnumerator changeScene(int nId) 
	{
		//Prevent Scene from loading
		while(m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}
		change();
		yield return new WaitForSeconds(1);
		while(m_kGameManager.MessageHandler.IsVisible)
		{
			yield return new WaitForEndOfFrame();
		}
		Application.LoadLevel(nId);
	}
	#endregion
	
	#region Other
	public virtual Vector2[] getSpawnpoints(int nIndex)
	{
		return m_akNpcSpawnpoints;
	}
	
	public virtual Vector2[] getWaypoints(int nIndex)
	{
		return m_akNpcWaypoints;
	}
	
	public virtual void use(string sCommand)
	{}
	
	/// <summary>
	/// Removes the layer's texture from touch input, then destroys the plane found by that name.
	/// </summary>
	public void destroyLayer(string sLayer)
	{
		GameObject kLayer = Tools.findPlane(sLayer);
		m_kGameManager.InputTouch.removeTexture(sLayer);
		GameObject.Destroy(kLayer);
	}
	
	public virtual WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
	{
		return eWalkDirection;
	}
	
	public virtual bool input(string[] asCommand)
	{
		return false;
	}
	
	/// <summary>
	/// The base version ignores the name and starts the NPC timer. Subclasses send driver names to
	/// the carriage timer instead.
	/// </summary>
	public virtual void startTimer(string sName)
	{
		m_kNpcTimer.start();
	}
	
	public virtual string debugState()
	{
		return String.Empty;
	}
	
	public virtual List<Blockade> getBlockades()
	{
		return m_akBlockingObjects;
	}
	
	public virtual List<UseObject> getUseObjects()
	{
		return m_akUseObjects;
	}
	
	public virtual List<LookObject> getLookObjects()
	{
		return m_akLookObjects;
	}
	
	public virtual void load(List<string> asValues){}
	public virtual List<string> saveValues(){return new List<string>();}
	#endregion
}
