/*
 * Runs a grid of river screens that share one scene. The east and south coordinates in GameData
 * pick which obstacle layout to spawn from the semicolon-separated text asset, and crossing an
 * edge shifts those coordinates through getSpawnPosition and updateCoordinates. On ordinary
 * screens, Awake sets up the cutter, sinking helper and mule, parses the layout once into a static
 * cache, then places obstacles whose blocking rectangles are locked in the mouse pathfinding grid.
 * Update plays bird sounds on a timer and redirects to other scenes in the town block, at the mine
 * with the mule, or west of zero. Panning and shoveling run as coroutines that award gold at most
 * once per load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Scene121 : Scene {

	public TextAsset m_kObstacles;
	public Transform[] m_akObstaclePrefabs;
	/// <summary>
	/// Grid cell of the mine. isAtMine compares both coordinates against it, and
	/// updateNextScreenCoordinates steers the mule toward it.
	/// </summary>
	public static int MineEast = 26;
	public static int MineSouth = 6;
	
	public GameObject m_kCubeCutterPrefab;
	public GameObject m_kWaterRipplesPrefab;
	
	public Texture2D m_kTreeA;
	public Texture2D m_kTreeB;
	public Texture2D m_kTreeC;
	
	private Mule m_kMuleJames;
	
	private Jerrod m_kJerrod;
	private GameObject m_kShadow;
	
	private Sinking m_kSinkingDown;
	/// <summary>
	/// Start and end values passed to the Sinking helper that Awake creates on the top row.
	/// </summary>
	private float m_fStartSinkPosition = 572.0f;
	private float m_fEndSinkPosition = 700.0f;
	
	/// <summary>
	/// Once true, panning and shoveling only add the Nothing condition. Awake sets it when 45 or
	/// more finds are already recorded.
	/// </summary>
	private bool m_bFoundGold = false;
	
	private Transform m_kCubeCutter;
	
	private Transform m_kWaterRipples;
	
	/// <summary>
	/// Cell the mule expects the player to enter next. It is static so it keeps its value between
	/// loads of the river screens, and muleFollowed compares against it.
	/// </summary>
	private static int m_nNextEast = 0;
	private static int m_nNextSouth = 0;
	
	/// <summary>
	/// Seconds to wait before the next bird sound. The first wait is 1..6, and each later wait is
	/// 8..13.
	/// </summary>
	private int m_nBirdSingingTime = 0;
	private Timer m_kBirdSingingTimer = new Timer();
	
	/// <summary>
	/// Layout cache keyed by screen name such as "2_5" (south row, east column), each mapping an
	/// obstacle name to its HD pixel position, where Vector2.zero means the obstacle is absent.
	/// Being static, it is filled once and reused on later loads.
	/// </summary>
	private static Dictionary<string, Dictionary<string, Vector2>> ms_kObstacles = new Dictionary<string, Dictionary<string, Vector2>>();
	
	/// <summary>
	/// Horizontal shift added to the left edge of the blocking rectangle. createObstacleCollision
	/// skips any name missing from this table or from ObstacleSizes.
	/// </summary>
	private static Dictionary<string, float> ObstacleXOffsets = new Dictionary<string, float>{
		{"Tree1", 	0f}, 
		{"Tree2", 	0f}, 
		{"Tree3", 	0f}, 
		{"Bush1", 	0f}, 
		{"Bush2", 	0f},
		{"Bush3", 	0f}
	};
	
	/// <summary>
	/// Width and height, in HD pixels, of each obstacle's blocking rectangle.
	/// </summary>
	private static Dictionary<string, Vector2> ObstacleSizes = new Dictionary<string, Vector2>{
		{"Tree1", 	new Vector2(75f, 50f)}, 
		{"Tree2", 	new Vector2(75f, 50f)}, 
		{"Tree3", 	new Vector2(75f, 50f)}, 
		{"Bush1", 	new Vector2(250f, 50f)}, 
		{"Bush2", 	new Vector2(250f, 50f)}, 
		{"Bush3", 	new Vector2(250f, 50f)}
	};
	
	/// <summary>
	/// Maps each spawn color to the color of the opposite edge. The indexer throws for any color
	/// not listed here.
	/// </summary>
	private static Dictionary<Color, Color> SpawnColors = new Dictionary<Color, Color>{
		{PixelCheck.Red, PixelCheck.LightGreen},
		{PixelCheck.LightGreen, PixelCheck.Red},
		{PixelCheck.Yellow, PixelCheck.Blue},
		{PixelCheck.Blue, PixelCheck.Yellow}
	};
	
	protected override void Awake() {
		base.Awake();
		
		ParserValues.addCityCondition("AfterScene121");
		m_bDrawMap = true;
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);
		
		// Sets one of Random1..Random6, since the int overload of Random.Range excludes its upper
		// bound of 7.
		ParserValues.addCondition("Random" + Random.Range(1, 7));
		ParserValues.addCondition("CanShovel", true);
		
		if(GameData.AmericanRiverGoldFound >= 45) {
			m_bFoundGold = true;
		}
		
		m_kJerrod = m_kGameManager.Jerrod;
		
		if(m_kCubeCutterPrefab != null) {
			// Parented to the player so it follows every move. The local position and scale are in
			// the player's space.
			m_kCubeCutter = (Instantiate(m_kCubeCutterPrefab, Vector3.zero, Quaternion.identity) as GameObject).transform;
			m_kCubeCutter.parent = m_kJerrod.Transform;
			m_kCubeCutter.localPosition = new Vector3(0f, -1.925f, 0f);
			m_kCubeCutter.localScale = new Vector3(1f, 1.20f, 1.30f);
			
			// The shadow child is looked up only when a cutter is made. change re-enables its
			// renderer.
			m_kShadow = Tools.findGameObjectChild(m_kJerrod.Animation.MeshNode.gameObject, "Shadow");
		}
		
		// Only the top row, at south 0 or less, gets a sinking helper.
		if(south() <= 0) {
			m_kSinkingDown = new Sinking
				(m_kJerrod, m_fStartSinkPosition, m_fEndSinkPosition, 0.015f, 0.0f, Sink.Down);
		}
		
		initializeMuleJames();
		
		// Obstacles and range conditions apply only on plain river screens: not west of the grid,
		// not in the town block, not at the mine, and not on scene 122's top row, which Update
		// swaps for 121 at once.
		if(east() >= 0 && !isInCaloma() && !isAtMine() && !(south() == 0 && Application.loadedLevel == 122)) {
			parseObstacles();
			spawnObstacles();
			
			// MineOutOfRange is cleared only strictly inside east 22..62 and south 2..52, and is
			// set everywhere else.
			if((east() > 21 && east() < 63) && (south() > 1 && south() < 53) )
				ParserValues.removeCityCondition("MineOutOfRange");
			else 
				ParserValues.addCityCondition("MineOutOfRange");
			
			ParserValues.removeCityCondition("SuttersFort");
			
			if(m_kMuleJames != null && m_kMuleJames.status() == Mule.Status.Follow)
				m_kGameManager.Sound.playMusic("21. Following the Mule", 0.85f, true);
		
			m_nBirdSingingTime = Random.Range(1, 7);
			m_kBirdSingingTimer.start();
		}
	}
	
	
	/// <summary>
	/// Places the MuleJames object by its status. At the mine, a mule that reached the mine stands
	/// at a fixed spot facing along x. While following, the mule is dropped if the player left the
	/// path chosen by updateNextScreenCoordinates; otherwise it walks off and the next expected
	/// cell is computed. After it has reached the mine, on any other screen it is moved to x 5000
	/// so it is not seen.
	/// </summary>
	private void initializeMuleJames() {
		m_kMuleJames = Tools.findGameObject<Mule>("MuleJames");
		
		if(m_kMuleJames == null)
			return;
		
		if(isAtMine()) {
			if(m_kMuleJames.status() == Mule.Status.ReachedMine) {
				m_kMuleJames.transform.position = Calculator.HdPixelToUnity(new Vector2(150f, 420f));
				Quaternion kRotation = Quaternion.LookRotation(m_kMuleJames.transform.position + new Vector3(100.0f, 0.0f, 0.0f));
				m_kMuleJames.transform.rotation = kRotation;
				m_kMuleJames.DynamicObjects.offsetZ(1f);
			}
			
			return;
		} else if(m_kMuleJames.status() == Mule.Status.Follow) {
			// Entering any cell other than the stored next one loses the mule: it is removed from
			// the collector, destroyed, and its name is cleared.
			if(!muleFollowed()) {
				AnimalCollector.remove(m_kMuleJames.gameObject);
				Destroy(m_kMuleJames.gameObject);
				GameData.MuleName = string.Empty;
				return;
			}
			
			// Starts at HD (960, 540) and walks away from there.
			m_kMuleJames.transform.position = Calculator.HdPixelToUnity(new Vector2(960f, 540f));
			m_kMuleJames.leaveScreen();
			
			updateNextScreenCoordinates();
		} else if(m_kMuleJames.status() == Mule.Status.ReachedMine) {
			m_kMuleJames.transform.position = Calculator.HdPixelToUnity(new Vector2(5000, 0f));
			m_kMuleJames.DynamicObjects.offsetZ(1f);
		}
	}
	
	/// <summary>
	/// Splits the asset into lines on CRLF. The first line is a header of obstacle names, and each
	/// later line starts with the screen name followed by one "x,y" cell per header column, with
	/// empty cells becoming Vector2.zero. For header "Screen;Tree1;Bush1" and line "1_1;300,400;",
	/// the entry is 1_1 → {Tree1: (300,400), Bush1: (0,0)}. A repeated screen name or header name
	/// throws from Dictionary.Add.
	/// </summary>
	private void parseObstacles() {
		if(ms_kObstacles.Count != 0)
			return;
		
		string[] akLines = Regex.Split(m_kObstacles.text, "\r\n");
		string[] akHeader = Regex.Split(akLines[0], ";");
		
		for (int nI = 1; nI < akLines.GetLength(0); nI++) {
			string sLine = akLines[nI];
			
			string[] akCells = Regex.Split(sLine, ";");
			Dictionary<string, Vector2> kObstacles = new Dictionary<string, Vector2>();
			for (int nJ = 1; nJ < akCells.GetLength(0); nJ++) {
				Vector2 kPosition = Vector2.zero;
				if(akCells[nJ].Length > 0) {
					string[] akPos = Regex.Split(akCells[nJ], ",");
					kPosition = new Vector2(int.Parse(akPos[0]), int.Parse(akPos[1]));
				}
				kObstacles.Add(akHeader[nJ], kPosition);
			}
			
			ms_kObstacles.Add(akCells[0], kObstacles);
		}
	}
	
	private void spawnObstacles() {		
		
		// Wraps the grid onto 16 columns and 3 rows of layouts. For example, east 20, south 4
		// gives 20%16+1 = 5 and 4%3+1 = 2, so the screen name is "2_5".
		int nEast = east() % 16 + 1;
		int nSouth = south() % 3 + 1;
		string sScreen = nSouth + "_" + nEast;
		
		Debug.Log(sScreen);
		
		// Throws if the text asset has no line for this screen name.
		Dictionary<string, Vector2> akObstacles = ms_kObstacles[sScreen];
		foreach(KeyValuePair<string, Vector2> kPair in akObstacles) {
			
			// A zero position marks an obstacle that is not used on this screen.
			if(kPair.Value == Vector2.zero)
				continue;

			GameObject kObstacle = spawnObstacle(kPair.Key, kPair.Value);
			if(kPair.Key == "Tree1") {
				Debug.Log("Tree1");
			} else if(kPair.Key == "Tree2") {
				Debug.Log("Tree2");
			} else if(kPair.Key == "Tree3") {
				Debug.Log("Tree3");
			}
			createObstacleCollision(kObstacle, kPair.Value);
		}
	}
	
	/// <summary>
	/// Instantiates the named prefab at the HD position, then nudges it by a per-kind offset in
	/// Unity units; names not listed keep the raw position. The instance is renamed to kName so
	/// createObstacleCollision can find it in the offset and size tables.
	/// </summary>
	private GameObject spawnObstacle(string kName, Vector2 kHdPosition) {
		Transform kObstacle = (Instantiate(obstaclePrefab(kName), Calculator.HdPixelToUnity(kHdPosition), Quaternion.identity)) as Transform;
		
		if(kName == "Tree1" || kName == "Tree10" || kName == "Tree11") {
			kObstacle.position = new Vector3(kObstacle.position.x + 0.5f, kObstacle.position.y + 2.32f, kObstacle.position.z);
		} else if(kName == "Tree2") {
			kObstacle.position = new Vector3(kObstacle.position.x + 0.3f, kObstacle.position.y + 2.40f, kObstacle.position.z);
		} else if(kName == "Tree3") {
			kObstacle.position = new Vector3(kObstacle.position.x + 0.3f, kObstacle.position.y + 2.40f, kObstacle.position.z);
		} else if(kName == "Bush1") {
			kObstacle.position = new Vector3(kObstacle.position.x + 1.1f, kObstacle.position.y + 1.9f, kObstacle.position.z);
		} else if(kName == "Bush2") {
			kObstacle.position = new Vector3(kObstacle.position.x + 1.1f, kObstacle.position.y + 1.9f, kObstacle.position.z);
		} else if(kName == "Bush3") {
			kObstacle.position = new Vector3(kObstacle.position.x + 1.1f, kObstacle.position.y + 1.9f, kObstacle.position.z);
		} else {
			Debug.Log(kName);
		}
		
		kObstacle.name = kName;
		
		return kObstacle.gameObject;
	}
	
	/// <summary>
	/// Linear search by prefab name. When nothing matches, it logs an error and returns null.
	/// </summary>
	private Transform obstaclePrefab(string kName) {
		foreach(Transform kObstacle in m_akObstaclePrefabs) {
			if(kObstacle.name == kName)
				return kObstacle;
		}
		
		Debug.LogError("Prefab with name '" + kName + "' not found!");
		return null;
	}
	
	/// <summary>
	/// Adds a Blockade covering the obstacle's HD rectangle, registers it in the scene's blocking
	/// list, and locks the same tiles for mouse pathfinding. For example, Bush1 at (600, 700)
	/// blocks x 600..850 and y 700..750.
	/// </summary>
	private void createObstacleCollision(GameObject kObstacle, Vector2 kHdPosition) {
		if(!ObstacleXOffsets.ContainsKey(kObstacle.name) || !ObstacleSizes.ContainsKey(kObstacle.name))
			return;
		
		Rect kBlockingRect = new Rect(kHdPosition.x + ObstacleXOffsets[kObstacle.name], kHdPosition.y, ObstacleSizes[kObstacle.name].x, ObstacleSizes[kObstacle.name].y);
		
		Blockade kBlockingObject = kObstacle.AddComponent<Blockade>();
		
		kBlockingObject.BlockingRect = kBlockingRect;
		DebugDraw.rectangle(kBlockingObject.BlockingRect, PixelCheck.Orange, 200f);
		m_akBlockingObjects.Add(kBlockingObject);
		m_kGameManager.AStarMouseMovement.lockTiles(kBlockingObject.BlockingRect, true);
	}

	/// <summary>
	/// After the bird timer, the scene redirects are checked in a fixed order. Each one returns
	/// right after changeScene, so at most one fires per frame.
	/// </summary>
	protected override void Update() {
		updateCanShovelOrPan();
		updateSinkInWater();
		
		if(m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime) {
			float fTime = Random.Range(0.3f, 0.55f);
			m_kGameManager.Sound.playSfx("BirdSinging", false, fTime);
			
			m_nBirdSingingTime = Random.Range(1, 7);
			m_nBirdSingingTime += 7;
			m_kBirdSingingTimer.start();
		}
		
		// Stepping west of column 0 leads to scene 75.
		if(east() < 0) {
			m_kGameManager.changeScene(75, GameData.spawnColor());
			return;
		}

		// Reaching the mine cell with a mule that is following or has arrived switches to scene
		// 244.
		if(isAtMine() && m_kMuleJames != null) {
			if(m_kMuleJames.status() == Mule.Status.Follow || m_kMuleJames.status() == Mule.Status.ReachedMine) {
				m_kGameManager.changeScene(244, GameData.spawnColor());
				return;
			}
		}

		if(isInCaloma()) {
			int nCalomaScene = calomaScene();
			if(nCalomaScene > 0) {
				m_kGameManager.changeScene(nCalomaScene, GameData.spawnColor());
				return;
			}
		}
		
		// Scene 122 is not kept on the top row; it is replaced by 121.
		if(south() == 0 && Application.loadedLevel == 122) {
			m_kGameManager.changeScene(121, GameData.spawnColor());
			return;
		}
	}
	
	private void updateCanShovelOrPan() {
	}
	
	private void updateSinkInWater() {
		
		if(south() <= 0 && m_kSinkingDown != null) {
		}
	}
	
	private bool isInCaloma() {
		return east() >= 16 && east() <= 21 && south() < 3;
	}
	
	private bool isAtMine() {
		return east() == MineEast && south() == MineSouth;
	}
	
	/// <summary>
	/// Maps town-block cells to scene indices. On the top row, east 16..21 gives 181..186 (east 18
	/// → 183). Rows 1 and 2 cover only east 19..21. Any other cell returns 0, which leaves the
	/// player on the river screen.
	/// </summary>
	private int calomaScene() {
		if( south() == 0 && (east() >= 16 && east() <= 21) )
			return 181 + (east() - 16);
		else if( south() == 1 ) {
			if( east() == 19 )
				return 187;
			else if( east() == 20 )
				return 136;
			else if( east() == 21 )
				return 188;
		} else if( south() == 2 ) {
			if( east() == 19 || east() == 20 )
				return 189;
			else if( east() == 21 )
				return 190;
		}
		
		return 0;
	}
	
	public override bool isSpawnPositionFixed(Color kSpawnColor) {
		return true;
	}
	
	/// <summary>
	/// When entering from outside scenes 121 and 122, the color is flipped first. The coordinate
	/// step then follows the flipped color, and the spawn edge is the opposite of it. For example,
	/// arriving via LightGreen from 121 adds one to east and spawns at the Red edge; arriving via
	/// Red from outside also adds one to east and spawns at Red.
	/// </summary>
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent) {
		GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
		Color kNewColor = kColor;
		if(GameData.PreviousScene != 121 && GameData.PreviousScene != 122)
			kNewColor = SpawnColors[kColor];
		
		updateCoordinates(kNewColor);
		return kGameManager.SceneSpawner.spawnPosition(SpawnColors[kNewColor], kColor, kGameManager.Jerrod.getPosition());
	}
	
	/// <summary>
	/// LightGreen and Red move one column east or west. Yellow and Blue move one row south or
	/// north.
	/// </summary>
	private void updateCoordinates(Color kColor) {
		if(kColor == PixelCheck.LightGreen)
			GameData.AmericanRiverEastCoordinate++;
		else if(kColor == PixelCheck.Red)
			GameData.AmericanRiverEastCoordinate--;
		else if(kColor == PixelCheck.Yellow) {
			GameData.AmericanRiverSouthCoordinate++;
			if(GameData.AmericanRiverEastCoordinate < 0)
				GameData.AmericanRiverEastCoordinate = 0;
		}
		else if(kColor == PixelCheck.Blue) {
			GameData.AmericanRiverSouthCoordinate--;
			// Keeps the south coordinate at zero or more, so the top row is the minimum.
			if(GameData.AmericanRiverSouthCoordinate < 0)
				GameData.AmericanRiverSouthCoordinate = 0;
		}
	}
	
	private static int east() {
		return GameData.AmericanRiverEastCoordinate;
	}
	
	private static int south() {
		return GameData.AmericanRiverSouthCoordinate;
	}
	
	private bool muleFollowed() {
		return south() == m_nNextSouth && east() == m_nNextEast;
	}
	
	/// <summary>
	/// Picks the neighbouring cell one step toward the mine, closing the south distance before the
	/// east one. At east 20, south 4 the next cell is east 20, south 5; at south 6 it becomes east
	/// 21. On the mine cell itself, the next cell is the current one.
	/// </summary>
	public static void updateNextScreenCoordinates() {
		m_nNextEast = east();
		m_nNextSouth = south();
		if(south() < MineSouth)
			m_nNextSouth = south() + 1;
		else if(south() > MineSouth)
			m_nNextSouth = south() - 1;
		else if(east() < MineEast)
			m_nNextEast = east() + 1;
		else if(east() > MineEast)
			m_nNextEast = east() - 1;
	}

	/// <summary>
	/// Dropping the pan on water or the shovel on grass walks the player to the drop point, then
	/// issues the matching parser command.
	/// </summary>
	public override void useItemWith(string sItem, string sObject) {
		if(sItem == Defines.Items.Names[Defines.Items.PanId] && sObject == "water") {
			StartCoroutine(goToPanPoint());
		} else if(sItem == Defines.Items.Names[Defines.Items.ShovelId] && sObject == "grass") {
			StartCoroutine(goToShovelPoint());
		}
	}
	
	private IEnumerator goToPanPoint() {
		Vector2 kHdPanPoint = Calculator.ScreenToHd(m_kGameManager.InputTouch.ReleasedItemPosition);
		// Waits for the walk to finish, so the command runs at the destination.
		yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(kHdPanPoint));
		m_kGameManager.ParserInput.parse("pan gold");
	}

	private IEnumerator goToShovelPoint() {
		Vector2 kHdShovelPoint = Calculator.ScreenToHd(m_kGameManager.InputTouch.ReleasedItemPosition);
		yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(kHdShovelPoint));
		m_kGameManager.ParserInput.parse("use shovel");
	}
	
	/// <summary>
	/// Locks input for about 3.5 seconds of animation and sound, then rolls for gold.
	/// Random.Range(0, 11) yields 0..10, so 0..2 gives a 3 in 11 chance, unless gold was already
	/// found during this load.
	/// </summary>
	private IEnumerator panForGold() {
		GameData.preventInteraction(true);
		StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
		
		m_kJerrod.Animation.start("PanForGold", true);
		yield return new WaitForSeconds(1.0f);
		
		m_kGameManager.Sound.playSfx("PanForGold", false, 0.15f);
		yield return new WaitForSeconds(2.0f);
		
		m_kGameManager.Sound.playSfx("PanForGold", false, 0.15f); yield return new WaitForSeconds(0.5f);
		if(m_bFoundGold) {
			ParserValues.addCondition("Nothing");
		} else if(Random.Range(0, 11) <= 2) {
			m_bFoundGold = true;
			
			startEvent("FoundGold");
		} else {
			ParserValues.addCondition("Nothing");
		}
		
		m_kJerrod.Animation.startIdleAnimation();
		GameData.preventInteraction(false);
	}
	
	/// <summary>
	/// Uses the same timing and 3 in 11 roll as panForGold, with the shovel shown during the
	/// animation.
	/// </summary>
	private IEnumerator shovelForGold() {
		GameData.preventInteraction(true);
		m_kJerrod.shovel(true);
		
		m_kJerrod.Animation.start("Shoveling", true);
		yield return new WaitForSeconds(1.0f);
		
		m_kGameManager.Sound.playSfx("ShovelForGold", false, 0.15f);
		yield return new WaitForSeconds(2.0f);
		
		m_kGameManager.Sound.playSfx("ShovelForGold", false, 0.15f);
		yield return new WaitForSeconds(0.5f);
		
		if(m_bFoundGold) {
			ParserValues.addCondition("Nothing");
		} else if(Random.Range(0, 11) <= 2) {
			startEvent("FoundGold");
			m_bFoundGold = true;
		} else {
			ParserValues.addCondition("Nothing");
		}
		
		m_kJerrod.shovel(false);
		m_kJerrod.Animation.startIdleAnimation();
		GameData.preventInteraction(false);
	}
	
	/// <summary>
	/// FoundGold adds 20..34 gold, creating the inventory item only when none is held, then counts
	/// the find and one point. After every event the mule is looked up: Mule, unless it is missing
	/// or tied in the barn, otherwise MuleJames. Only PauseMule and ResumeMule act on it.
	/// </summary>
	public override void startEvent(string sName) {
		if(sName == "Pan") {
			StartCoroutine(panForGold());
		} else if(sName == "Shovel") {
			StartCoroutine(shovelForGold());
		} else if(sName == "FoundGold") {
			ItemHandler kItemHandler = new ItemHandler();
			
			int nGold = Random.Range(20, 35);
			if(!m_kGameManager.Inventory.hasItem(Defines.Items.GoldId)) {
				kItemHandler.addItem(Defines.Items.GoldId, nGold);
				GameData.addGold(nGold);
				
			} else {
				GameData.addGold(nGold);
			}
			
			GameData.AmericanRiverGoldFound++;
			GameData.addPoints(1);
			
			m_kGameManager.Sound.playSfx("GetPointsww", false, 0.3f);
			m_kGameManager.Sound.playSfx("HappyShout", false, 0.35f);
		} else if(sName == "JerrodHangs") {
			StartCoroutine(m_kGameManager.jerrodDies());
		} else if(sName == "Random") {
			// Clears Random1..Random6 before setting a new one, so only one stays set.
			removeRandomText();
			
			ParserValues.addCondition("Random" + Random.Range(1, 7));
		}
		
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
			kMule = Tools.findGameObject<Mule>("MuleJames");
		
		if(kMule != null) {
			if(sName == "PauseMule") {
				kMule.pause();
			} else if(sName == "ResumeMule") {
				kMule.resume();
			}
		}
		
		base.startEvent(sName);
	}
	
	private void removeRandomText() {
		for(int nI = 1; nI <= 6; nI++) {
			ParserValues.removeCondition("Random" + nI);
		}
	}
	
	/// <summary>
	/// On leaving, re-enables the shadow renderer and destroys the cutter and any ripples object.
	/// </summary>
	public override void change() {
		base.change();
		
		if(m_kShadow != null) {
			m_kShadow.renderer.enabled = true;
		}
		
		if(m_kCubeCutter != null && m_kCubeCutter.gameObject != null)
			Destroy(m_kCubeCutter.gameObject);
		
		if(m_kWaterRipples != null && m_kWaterRipples.gameObject != null)
			Destroy(m_kWaterRipples.gameObject);
	}
}
