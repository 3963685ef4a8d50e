/*
 * Boots each loaded level and coordinates the game session. On Awake it records the screen size,
 * finds or creates the scene's service objects, picks a City subtype from the level index, and
 * then hands itself to the services so they can reach one another through its properties. After
 * that wiring it places Jerrod and any tied mule at the entry point given by the stored spawn
 * color. When a save is being loaded, it then overwrites that state from the save data.
 * changeScene maps a color to a level index, pauses, stores the spawn color for the next Awake and
 * loads the level, while two state fields gate timers, NPC animations, sound, cursor and inventory
 * bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameManager: MonoBehaviour 
{   
    /// <summary>
    /// Shared collision texture, handed to Collision, AStarMovement, SceneChanger, InputMouse and
    /// InputTouch in initializeObjects.
    /// </summary>
    public Texture2D m_kCollisionMask;
    /// <summary>
    /// Level index loaded when a scene change is requested with the red color; the ten fields below
    /// do the same for their colors, and sceneNumber chooses among them.
    /// </summary>
    public int m_nRed;
    public int m_nOrange;
    public int m_nYellow;
    public int m_nLightGreen;
    public int m_nDarkGreen;
    public int m_nLightBlue;
    public int m_nBlue;
    public int m_nDarkBlue;
    public int m_nPurple;
    public int m_nPink;
    public int m_nBrown;
    /// <summary>
    /// Set from the inspector; nothing in this class assigns it, yet pausing, resuming, scene
    /// changes, save and load all call into it.
    /// </summary>
    public Scene m_kScene;
    
    /// <summary>
    /// The scene and city text files are passed to the input parser, and the scene event file to
    /// the event parser, in initializeObjects.
    /// </summary>
    public TextAsset m_kSceneFile;
    public TextAsset m_kCityFile;
    public TextAsset m_kSceneEventFile;
    public TextAsset m_kCityEventFile;

    public bool m_bDebugJerrodWest = false;
    
    private GameState m_eGameState;
    private PauseState m_ePauseState;

    private int m_nLoadedSaveGame;
    
    
    private AStarMovement m_kAStarMouseMovement;
    private Jerrod m_kJerrod;
    private Inventory m_kInventory;
    private Mouse m_kMouse;
    private InputMouse m_kInputMouse;
    private InputTouch m_kInputTouch;
    private InputParser m_kInputParser;
    private InputHandler m_kInputHandler;
    private SceneSpawner m_kSceneSpawner;
    private MessageBox m_kMessageBox;
    private NPCSpawner m_kNPCSpawner;
    private MessageHandler m_kMessageHandler;
    private ChoiceDialog m_kChoiceDialog;
    private CaptionBar m_kCaptionBar;
    private Sound m_kSound;
    private AgiInventory m_kAgiInventory;
    private ItemInspector m_kItemInspector;
    private City m_kCity;
    private SceneChanger m_kSceneChanger;
    private Menu m_kMenu;

    /// <summary>
    /// Where Jerrod walks to after spawning in mouse mode; spawnJerrod writes it and the spawnMule
    /// coroutine reads it to aim the mule.
    /// </summary>
    private Vector3 m_kJerrodTargetSpawnPosition;
    
    
    private static bool m_bStartSceneLoaded = false;

    /// <summary>
    /// Screen size captured in Awake and refreshed by updateStartResolution; startResolution
    /// returns it as a Vector2.
    /// </summary>
    private int m_nStartScreenWidth = 0;
    private int m_nStartScreenHeight = 0;

    private bool m_bChangeResolution=false;
    
    
    /// <summary>
    /// Order matters here: initialize finds the objects, initializeObjects wires them, spawning
    /// then relies on the wired Jerrod and scene, and checkLoadGame runs last so saved data
    /// overrides the fresh spawn.
    /// </summary>
    private void Awake()
    {
        // Captured before anything else so startResolution reports the size the level started
        // with.
        m_nStartScreenWidth = Screen.width;
        m_nStartScreenHeight = Screen.height;

        // Empties the animal registry before this level's objects are set up.
        AnimalCollector.clear();

        Debug.Log("GameManager initialize");

        initialize();

        Debug.Log("GameManager initializeObjects");

        initializeObjects();
        
        Debug.Log("GameManager initializeObjects done");

        // During a cut scene neither Jerrod nor the mules are placed.
        if(!GameData.cutScene())
        {
            spawnJerrod();
            StartCoroutine(spawnMule());
        }
        
        checkLoadGame();
    }

    /// <summary>
    /// Places Jerrod at the entry point matching the spawn color stored by changeScene, then starts
    /// him walking into view. It runs only when Jerrod's IsSpawning flag is set, and it leaves the
    /// SceneSpawner property null once it has finished.
    /// </summary>
    private void spawnJerrod()
    {
        if (!m_kJerrod.IsSpawning)
            return;

        Color kSpawnColor = GameData.spawnColor();

        Vector3 kSpawnPosition = Vector3.zero;
        
        // A scene may pin the entry for a color; that fixed point is then scaled by how far along
        // the color band Jerrod currently is, otherwise the spawner computes the point itself.
        if(m_kScene.isSpawnPositionFixed(kSpawnColor))
        {
            kSpawnPosition = m_kScene.getSpawnPosition(kSpawnColor, m_kSceneSpawner.colorPercent(kSpawnColor, m_kJerrod.getPosition()));
        }
        else
        {
            kSpawnPosition = m_kSceneSpawner.spawnPosition(kSpawnColor, m_kJerrod.getPosition());
        }
        
        

        m_kJerrod.spawn(kSpawnPosition);

        
        // In keyboard mode the scene may override the walk direction for this entry, and the
        // direction is only changed if it differs.
        if(GameData.keyboardMovement())
        {
            WalkDirection kNewDirection = m_kScene.moveDirection(kSpawnColor, m_kJerrod.MovementKeyboard.walkDirection());
            if(kNewDirection!= m_kJerrod.MovementKeyboard.walkDirection())
            {
                m_kJerrod.MovementKeyboard.changeDirection(kNewDirection);   
            }
        }
        else
        {
            // In mouse mode Jerrod walks from the spawn point to a target, and input interaction
            // is blocked while he moves.
            Vector2 kSpawnHdPosition = Calculator.UnityToHd(m_kJerrod.getPosition());
            Vector3 kTargetSpawnPosition = Vector3.zero;

            // The scene may replace the HD position through the ref argument with a fixed walk-in
            // target; otherwise the nearest on-screen position is used.
            if (m_kScene.isWalkingToFixedPosition(kSpawnColor, ref kSpawnHdPosition))
            {
                Debug.Log("WALK INTO SCENE");
                
                kTargetSpawnPosition = Calculator.HdPixelToUnity(kSpawnHdPosition);
                if (m_kJerrod.Transform.position != kTargetSpawnPosition)
                {
                    m_kJerrod.Movement.preventInteractionWhileMoving();
                    StartCoroutine(m_kJerrod.Movement.moveTo(kTargetSpawnPosition));
                }
            }
            else
            {
                Vector2 kPosition = Calculator.UnityToHd(m_kJerrod.Transform.position);
                kTargetSpawnPosition = Tools.inScreenPosition(kPosition);
                if (m_kJerrod.Transform.position != kTargetSpawnPosition)
                {
                    m_kJerrod.Movement.preventInteractionWhileMoving();
                    StartCoroutine(m_kJerrod.Movement.moveTo(kTargetSpawnPosition));
                }
            }
            
            // Only this mouse-mode branch assigns the target; in keyboard mode the field keeps its
            // previous value.
            m_kJerrodTargetSpawnPosition = kTargetSpawnPosition;
        
        }
        
        

        // Dropping the spawner after the first placement makes the SceneSpawner property return
        // null from here on. InputMouse and InputTouch already received the reference in
        // initializeObjects.
        m_kSceneSpawner = null;
    }
    
    /// <summary>
    /// Coroutine that brings each tied mule in with Jerrod. It places the mule on Jerrod's HD spawn
    /// point facing his walk-in target, and if that point is off screen it first walks the mule to
    /// the nearest on-screen position. It then waits half a second and starts the mule following
    /// him.
    /// </summary>
    private IEnumerator spawnMule()
    {
        foreach (string sMuleName in SceneWithMules.ms_kMuleBrandings.Keys)
        {   
            Mule kMule = Tools.findGameObject<Mule>(sMuleName);
            if (kMule != null && kMule.status() == Mule.Status.Tied)
            {
                // Registers the mule's name as a parser condition so scene scripts can react to
                // its presence.
                ParserValues.addCondition(sMuleName);

                // Stops the mule's own and its movement's running coroutines so earlier behaviour
                // cannot fight the placement below.
                kMule.StopAllCoroutines();
                kMule.Movement.StopAllCoroutines();

                Vector2 kJerrodSpawnPoint = m_kJerrod.getHdPosition();
                Vector2 kJerrodTargetPoint = Calculator.UnityToHd(m_kJerrodTargetSpawnPosition);
                    
                Vector2 kMuleSpawnpoint = kJerrodSpawnPoint;
                Vector2 kMuleTargetpoint = kJerrodTargetPoint;

                if(kJerrodSpawnPoint.x == kJerrodTargetPoint.x)
                {
                    if (kMuleSpawnpoint.x < 0.0f || !m_kAStarMouseMovement.isTileFree(Calculator.HdPixelToScreenPixel(kMuleTargetpoint)))
                    {
                    }
                }
                else
                {
                
                    if (kMuleSpawnpoint.y < 0.0f  || !m_kAStarMouseMovement.isTileFree(Calculator.HdPixelToScreenPixel(kMuleTargetpoint)))
                    {
                    }
                }

                kMule.Transform.position = Calculator.HdPixelToUnity(kMuleSpawnpoint);

                Tools.lookAtPosition(kMule.Transform, Calculator.HdPixelToUnity(kMuleTargetpoint));

                if (!Tools.IsInScreen(kMule.getHdPosition()))
                {
                    Vector3 kTargetPosition = Tools.inScreenPosition(kMule.getHdPosition());

                    // Copies Jerrod's facing so the mule enters in the same direction before its
                    // walk-in.
                    kMule.Transform.eulerAngles = m_kJerrod.Transform.eulerAngles;

                    // Yielding on the nested coroutine holds this loop until the mule is on
                    // screen, so mules are brought in one after another.
                    yield return StartCoroutine(kMule.Movement.moveTo(kTargetPosition));
                }

                yield return new WaitForSeconds(0.5f);

                StartCoroutine(kMule.followJerrod());
            }
        }
    }

    /// <summary>
    /// sets whether the resolution should be changed
    /// </summary>
    public void changeResolution(bool bChangeResolution)
    {
        this.m_bChangeResolution = bChangeResolution;
    }

    /// <summary>
    /// updates the start resolution
    /// </summary>
    public void updateStartResolution()
    {
        this.m_nStartScreenWidth = Screen.width;
        this.m_nStartScreenHeight = Screen.height;
    }

    /// <summary>
    /// returns the start resolution
    /// </summary>
    /// <returns>returns the start resolution</returns>
    public Vector2 startResolution()
    {
        return new Vector2(m_nStartScreenWidth, m_nStartScreenHeight);
    }
    
    void Update () 
    {
       
    }

    /// <summary>
    /// Finds or creates the scene's service objects and chooses which Jerrod variant is active. It
    /// must run before initializeObjects, which dereferences most of these fields.
    /// </summary>
    private void initialize()
    {
        // Level index 245 starts paused in menu state; every other level starts running with no
        // pause reason.
        m_eGameState = Application.loadedLevel == 245 ? GameState.Pause : GameState.Running;
        m_ePauseState = Application.loadedLevel == 245 ? PauseState.Menu : PauseState.None;

        // Ensures a root object named "Layers" exists at the origin with unit scale.
        if(!GameObject.Find("Layers"))
        {
            GameObject kLayerObject = new GameObject();
            kLayerObject.name = "Layers";
            kLayerObject.transform.position = Vector3.zero;
            kLayerObject.transform.localScale = new Vector3(1, 1, 1);
        }

        initCity();
        
        m_kInventory = Tools.findGameObject<Inventory>("Inventory");

        // The save is read here, before the Jerrod lookup, only to learn whether the west variant
        // is needed; the rest of the save is applied later in checkLoadGame.
        if(GameData.LoadedGame)
        {
            String kSaveName = String.Empty;
            kSaveName = PlayerPrefs.GetString("SaveGame", String.Empty);
            
            SaveGame kLoadedSaveGame = new SaveGame();
            SaveData kData = new SaveData();
            
            if(kLoadedSaveGame.load(kSaveName, ref kData))
            {
                GameData.WestJerrod = kData.WestJerrod;
            }
        }

        m_kJerrod = Tools.findGameObject<Jerrod>("Jerrod");
        
        // If an object named "Jerrod" exists but the west variant is wanted, it is swapped. If
        // none is named "Jerrod" and the west variant is not wanted, the west one is replaced with
        // a freshly instantiated "Jerrod". In any other case the existing object is kept, and the
        // line below falls back to the west name.
        if(m_kJerrod != null && GameData.WestJerrod)
        {
            changeJerrod();
        }
        else if(m_kJerrod == null && !GameData.WestJerrod)
        {
            changeToBrooklynJerrod();
        }
        
        if(m_kJerrod == null)
            m_kJerrod = Tools.findGameObject<Jerrod>(Defines.Jerrod.WestName);

        m_kMouse = Tools.findGameObject<Mouse>("Mouse");
        m_kNPCSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
        m_kMessageBox = Tools.findGameObject<MessageBox>("MessageBox");
        m_kMessageHandler = Tools.findGameObject<MessageHandler>("MessageHandler");
        // Unlike the other lookups, Sound is fetched with GameObject.Find and GetComponent.
        m_kSound = GameObject.Find("Sound").GetComponent(typeof(Sound)) as Sound;
        
        // InputHandler and SceneChanger are created here rather than found in the scene.
        m_kInputHandler = Tools.createGameObject<InputHandler>("InputHandler");
        m_kSceneChanger = Tools.createGameObject<SceneChanger>("SceneChanger");
        
        m_kAgiInventory = Tools.findGameObject<AgiInventory>("AgiInventory");

        m_kItemInspector = Tools.findGameObject<ItemInspector>("ItemInspector");

        m_kSceneSpawner = new SceneSpawner();

        m_kMenu = Tools.findGameObject<Menu>("Menu");
    }

    /// <summary>
    /// Coroutine that waits one second, resizes Jerrod between the scene's min and max character
    /// sizes, and moves him onto the nearest free A* tile using pixel coordinates.
    /// </summary>
    IEnumerator debugJerrodSize()
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("Debug Size");
        m_kJerrod.DynamicObjects.changeSize(m_kScene.m_fCharacterMinSize, m_kScene.m_fCharacterMaxSize);
        Vector2 kPosition = m_kAStarMouseMovement.searchFreeTile(Calculator.UnityToPixel(m_kJerrod.getPosition()), true);
        m_kJerrod.Transform.position = Calculator.PixelToUnity(kPosition);
    }

    /// <summary>
    /// Chooses the City subtype from the loaded level index, and the first matching branch wins.
    /// For example, level 20 gets Brooklyn, level 51 skips the earlier ranges and gets Jungle, and
    /// level 11 is excluded from the Brooklyn range and gets WestAmerica. Every subtype except the
    /// base City also adds a city condition for the parser.
    /// </summary>
    private void initCity()
    {
        int nCurrentScene = Application.loadedLevel;
        
        // Levels 0 and 5 get the base City and add no city condition.
        if(nCurrentScene == 0 || nCurrentScene == 5)
        {
            m_kCity = new GameObject().AddComponent(typeof(City)) as City; 
        }
        else if(nCurrentScene <= 32 && nCurrentScene != 11 && nCurrentScene != 12)
        {
            m_kCity = new GameObject().AddComponent(typeof(Brooklyn)) as Brooklyn; 
            ParserValues.addCityCondition("Brooklyn");
        }
        else if((nCurrentScene >= 42 && nCurrentScene <= 44) || (nCurrentScene >= 54 && nCurrentScene <= 56))
        {
            m_kCity = new GameObject().AddComponent(typeof(Ship)) as Ship; 
            ParserValues.addCityCondition("Ship");
        }
        else if((nCurrentScene >= 114 && nCurrentScene <= 120))
        {
            m_kCity = new GameObject().AddComponent(typeof(Camp)) as Camp; 
            ParserValues.addCityCondition("Camp");
        }
        else if((nCurrentScene >= 145 && nCurrentScene <= 162) || 
            nCurrentScene == 193 || nCurrentScene == 194)
        {
            m_kCity = new GameObject().AddComponent(typeof(Mine)) as Mine; 
            ParserValues.addCityCondition("Mine");
        }
        else if(nCurrentScene == 51 || nCurrentScene == 52 ||     
            nCurrentScene == 92 || nCurrentScene == 93 ||     
            nCurrentScene == 94 || nCurrentScene == 95)
        {
            m_kCity = new GameObject().AddComponent(typeof(Jungle)) as Jungle; 
            ParserValues.addCityCondition("Ship");
        }
        else
        {
            m_kCity = new GameObject().AddComponent(typeof(WestAmerica)) as WestAmerica;
            ParserValues.addCityCondition("WestAmerica");
        }
    }

    /// <summary>
    /// Passes this manager to the services in dependency order. GameData is registered first so the
    /// services can reach the manager. SceneChanger is ready before Jerrod receives it, and
    /// InputHandler is initialized before its parser, mouse and touch handlers are read.
    /// </summary>
    private void initializeObjects()
    {
        GameData.gameManager(this);
        
        // This collision worker is shared only with Jerrod; the A* movement keeps its own
        // reference to the mask.
        Collision kCollitionWorker = new Collision(m_kCollisionMask);
    
        m_kAStarMouseMovement = new AStarMovement();
        m_kAStarMouseMovement.setCollisionMask(m_kCollisionMask);
        
        m_kSceneChanger.initialize(this, m_kCollisionMask);
        
        m_kJerrod.initialize(kCollitionWorker, this, m_kAStarMouseMovement, m_kSceneChanger);
        
        
        m_kInputHandler.initialize(this);
        m_kInputParser = m_kInputHandler.InputParser();
        m_kInputMouse = m_kInputHandler.InputMouse;
        m_kInputTouch = m_kInputHandler.InputTouch;
        
        m_kAgiInventory.initialize(this);
        
        m_kCaptionBar = Tools.findGameObject<CaptionBar>("CaptionBar");
        // This local lookup is the object that is initialized below; the m_kMessageHandler field
        // is filled separately in initialize.
        MessageHandler kMessageHandler = Tools.findGameObject<MessageHandler>("MessageHandler");

        m_kChoiceDialog = Tools.findGameObject<ChoiceDialog>("ChoiceDialog");
        m_kChoiceDialog.setGameManager(this);
        
        kMessageHandler.initialize(this);

        Events.initalize(this);
        Conversation.initialize(this);
        m_kInventory.initialize(this);
        // The control mode chosen in the options: cursor and touch bar, or neither.
        commitOptions();
        m_kNPCSpawner.initialize(this);
        m_kCaptionBar.initialize(this);

        // The City is null-checked here, although initCity always tries to create one.
        if(m_kCity != null)
        {
            m_kCity.initialize(this);
        }

        m_kInputParser.initialize(this, m_kSceneFile, m_kCityFile);

        EventParserHandler kEventParser = Tools.createGameObject<EventParserHandler>("EventParser");
        kEventParser.initialize(this, m_kSceneEventFile);

        // Both input handlers receive the scene spawner, which spawnJerrod later sets to null on
        // this manager.
        m_kInputMouse.initialize(m_kCollisionMask, m_kSceneSpawner, this);
        m_kInputTouch.initialize(m_kCollisionMask, m_kSceneSpawner, this);

        m_kMessageBox.initialize(this);
    }

    /// <summary>
    /// Pauses through setGameState and also halts Jerrod's current movement.
    /// </summary>
    public void pause()
    {
        setGameState(GameState.Pause);
        m_kJerrod.stopMovement();
    }
    
    public void resume()
    {
        setGameState(GameState.Running);
    }

    /// <summary>
    /// Assigning either property goes through the setters below, so the side effects run, whereas
    /// internal code sometimes writes the fields directly to skip them.
    /// </summary>
    public GameState Gamestate
    {
        get { return m_eGameState; }
        set{ setGameState(value); }
    }
    
    public PauseState PauseState
    {
        get { return m_ePauseState; }
        set{ setPauseState(value); }
    }

    /// <summary>
    /// Switches between running and paused and applies the matching side effects. Resuming clears
    /// the pause reason, restarts NPC animations, timers and the scene, resets the cursor to 0, and
    /// resumes sound only if the previous pause reason was Menu. Pausing stops Jerrod's coroutines,
    /// timers and NPC animations.
    /// </summary>
    private void setGameState(GameState eGameState)
    {
        // Read before the state changes because the running branch resets m_ePauseState to None.
        bool bShowSound = (m_ePauseState == PauseState.Menu);
        
        m_eGameState = eGameState;
        
        if(m_eGameState == GameState.Running)
        {
            m_ePauseState = PauseState.None;
            m_kNPCSpawner.resumeAnimations();

            if (GameData.keyboardMovement())
            {
                m_kMouse.hide();
            }

            m_kMouse.setCursor(0u);
            Timings.resume();
            if (bShowSound)
            {
                m_kSound.resume();
            }
            m_kScene.resume();
            // Command-line mode has its own inventory list (Tab) and info bar instead of the bar.
            m_kInventory.IsVisible = !GameData.keyboardMovement();
        }
        else
        {
            m_kJerrod.StopAllCoroutines();
            Timings.pause();
            m_kNPCSpawner.stopAnimations();

            // Only a menu pause hides the input parser.
            if (m_ePauseState == PauseState.Menu)
                    m_kInputParser.hide();
        }
    }
    
    /// <summary>
    /// Sets the pause reason and forces the paused state without calling setGameState, so timers
    /// and NPC animations are left as they are and only the scene is paused. A menu pause also
    /// shows the mouse and pauses sound.
    /// </summary>
    private void setPauseState(PauseState ePauseState)
    {
        m_eGameState = GameState.Pause;
        m_ePauseState = ePauseState;
        m_kScene.pause();
        
        if(m_ePauseState == PauseState.Menu)
        {
            m_kMouse.show();
            m_kSound.pause();
        }
    }

    /// <summary>
    /// Maps a transition color to a configured level index by testing the eleven colors in order;
    /// the first match wins, and -1 means no match.
    /// </summary>
    private int sceneNumber(Color kSceneColor)
    {
        if(PixelCheck.compare(kSceneColor, PixelCheck.Red))
        {
            return m_nRed;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.Orange))
        {
            return m_nOrange;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.Yellow))
        {
            return m_nYellow;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.LightGreen))
        {
            return m_nLightGreen;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.DarkGreen))
        {
            return m_nDarkGreen;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.LightBlue))
        {
            return m_nLightBlue;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.Blue))
        {
            return m_nBlue;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.DarkBlue))
        {
            return m_nDarkBlue;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.Purple))
        {
            return m_nPurple;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.Pink))
        {
            return m_nPink;
        }
        else if(PixelCheck.compare(kSceneColor, PixelCheck.Brown))
        {
            return m_nBrown;
        }
        
        return -1;
    }
    
    /// <summary>
    /// Clears the NPC spawner's objects together with their parser values before a level is
    /// unloaded.
    /// </summary>
    public void collectGarbage()
    {
        m_kNPCSpawner.clearWithParserValues();
    }

    /// <summary>
    /// Applies the control-mode option: the mouse is shown in mouse mode, while keyboard mode hides
    /// both the mouse and the inventory bar. Called during initializeObjects, so m_kMouse and
    /// m_kInventory must already be found.
    /// </summary>
    public void commitOptions()
    {
        if (!GameData.keyboardMovement())
        {
            m_kMouse.show();
        }
        else
        {
            m_kMouse.hide();
            m_kInventory.IsVisible = false;
        }

    }

    /// <summary>
    /// Loads a level by index directly, skipping the cut-scene, death and zero checks and the
    /// spawn-color bookkeeping of the color overload.
    /// </summary>
    public void changeScene(int nIndex)
    {
        
        collectGarbage();
        m_kScene.change();
        AnimalCollector.clear();
        Application.LoadLevel(nIndex);
    }
    
    public void changeScene(Color kSceneColor)
    {
        changeScene(sceneNumber(kSceneColor), kSceneColor);
    }
    
    /// <summary>
    /// Performs a color-triggered scene change. Nothing happens during a cut scene or after death,
    /// and index 0 is refused with an error. A non-negative index stores the spawn color, tidies up
    /// and loads the level. A negative index, as from an unmatched color, undoes the pause: it
    /// stays paused in Message state if a message is showing, otherwise it runs again.
    /// </summary>
    public void changeScene(int nSceneNumber, Color kSceneColor)
    {
        if (GameData.cutScene() || GameData.JerrodDied)
        {
            return;
        }

        if (nSceneNumber == 0)
        {
            Debug.LogError("Abort Change To Intro!!");
            return;
        }

        setGameState(GameState.Pause);
        m_ePauseState = PauseState.SceneChange;
        // Stored before loading so the next level's spawnJerrod can pick the matching entry point.
        GameData.spawnColor(kSceneColor);

        if(nSceneNumber >= 0)
        {
            if(m_kCity != null)
            {
                m_kCity.changeScene();
            }
            
            m_kScene.change();
            
            collectGarbage();
            
            // spawnJerrod returns early unless this flag is set.
            m_kJerrod.IsSpawning = true;

            // Records the level being left before the load replaces Application.loadedLevel.
            GameData.PreviousScene = Application.loadedLevel;

            AnimalCollector.clear();
            Application.LoadLevel(nSceneNumber);
        }
        else
        {
            if(m_kMessageHandler.IsVisible)
            {
                m_eGameState = GameState.Pause;
                m_ePauseState = PauseState.Message;     
            }
            else
            {
                setGameState(GameState.Running);
                m_ePauseState = PauseState.None;    
            }
            
            return;
        }
    }
    
    /// <summary>
    /// Replaces the current Jerrod with the west prefab at z -20 and renames it to the west name,
    /// then hides the axe and shovel renderers. It logs an error for either child that is missing.
    /// m_kJerrod must be non-null on entry.
    /// </summary>
    public void changeJerrod()
    {
        GameData.WestJerrod = true;

        GameObject kNewJerrod = Instantiate(Resources.Load("Prefabs/JerrodOld"), new Vector3(0f, 0f, -20f), Quaternion.identity) as GameObject;
        
        // Destroyed immediately rather than at frame end, so lookups by name later in the same
        // frame no longer find the old object.
        DestroyImmediate(m_kJerrod.gameObject);
        
        m_kJerrod = kNewJerrod.GetComponent<Jerrod>();
        m_kJerrod.gameObject.name = Defines.Jerrod.WestName;
        
        GameObject kPick = Tools.findGameObjectChild(m_kJerrod.gameObject, "Axe");
        if (kPick == null)
        {
            Debug.LogError("CANT FIND PICK FROM WEST_JERROD");
        }
        else
        {
            kPick.renderer.enabled = false;
        }
        
        GameObject kShovel = Tools.findGameObjectChild(m_kJerrod.gameObject, "Shovel");
        if (kShovel == null)
        {
            Debug.LogError("CANT FIND SHOVEL FROM WEST_JERROD");
        }
        else
        {
            kShovel.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Removes the west Jerrod if present and instantiates the Brooklyn prefab at z -20, named
    /// "Jerrod", then clears the west flag.
    /// </summary>
    private void changeToBrooklynJerrod()
    {
        m_kJerrod = Tools.findGameObject<Jerrod>(Defines.Jerrod.WestName);

        if (m_kJerrod != null)
        {
            DestroyImmediate(m_kJerrod.gameObject);
        }

        GameObject kNewJerrod = Instantiate(Resources.Load("Prefabs/Jerrod"), new Vector3(0f, 0f, -20f), Quaternion.identity) as GameObject;

        m_kJerrod = kNewJerrod.GetComponent<Jerrod>();
        m_kJerrod.gameObject.name = "Jerrod";

        GameData.WestJerrod = false;
    }
    
    /// <summary>
    /// Coroutine run on death. It polls each frame until no message is visible, waits 1.25 seconds,
    /// stops timers and clears parser city and conditions. It then sets JerrodDied, which makes
    /// changeScene refuse further changes, hides Jerrod, shows the game-over menu and plays the
    /// death music.
    /// </summary>
    public IEnumerator jerrodDies()
    {
        while(m_kMessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1.25f);
        Timings.stop();
        ParserValues.clearCity();
        ParserValues.clearConditions();
        GameData.JerrodDied = true;
        
        m_kJerrod.hide();
        m_kJerrod.Animation.startIdleAnimation();
        m_kMenu.showGameOver();
        // The fields are written directly so setGameState's side effects do not run.
        m_eGameState = GameState.Pause;
        m_ePauseState = PauseState.Menu;
        Sound kSound = Tools.findGameObject<Sound>("Sound");
        kSound.playMusic("10. Death Song (You're Dead)", 0.35f, false);
    }
    
    /// <summary>
    /// Like jerrodDies, but shows the normal menu and leaves Jerrod visible and the state fields
    /// unchanged.
    /// </summary>
    public IEnumerator endGame()
    {
        while (m_kMessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1.25f);
        Timings.stop();
        ParserValues.clearCity();
        ParserValues.clearConditions();

        GameData.JerrodDied = true;
        m_kJerrod.Animation.startIdleAnimation();
        m_kMenu.show();
    }
    
    
    /// <summary>
    /// Collects the session state into SaveData and writes it to the given slot, returning
    /// SaveGame.save's result. The mule entries are stored only when a name is set and a matching
    /// object is found in the scene.
    /// </summary>
    public bool save(String sSlot, String sName, String sDate)
    {
        
        SaveData kData = new SaveData();
        
        // player
        kData.position(m_kJerrod.getPosition());
        
        if(GameData.MuleName != String.Empty)
        {
            Mule kMule = Tools.findGameObject<Mule>(GameData.MuleName);
            
            if(kMule != null)
            {
                kData.MuleName = GameData.MuleName;
                kData.MuleStatus = GameData.MuleStatus;
                kData.mulePosition(kMule.getPosition());
            
                kData.MuleTiedAtBarScene = kMule.tiedAtBarScene();            
                kData.muleTiedPosition(kMule.tiedAtBarPosition());
            }
        }
        
        if(GameData.TiedInBarnMuleName != String.Empty)
        {
            Mule kTiedInBarnMule = Tools.findGameObject<Mule>(GameData.TiedInBarnMuleName);
            
            if(kTiedInBarnMule != null)
            {
                kData.MuleTiedInBarnScene = kTiedInBarnMule.TiedInBarnScene;
                kData.TiedInBarnMule = GameData.TiedInBarnMuleName;
                kData.muleTiedInBarnPosition(kTiedInBarnMule.TiedInBarnPosition);
            }
        }
        
        kData.InventoryItems = m_kInventory.getItems();
        kData.Timings = Timings.times();
        kData.Scene = Application.loadedLevel;
        // Conditions come from the scene, while city conditions and items come from the static
        // ParserValues.
        kData.ParserConditions = m_kScene.parserValues();
        kData.CityParserConditions = ParserValues.CityConditions;
        kData.ParserItems = ParserValues.Items;
        
        kData.Npcs = this.NPCSpawner.npcIndexAndPositions();

        kData.NpcTargetPositions = this.NPCSpawner.npcTargetPositions();
        kData.NpcSpawnPositions = this.NPCSpawner.npcSpawnPositions();
        
        kData.Points = GameData.points();
        kData.Money = GameData.money();
        kData.Gold = GameData.gold();
        
        kData.SceneValues = m_kScene.saveValues();
        
        kData.Name = sName;
        kData.Date = sDate;
        kData.Lit = GameData.Lit;
        kData.WestJerrod = GameData.WestJerrod;
        kData.AmericanRiverEastCoordinate = GameData.AmericanRiverEastCoordinate;
        kData.AmericanRiverSouthCoordinate = GameData.AmericanRiverSouthCoordinate;
        kData.AmericanRiverGoldFound = GameData.AmericanRiverGoldFound;

        kData.AddedPointsIds = GameData.AddedPointsIds;

        SaveGame kGame = new SaveGame();
        return kGame.save(sSlot, kData);
    }
    
    /// <summary>
    /// Saves to slot "0" under the name "Autosave", with the current time formatted in 12-hour
    /// clock with an AM/PM marker.
    /// </summary>
    public void autosave()
    {
        String sDate = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm tt");
        save("0", "Autosave", sDate);
    }
    
    /// <summary>
    /// Reads the named save and, on success, marks a pending load, stores the save name under the
    /// "SaveGame" preference and loads the saved level. After that load, initialize and
    /// checkLoadGame read that preference back to apply the data. Returns false, with the level
    /// unchanged, when the save cannot be read.
    /// </summary>
    public bool load(String sName)
    {
        m_kJerrod.stopMovement();
        
        SaveGame kGame = new SaveGame();
        
        SaveData kData = null;
        if(kGame.load(sName, ref kData))
        {
            GameData.LoadedGame = true;
            PlayerPrefs.SetString("SaveGame", sName);
            ParserValues.clearCity();
            m_kScene.change();
            Application.LoadLevel(kData.Scene);    
                    
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Applies a pending save after the normal spawn in Awake. It restores Jerrod's position,
    /// respawns saved mules with their status, and restores parser conditions, timers, inventory,
    /// queued NPCs, GameData values and finally the scene's own values.
    /// </summary>
    private void checkLoadGame()
    {   
        if(GameData.LoadedGame)
        {  
            String kSaveName = String.Empty;
            kSaveName = PlayerPrefs.GetString("SaveGame", String.Empty);
            
            SaveGame kLoadedSaveGame = new SaveGame();
            SaveData kData = new SaveData();

            if(kLoadedSaveGame.load(kSaveName, ref kData))
            {            
                m_kJerrod.setPosition(kData.position());
                
                // Looks for a Torchlight on "Jerrod"; when none is found, any Torchlight on
                // "JerrodOld" is removed. Exceptions from the lookup are ignored.
                try
                {
                    Torchlight torchlight = Tools.findGameObject<Torchlight>("Jerrod");
                    if (torchlight == null)
                    {
                        // maybe we have the old jerrod with torch
                        torchlight = Tools.findGameObject<Torchlight>("JerrodOld");
                        if (torchlight != null)
                        {
                            Destroy(torchlight);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Existing mules are destroyed first so the respawned ones below do not duplicate
                // them by name.
                deleteMules();
                
                if(kData.MuleName != String.Empty)
                {    
                    GameData.MuleName = kData.MuleName;
                    GameData.MuleStatus = kData.MuleStatus;
                    
                    Mule kMule = spawnMule(kData.MuleName, kData.mulePosition());
                
                    switch(GameData.MuleStatus)
                    {
                    case Mule.Status.Tied:
                        kMule.tie();
                        break;
                    case Mule.Status.Follow:
                        kMule.free();
                        break;
                    case Mule.Status.TiedAtBar:
                        kMule.tieAtBar();
                        kMule.tiedAtBarScene(kData.MuleTiedAtBarScene);
                        kMule.tiedAtBarPosition(kData.muleTiedPosition());
                        break;
                    case Mule.Status.ReachedMine:
                        kMule.reachedMine();
                        break;
                    // A paused mule is tied and then paused; statuses not listed get no extra call
                    // before loaded().
                    case Mule.Status.Pause:
                        kMule.tie();
                        kMule.pause();
                        break;
                    }
                    
                    kMule.loaded();
                }

                if (kData.TiedInBarnMule != String.Empty && kData.TiedInBarnMule != null)
                {
                    GameData.TiedInBarnMuleName = kData.TiedInBarnMule;
                    
                    int nScene = kData.MuleTiedInBarnScene;
                    Mule kTiedInBarnMule = null;
                    // The barn mule is placed at its saved position only in its own level,
                    // otherwise at (5000, 0, 0). In both cases it keeps its saved scene and
                    // position.
                    if(Application.loadedLevel == nScene)
                    {
                        kTiedInBarnMule = spawnMule(kData.TiedInBarnMule, kData.muleTiedInBarnPosition());    
                    }
                    else
                    {
                        kTiedInBarnMule = spawnMule(kData.TiedInBarnMule, new Vector3(5000f, 0f, 0f));    
                    }
                    
                    kTiedInBarnMule.status(Mule.Status.TiedInBarn);
                    kTiedInBarnMule.TiedInBarnScene = nScene;
                    kTiedInBarnMule.TiedInBarnPosition = kData.muleTiedInBarnPosition();
                    kTiedInBarnMule.loaded();
                }

                ParserValues.Conditions = kData.ParserConditions;
                ParserValues.CityConditions = kData.CityParserConditions;

                // Timers are stopped before the saved times are set.
                Timings.stop();
                Timings.setTimes(kData.Timings);

                ItemHandler kItemHandler = new ItemHandler();
                kItemHandler.addItems(kData.InventoryItems);

                m_kScene.queueNpcs(kData.Npcs, kData.NpcTargetPositions, kData.NpcSpawnPositions);

                GameData.JerrodDied = false;
                
                GameData.MuleName = kData.MuleName;
                GameData.MuleStatus = kData.MuleStatus;
                GameData.TiedInBarnMuleName = kData.TiedInBarnMule;

                GameData.points(kData.Points);
                GameData.money(kData.Money);
                GameData.gold(kData.Gold);
                
                GameData.Lit = kData.Lit;
                // Resets the item price to 0 after a load.
                GameData.itemPrice(0);

                GameData.AddedPointsIds = kData.AddedPointsIds;

                GameData.AmericanRiverEastCoordinate = kData.AmericanRiverEastCoordinate;
                GameData.AmericanRiverSouthCoordinate = kData.AmericanRiverSouthCoordinate;
                GameData.AmericanRiverGoldFound = kData.AmericanRiverGoldFound;
                
                GameData.WestJerrod = kData.WestJerrod;
                
                if(m_kJerrod.Animation != null)
                {
                    m_kJerrod.Animation.startIdleAnimation();
                }
                
                m_kJerrod.forceLooked(false);
                m_kJerrod.Animation.startIdleAnimation();
                
                Tools.lookUp(m_kJerrod.Transform);
                
                // Keyboard mode is exposed to the parser as the city condition "KeyboardMovement".
                if(GameData.keyboardMovement())
                    ParserValues.addCityCondition("KeyboardMovement");

                // Scene values are applied last, after all global state has been restored.
                m_kScene.load(kData.SceneValues);
            }
        }
    }
    
    private void OnGUI()
    {   
    }

    public Texture2D CollisionMask 
    {
        get { return m_kCollisionMask; }
    }

    public AStarMovement AStarMouseMovement 
    {
        get { return m_kAStarMouseMovement;}
    }

    /// <summary>
    /// Returns the current Jerrod, which changeJerrod can replace with a new object.
    /// </summary>
    public Jerrod Jerrod 
    {
        get { return m_kJerrod;}
    }

    public NPCSpawner NPCSpawner
    {
        get { return m_kNPCSpawner;}
    }

    public Scene Scene 
    {
        get { return m_kScene;}
    }

    public Menu Menu 
    {
        get { return m_kMenu;}
    }

    public Inventory Inventory 
    {
        get { return m_kInventory;}
    }

    public InputParser ParserInput 
    {
        get { return m_kInputParser;}
    }

    public MessageBox MessageBox 
    {
        get { return m_kMessageBox;}
    }

    public ChoiceDialog ChoiceDialog 
    {
        get { return m_kChoiceDialog;}
    }

    public City City 
    {
        get { return m_kCity;}
    }

    public MessageHandler MessageHandler 
    {
        get { return m_kMessageHandler;}
    }

    public CaptionBar CaptionBar 
    {
        get { return m_kCaptionBar;}
    }

    public Sound Sound 
    {
        get { return m_kSound;}
    }

    public AgiInventory AgiInventory 
    {
        get { return m_kAgiInventory;}
    }

    public ItemInspector ItemInspector 
    {
        get { return m_kItemInspector;}
    }

    public InputHandler InputHandler 
    {
        get { return m_kInputHandler;}
    }

    public InputMouse InputMouse 
    {
        get { return m_kInputMouse;}
    }

    public InputTouch InputTouch 
    {
        get { return m_kInputTouch;}
    }

    /// <summary>
    /// Null once spawnJerrod has run.
    /// </summary>
    public SceneSpawner SceneSpawner 
    {
        get { return m_kSceneSpawner;}
    }
    
    public Mule spawnMule(String sName, Vector3 kPosition)
    {
        return spawnMule(sName, kPosition, Vector3.zero);
    }
    
    /// <summary>
    /// Instantiates the mule prefab at the origin, moves it to the given position and applies the
    /// Euler rotation only when it is non-zero, so a zero vector keeps the identity rotation. The
    /// mule and its child "Mule" are both given sName.
    /// </summary>
    public Mule spawnMule(String sName, Vector3 kPosition, Vector3 kRotation)
    {
        Transform kMuleTransform = Instantiate(Initializer.mulePrefab(), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as Transform;
        kMuleTransform.position = kPosition;
        if(kRotation != Vector3.zero)
        {
            Quaternion kAngle = new Quaternion();
            kAngle.eulerAngles = kRotation;
            kMuleTransform.rotation = kAngle;
        }
        
        Mule kMule = kMuleTransform.gameObject.GetComponent<Mule>();
        kMule.changeName(sName);
        
        kMuleTransform.FindChild("Mule").gameObject.name = sName;
        
        return kMule;
    }

    /// <summary>
    /// Same placement pattern as spawnMule for any prefab: instantiate, set position, and rotate
    /// only for a non-zero Euler vector.
    /// </summary>
    public GameObject createPrefab(GameObject kPrefab, Vector3 kPosition, Vector3 kRotation)
    {
        GameObject kNewObject = Instantiate(kPrefab, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as GameObject;
        Transform kNewTransform = kNewObject.transform;
        kNewTransform.position = kPosition;

        if (kRotation != Vector3.zero)
        {
            Quaternion kAngle = new Quaternion();
            kAngle.eulerAngles = kRotation;
            kNewTransform.rotation = kAngle;
        }

        return kNewTransform.gameObject;
    }
    

    
    /// <summary>
    /// Destroys every mule found under a branding name, after stopping its coroutines and removing
    /// it from the animal registry. Names with no object are skipped.
    /// </summary>
    public void deleteMules()
    {
        foreach(string sMuleName in SceneWithMules.ms_kMuleBrandings.Keys)
        {            
            Mule kMule = Tools.findGameObject<Mule>(sMuleName);
            if(kMule != null)
            {
                kMule.stopAllCoroutines();
                AnimalCollector.remove(kMule.gameObject);
                // Immediate destruction lets a mule with the same name be spawned in the same
                // frame, as checkLoadGame does.
                DestroyImmediate(kMule.gameObject);
            }
        }
    }
}
