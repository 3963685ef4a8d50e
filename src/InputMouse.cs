/*
 * Turns mouse position and button input into hovering, cursor changes, walking, scene exits and
 * Look/Use/Talk/item commands for an adventure scene. Each frame, update runs hover, which picks
 * what is under the cursor in the order NPC, scene object, animal, then texture pixel. It then
 * runs smartCursorUpdate, which tells a short click from a press held over 175 ms, and
 * changeSceneCursor, which samples a collision mask. A held press opens a paused radial menu that
 * onGui draws and updatePauseState resolves on release, through setMouseStateFromChoices and
 * startInteraction. initialize must run before any update call, because the constructor never sets
 * m_kGameManager or the texture list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The type keeps hover results in string fields between calls: m_sCurrentObject, m_sHoveredNpc and
/// m_sHoveredAnimal. These are read later by currentObjectName, so a click acts on whatever the
/// last hover pass found.
/// </summary>
public class InputMouse
{
	/// <summary>
	/// Times how long the left button has been held, so a short click can be told apart from a
	/// press that opens the choice menu.
	/// </summary>
	private Timer m_kHoldDownTimer = new Timer();
    private string[] m_asMouseState = { string.Empty, "Look", "Take", "Use", "Talk", "Walk", string.Empty };
    
	private GameManager m_kGameManager;
    /// <summary>
    /// Holds either a "Scene_&lt;name&gt;_&lt;Use|Look&gt;" string built by checkObject or
    /// hoveredObject, a raw texture name from hoveredTexture, an NPC name or an animal name.
    /// </summary>
    private string m_sCurrentObject = string.Empty;
    private MovementMouse m_kMovementMouse;
    private string m_sHoveredNpc = string.Empty;
	private string m_sHoveredAnimal = string.Empty;
	private string m_sClickedNpc = string.Empty;
	private string m_sClickedObject = string.Empty;
	private string m_sItem;
	
	private List<Texture2D> m_akTextures;
    private Texture2D[] m_akIconTextures;
    private Texture2D[] m_akIconBackgroundTextures;
    private Texture2D m_kCollisionMask;
	private Color m_kCollisionColor;
    
    private bool m_bClicked;
    private bool m_bSmartCursor;
	private bool m_bIsInitialized;
	private bool m_bHoveredBlockade;
	private bool m_bSmarCursorActive;
    private bool m_bSmartChoiceVisible;
	private bool m_bUseItemWith;
	private bool m_bLookAtItem;
	private bool m_bChangeScene;

    private uint m_unCurrentState;
	/// <summary>
	/// The menu option under the cursor while paused: 0 for the left icon, the value of
	/// m_unHoveredObject for the right icon, and 6 for the bottom icon.
	/// </summary>
	private uint m_unHoveredIcon;
	/// <summary>
	/// Set by hover: 0 means the target only offers Look, 1 means Use and 2 means Talk. The menu
	/// uses it as the index of the right icon and as the preselected choice.
	/// </summary>
	private uint m_unHoveredObject;
	
    private enum MouseState { 
        Walk,
        Look,
        Use,
        Talk,
        ChangeScene,
        HoldItem,
		None, 
        NumberOfStates, 
    }
    
    private MouseState m_eMouseState;
    
	private Mouse m_kMouse;
    private Jerrod m_kJerrod;

    
    private Vector2 m_kMousePosition;
	private Vector2 m_kHoldDownStartPoint;
	
    private Rect m_kLeftIconRect;
    private Rect m_kMiddleIconRect;
    private Rect m_kRightIconRect;
    private Rect m_kBottomIconRect;
	
    private int nTest;

    public InputMouse(MovementMouse kMouseMovement)

    {
        m_kMovementMouse = kMouseMovement;
        m_eMouseState = MouseState.Walk;
        m_bHoveredBlockade = false;


		// The cursor object is looked up before changeCursor runs, because changeCursor calls
		// m_kMouse.setCursor. All flags are still false here, so the normal cursor is chosen.
		m_kMouse = Tools.findGameObject<Mouse>("Mouse");
        changeCursor();

        // Eight icons make up the menu: left 0/1, right 2/3 or 4/5, and bottom 6/7, with the
        // second of each pair being the highlighted one. Resources.Load yields null for a missing
        // path, so a wrong entry in Defines only shows up when drawing.
        m_akIconTextures = new Texture2D[8];
        for ( int i = 0; i < m_akIconTextures.Length; ++i)
        {
            m_akIconTextures[i] = (Texture2D) Resources.Load(Defines.InputMouse.Icons[i], typeof(Texture2D));
        }
        // Seven backgrounds: left 0/1, right 2/3, bottom 4/5 and the middle 6.
        m_akIconBackgroundTextures = new Texture2D[7];
        for ( int i = 0; i < m_akIconBackgroundTextures.Length; ++i)
        {
            m_akIconBackgroundTextures[i] = (Texture2D) Resources.Load(Defines.InputMouse.Backgrounds[i], typeof(Texture2D));
        }
	}
    
    public void update()
    { 		
		// While the player character's HD position is off screen, the whole frame is skipped,
		// including the inventory toggle below.
		if (!Tools.IsInScreen(m_kGameManager.Jerrod.getHdPosition()))
		{
			return;
		}
        
        m_kMousePosition = new Vector2(AspectRatioEnforcer.mousePosition.x, AspectRatioEnforcer.mousePosition.y);
		

        // The inventory is shown only while the pointer is within 50 units of AspectScreenHeight.
        // This flag later decides whether clicks go to the scene or to inventory items.
        if (m_kMousePosition.y > Defines.AspectScreenHeight - 50f)
        {
            m_kGameManager.Inventory.IsVisible = true;
        }
        else
        {
            m_kGameManager.Inventory.IsVisible = false;
        }

		hover();
		
        smartCursorUpdate();

		// Runs after hover, because it reads the blockade flag that hoveredObject set this frame.
		changeSceneCursor();
		
		if (GameData.showCaption())
		{
			showCaption();
		}
    }

    public void updatePauseState()
    {       
        m_kMousePosition = new Vector2(AspectRatioEnforcer.mousePosition.x, AspectRatioEnforcer.mousePosition.y);
        
        // Converts to the same GUI space used to build the icon rects in showSmartChoices: y is
        // flipped against AspectScreenHeight and both offsets are added. With a height of 720 and
        // zero offsets, mouse y 100 becomes 620.
        Vector2 mousePos = new Vector2(m_kMousePosition.x + AspectRatioEnforcer.xOffset, Defines.AspectScreenHeight - m_kMousePosition.y + AspectRatioEnforcer.yOffset);
        // The checks have no final else, so when the pointer is over the middle icon or outside
        // all rects, the last hovered choice stays selected.
        if (m_kLeftIconRect.Contains(mousePos))
        {
            m_unHoveredIcon = 0;
        }
        else if (m_kRightIconRect.Contains(mousePos))
        {
            m_unHoveredIcon = m_unHoveredObject;
        }
        else if (m_kBottomIconRect.Contains(mousePos))
        {
            m_unHoveredIcon = 6;
        }
        
        // The menu is resolved on the first frame the left button is no longer held. The state has
        // to be set before startInteraction reads it, and the game is resumed first.
        if (!Input.GetKey(KeyCode.Mouse0))
        {
            setMouseStateFromChoices();
            Debug.Log("MouseState: " + m_eMouseState);
            resumeFromSmartChoices();
            startInteraction();
        }
    }
    
    public void updateWithBlockedMovement()
    {
        m_kMousePosition = new Vector2(AspectRatioEnforcer.mousePosition.x, AspectRatioEnforcer.mousePosition.y);

		// This variant lets hovering and captions work while movement is blocked. A left click
		// then only issues an "examine" command for the hovered target and starts no walking or
		// menu.
		hover();
		if (GameData.showCaption())
		{
			showCaption();
		}
        
        if (Input.GetMouseButtonDown(0) && m_eMouseState != MouseState.ChangeScene)
        {
			m_sClickedObject = currentObjectName();
            if (m_sClickedObject != string.Empty)
            {
                m_kGameManager.ParserInput.parse("examine " + currentObjectName());
            }
        }
    }
    
    /// <summary>
    /// Reads click, press and release and decides between using a held item, walking, leaving the
    /// scene and opening the choice menu. The order of the blocks matters, as noted below.
    /// </summary>
    private void smartCursorUpdate()
    {
		

        // With an item held, a left press is spent on using it and the method returns, so the same
        // press never starts the hold timer or a walk.
        if (m_eMouseState == MouseState.HoldItem && Input.GetKeyDown(KeyCode.Mouse0))
        {
            // When the inventory is hidden the item is tried on the scene target. When it is
            // visible, it is combined with the inventory item under the pointer.
            if (!m_kGameManager.Inventory.IsVisible)
            {
                m_kGameManager.Scene.useItemWith(m_sItem, currentObjectName());
                m_kGameManager.City.useItemWith(m_sItem, currentObjectName());
            }
            else
            {
                m_kGameManager.City.useItemWithItem(m_sItem, m_kGameManager.Inventory.hoveredItem());
            }
            
            // The item is dropped and the cursor reset only when the inventory did not report a
            // combination.
            if (!m_kGameManager.Inventory.CombinedItems)
            {
                m_kGameManager.Inventory.looseItem();
                m_kMouse.setCursor(Defines.Mouse.NormalCursor);
            }
            return;
        }

        // The inventory is told about every press: true for the left button, false for the right.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            m_kGameManager.Inventory.grabItem(true);
        }
        else if (Input.GetMouseButtonDown(1))
        {
            m_kGameManager.Inventory.grabItem(false);
        }

        // This check comes before the timer start below, so on the frame of the press the timer
        // cannot already count as expired. Stopping the timer here makes the later release skip
        // the walk branch, and updatePauseState handles the release instead.
        if (m_kHoldDownTimer.IsRunning && m_kHoldDownTimer.timeElapsedInMilliseconds() > 175.0f)
        {
            m_kGameManager.Jerrod.Animation.IsTurning = false;
            m_kMovementMouse.stopCoroutines();
            showSmartChoices();
            m_kHoldDownTimer.stop();           
            return;
        }
        
        if (Input.GetKeyDown(KeyCode.Mouse0) )
        {
            // Presses while the inventory is shown never start the timer, so they never cause a
            // walk or open the menu.
            if ( !m_kGameManager.Inventory.IsVisible  )
            {
				m_kHoldDownStartPoint = m_kMousePosition;
				
                m_kHoldDownTimer.start();
            }
        }

        // A release while the timer still runs means a click shorter than 175 ms: the character
        // walks to the pointer, or walks to the scene exit when the cursor is in ChangeScene mode.
        if (Input.GetKeyUp(KeyCode.Mouse0) && m_kHoldDownTimer.IsRunning)
        {
			m_kMovementMouse.stopCoroutines();
            m_kHoldDownTimer.stop();
			
			if (m_eMouseState == MouseState.ChangeScene)
			{
				m_kGameManager.Scene.startMoveToSceneEnd(m_kMousePosition);
			}
			else
			{
				m_kGameManager.Scene.startWalkTo(m_kMousePosition);
			}
        }
    }

    private void resumeFromSmartChoices()
    {
        m_kGameManager.Gamestate = GameState.Running;
        m_bSmartChoiceVisible = false;
    }
    
    /// <summary>
    /// Maps the menu choice to a state: 0 to Look, 1 to Use, 2 to Talk, and anything else, such as
    /// the bottom icon's 6, to None. None matches no branch in startInteraction, so it only resets
    /// the state to Walk.
    /// </summary>
    private void setMouseStateFromChoices()
    {
        if (m_unHoveredIcon == 0)
        {
            m_eMouseState = MouseState.Look;
        }
        else if (m_unHoveredIcon == 1)
        {
            m_eMouseState = MouseState.Use;
        }
        else if (m_unHoveredIcon == 2)
        {
            m_eMouseState = MouseState.Talk;
        }
        else
        {
            m_eMouseState = MouseState.None;
        }
    }

    /// <summary>
    /// Lays out four equal rects around the pointer in GUI space. With a 32-wide icon (half 16),
    /// mouse x 200 and zero offset, the middle rect starts at 184, the left at 144 and the right at
    /// 224. The bottom rect is shifted 40 down instead.
    /// </summary>
    private void showSmartChoices()
    {
        float nMiddleIconHeight = m_kMouse.m_akIcons[0].height * 0.5f;
        float nMiddleIconWidth = m_kMouse.m_akIcons[0].width * 0.5f;
        
        m_kLeftIconRect = new Rect(
            m_kMousePosition.x - nMiddleIconWidth - 40f + AspectRatioEnforcer.xOffset, 
            Defines.AspectScreenHeight - m_kMousePosition.y - nMiddleIconHeight  + AspectRatioEnforcer.yOffset, 
            m_akIconTextures[0].width, 
            m_akIconTextures[0].height);

        m_kRightIconRect = new Rect(
           m_kMousePosition.x - nMiddleIconWidth + 40f + AspectRatioEnforcer.xOffset,
           Defines.AspectScreenHeight - m_kMousePosition.y - nMiddleIconHeight + AspectRatioEnforcer.yOffset,
           m_akIconTextures[0].width,
           m_akIconTextures[0].height);

        m_kMiddleIconRect = new Rect(
          m_kMousePosition.x - nMiddleIconWidth + AspectRatioEnforcer.xOffset,
          Defines.AspectScreenHeight - m_kMousePosition.y - nMiddleIconHeight + AspectRatioEnforcer.yOffset,
          m_akIconTextures[0].width,
          m_akIconTextures[0].height);

        m_kBottomIconRect = new Rect(
          m_kMousePosition.x - nMiddleIconWidth + AspectRatioEnforcer.xOffset,
          Defines.AspectScreenHeight - m_kMousePosition.y + 40f - nMiddleIconHeight + AspectRatioEnforcer.yOffset,
          m_akIconTextures[0].width,
          m_akIconTextures[0].height);

        // Preselects the option that fits the hovered target, so releasing without moving picks
        // Look, Use or Talk directly.
        m_unHoveredIcon = m_unHoveredObject;

        m_bSmartChoiceVisible = true;
        // Switching to the Pause state and the MouseChoices pause state is what makes the menu
        // active until updatePauseState calls resumeFromSmartChoices.
        m_kGameManager.Gamestate = GameState.Pause;
        m_kGameManager.PauseState = PauseState.MouseChoices;
    }
	
	/// <summary>
	/// Runs the action chosen for the current m_eMouseState and then resets the state to Walk. The
	/// Use and Talk branches return early when nothing suitable is hovered.
	/// </summary>
	private void startInteraction()
	{
        if (m_eMouseState == MouseState.Walk)
        {
            m_kMovementMouse.start(m_kMousePosition);
        }
        else if (m_eMouseState == MouseState.Look)
        {
			if (m_sHoveredNpc != string.Empty)
			{
				// The parser's conditions for every other NPC are removed while "examine boy" is
				// parsed, so the command resolves to the hovered NPC. They are restored right
				// after.
				List<string> akNpcList = m_kGameManager.NPCSpawner.getNpcNames();
				Tools.removeNpcConditionsExcept(akNpcList, m_sHoveredNpc);
				m_kGameManager.ParserInput.parse("examine boy");
				Tools.addNpcConditions(akNpcList);
			}
			else if (m_sHoveredAnimal != string.Empty)
			{
				// Animals follow the same pattern: only the hovered animal's condition stays while
				// the look runs, and then every animal's condition is added back.
				foreach (GameObject animal in AnimalCollector.Animals)
				{
					ParserValues.removeCondition(animal.name);
				}
				
				ParserValues.addCondition(m_sHoveredAnimal);
				m_kGameManager.Scene.look(m_sHoveredAnimal);
				
				foreach (GameObject animal in AnimalCollector.Animals)
				{
					ParserValues.addCondition(animal.name);
				}
			}
			else
            {
				m_sClickedObject = currentObjectName();
                // Marks the click as a look, so useObject parses an examine command instead of
                // using the object.
                m_bLookAtItem = true;
                m_kGameManager.Scene.look(currentObjectName());
            }
        }
        else if (m_eMouseState == MouseState.Use)
        {
            if (m_sCurrentObject == string.Empty)
            {
                return;
            }
			m_sClickedObject = currentObjectName();
			m_kGameManager.Jerrod.stopMovement();
	        m_kGameManager.Scene.use(m_sClickedObject);
	        m_kGameManager.City.use(m_sClickedObject);
            m_bUseItemWith = false;
            m_bLookAtItem = false;
        }
        else if (m_eMouseState == MouseState.Talk)
        {            
            if (m_sHoveredNpc == string.Empty)
            {
                return;
            }
            
            m_sClickedNpc = m_sHoveredNpc;
            NPC npc = m_kGameManager.NPCSpawner.npc(m_sHoveredNpc);
			// NPCs that can talk from a distance are spoken to at once. Otherwise the NPC is
			// paused and the character walks over first. m_sClickedNpc is set before either path,
			// because speakToNpc reads it.
			if (npc.conversationFromDistance())
			{
				speakToNpc();
			}
			else
			{
				npc.pauseMovement();
				m_kGameManager.Jerrod.MovementMouse.startMoveToNpc(m_sClickedNpc);	
			}
        }
        else if (m_eMouseState == MouseState.ChangeScene)
        {
            m_kJerrod.MovementMouse.startMoveToSceneEnd(m_kMousePosition);
        }
        else if (m_eMouseState == MouseState.HoldItem)
        {
            m_sClickedObject = currentObjectName();
            m_kGameManager.Scene.useItemWith(m_sItem, currentObjectName());
            m_kGameManager.City.useItemWith(m_sItem, currentObjectName());
            m_bUseItemWith = true;
            m_kGameManager.Inventory.looseItem();
        }
        m_eMouseState = MouseState.Walk; 
	}
    
    private void resumeNpcMovement()
    {
        if (m_sClickedNpc != string.Empty)
        {
            // The field is cleared before the NPC is resumed, so a second call does nothing.
            string sClickedNpc = m_sClickedNpc;
            m_sClickedNpc = string.Empty;
            NPC clickedNpc = m_kGameManager.NPCSpawner.npcObject(sClickedNpc).GetComponent<NPC>();
            clickedNpc.resumeMovement();
        }
    }

    /// <summary>
    /// Narrows the parser conditions to the clicked NPC, as the Look branch does, and parses the
    /// sentence the scene returns for speaking to it. An empty sentence is skipped, but the
    /// conditions are still restored.
    /// </summary>
    public void speakToNpc()
    {
        if (m_sClickedNpc == string.Empty)
        {
            return;
        }

        List<string> akNpcList = m_kGameManager.NPCSpawner.getNpcNames();
        Tools.removeNpcConditionsExcept(akNpcList, m_sClickedNpc);
        
        string sTalkToSentence = m_kGameManager.Scene.speak(m_sClickedNpc);
        if (sTalkToSentence != string.Empty)
        {
            m_kGameManager.ParserInput.parse(sTalkToSentence);
        }
        
        Tools.addNpcConditions(akNpcList);
    }

    /// <summary>
    /// Repeats the last interaction on m_sClickedObject, chosen by the flags that startInteraction
    /// set: an item use when m_bUseItemWith is set, an examine when m_bLookAtItem is set, and
    /// otherwise a plain use.
    /// </summary>
    private void useObject()
    {
		if (m_sClickedObject == string.Empty)
		{
			Debug.Log("ClickedObject is \"\"");
			return;
		}
		
        if (m_bUseItemWith)
        {
            m_kGameManager.Scene.useItemWith(m_sItem, m_sClickedObject);
            m_kGameManager.City.useItemWith(m_sItem, m_sClickedObject);
        }
        else if (m_bLookAtItem)
        {
            m_kGameManager.ParserInput.parse("examine " + m_sClickedObject);
        }
        else
        {
            m_kGameManager.Scene.use(m_sClickedObject);
        }
	}
	
	/// <summary>
	/// Priority order: NPCs, then scene objects, then animals, then texture pixels. The empty
	/// branches are needed because hoveredObject and hoveredAnimal set m_sCurrentObject and
	/// m_unHoveredObject themselves.
	/// </summary>
	private void hover()
	{
		if (hoverNPC())
		{
			m_sCurrentObject = m_sHoveredNpc;
			// These two NPC names are treated as look-only targets.
			if (m_sHoveredNpc == "DrivingMan" || m_sHoveredNpc == "DrivingMan2")
			{
				m_unHoveredObject = 0;
			}
			else
			{
				m_unHoveredObject = 2;
			}
		}
		else if (hoveredObject())
		{

		}
		else if (hoveredAnimal())
		{
		
		}
		else if (hoveredTexture())
		{
			// Safe to call only here, because hoveredTexture accepts only names with at least five
			// '_' parts, and currentObjectType reads part 2.
			m_unHoveredObject = currentObjectType();		
		}
		else
		{
			m_sCurrentObject = string.Empty;
			m_unHoveredObject = 0;
		}
		
		// Any target offering Use or Talk switches to the highlighted cursor through changeCursor
		// below.
		if (m_unHoveredObject > 0)
		{
			m_bSmarCursorActive = true;
		}
		else
		{
			m_bSmarCursorActive = false;
		}
		
		changeCursor();
        
        DebugDraw.point(m_kMousePosition, Color.green);
	}

    /// <summary>
    /// Finds the Use, blockade and Look areas under the pointer in HD coordinates, checked in that
    /// order. It also sets m_bHoveredBlockade whenever the pointer is in an area that blocks a
    /// scene change, which keeps changeSceneCursor from showing the exit cursor there.
    /// </summary>
    private bool hoveredObject()
    {
        m_bHoveredBlockade = false;
        List<Blockade> akBlockades = m_kGameManager.Scene.getBlockades();
        List<UseObject> akUseObjects = m_kGameManager.Scene.getUseObjects();
		List<LookObject> akLookObjects = m_kGameManager.Scene.getLookObjects();
        Vector2 kHdMousePosition = Calculator.ScreenToHd(m_kMousePosition); 
        
        // find Use
        for (int i = 0; i < akUseObjects.Count; ++i)
        {
            if (checkObject(akUseObjects[i], kHdMousePosition, "Use"))
            {
                m_unHoveredObject = 1;
                return true;
            }
            if (objectPreventSceneChange(akUseObjects[i], kHdMousePosition) )
            {
                m_bHoveredBlockade = true;
            }
        }

        // This loop is reached only when no Use object matched, since a match returns at once.
        for (int i = 0; i < akBlockades.Count; ++i)
        {
            if (objectPreventSceneChange(akBlockades[i], kHdMousePosition) )
            {
                m_bHoveredBlockade = true;
            }
            // use due to blockade
            if (akBlockades[i].UseRectangle.Contains(kHdMousePosition))
            {
                // Blockade names need at least two '_' parts. The first part becomes the name, so
                // "Gate_1" yields "Scene_Gate_Use".
                string[] imageParts = Regex.Split(akBlockades[i].gameObject.name, "_");
                if (imageParts.Length < 2)
                {
                    Debug.Log("Mouseinteraction::hoveredObject WRONG UseObject name:" + akBlockades[i].gameObject.name);
                    continue;
                }
                m_sCurrentObject = "Scene_" + imageParts[0] + "_Use";
                m_sHoveredAnimal = string.Empty;
                m_bHoveredBlockade = true;
                m_unHoveredObject = 1;
                return true;
            }
        }
		// find Look
		for (int i = 0; i < akLookObjects.Count; ++i)
        {
            if (checkObject(akLookObjects[i], kHdMousePosition, "Look"))
            {
                m_unHoveredObject = 0;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// On a hit, m_sCurrentObject is built from the first '_' part of the game object name plus
    /// sState: "Door_01" with "Use" gives "Scene_Door_Use". Inactive or null objects never match.
    /// </summary>
    private bool checkObject(InteractiveObject kUseObject, Vector2 kHdMousePosition, string sState)
    {
        if (kUseObject == null || kUseObject.IsActive == false)
        {
            return false;
        }

        if (kUseObject.UseRectangle.Contains(kHdMousePosition))
        {
            string[] imageParts = Regex.Split(kUseObject.gameObject.name, "_");
            if (imageParts.Length < 2)
            {
                Debug.Log("Mouseinteraction::hoveredObject WRONG UseObject name:" + kUseObject.gameObject.name);
                return false;
            }
            m_sCurrentObject = "Scene_" + imageParts[0] + "_" + sState;
            // Any hit also counts as a blockade, so the scene-exit cursor is suppressed over
            // interactive objects.
            m_bHoveredBlockade = true;
			m_sHoveredAnimal = string.Empty;
            return true;
        }
        return false;
    }

    private bool objectPreventSceneChange(UseObject kUseObject, Vector2 kHdMousePosition)
    {
        if (kUseObject.IsBlockingSceneChange)
        {
            if (kUseObject.BlockSceneChange.Contains(kHdMousePosition) && kUseObject.IsActive)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maps part 2 of m_sCurrentObject, compared in lower case, to a menu type: "use" gives 1, and
    /// "move", "look" or anything else gives 0. A name with fewer than three '_' parts makes the
    /// index throw.
    /// </summary>
    private uint currentObjectType()
    {
		string[] objectProperties = m_sCurrentObject.Split(new char[] {'_'});
		string sObjectState = objectProperties[2];
		sObjectState = sObjectState.ToLower();
		if (sObjectState == "move")
		{
			return 0;
		}
		else if (sObjectState == "look")
		{
			return 0;
		}
		else if (sObjectState == "use")
		{
			return 1;
		}
		else
		{
    	   return 0;
		}
    }
    
    /// <summary>
    /// An NPC or animal name takes precedence over the scene object. Otherwise the name is the part
    /// at index 1 of m_sCurrentObject split on '_', which is "Door" for "Scene_Door_Use".
    /// </summary>
    private string currentObjectName()
    {
        if (m_sHoveredNpc != string.Empty)
        {
            return m_sHoveredNpc;
        }
		else if (m_sHoveredAnimal != string.Empty)
		{
			return m_sHoveredAnimal;
		}
        return StringHelper.splitString('_', m_sCurrentObject, 1);
    }
	
	/// <summary>
	/// Sets or clears the ChangeScene state from the colour of the collision mask under the
	/// pointer. Hovering a blockade or holding an item turns an active ChangeScene into None and
	/// skips the lookup.
	/// </summary>
	private void changeSceneCursor()
	{
		if (m_bHoveredBlockade || m_eMouseState == MouseState.HoldItem)
		{
			if (m_eMouseState == MouseState.ChangeScene)
			{
				m_eMouseState = MouseState.None;
				m_bChangeScene = false;
				changeCursor();
			}
			return;
		}
		
		// The pointer is converted to collision-mask pixel space, and the cast to int truncates it
		// before GetPixel.
		Vector2 kMousePosition = Calculator.ScreenToCollision(m_kMousePosition); 
		Color kCursor = m_kCollisionMask.GetPixel((int)kMousePosition.x , (int)kMousePosition.y);
		
		if (PixelCheck.IsSceneColor(kCursor) ||
			PixelCheck.compare(kCursor, PixelCheck.Brown) ||
			PixelCheck.compare(kCursor, PixelCheck.LightRed))
		{
			m_kCollisionColor = kCursor;
			m_eMouseState = MouseState.ChangeScene;
			m_bChangeScene = true;
			changeCursor();
			return;
		}
		// Only leaving an exit area resets the state to Walk. Other states are left as they are,
		// so a held item or a menu choice is not overwritten.
		if (m_eMouseState == MouseState.ChangeScene)
		{
			m_eMouseState = MouseState.Walk; 
			m_bChangeScene = false;
			changeCursor();
		}
	}

    /// <summary>
    /// Returns the first NPC, in spawner order, whose hover rect contains the raw screen mouse
    /// position, and records its name. When none matches, the stored name is cleared, which also
    /// changes what currentObjectName returns.
    /// </summary>
    private bool hoverNPC()
    {
        Dictionary<string ,Vector3> akNpcAndPositons = m_kGameManager.NPCSpawner.npcsAndPositions();
        List<string> akNpcList = m_kGameManager.NPCSpawner.getNpcNames();
        for (int i = 0; i < akNpcList.Count; ++i)
        {
            NPC npc = m_kGameManager.NPCSpawner.npc(akNpcList[i]);


			// Calculate the rectangle from which the npc is hoverable
            Rect StickingRectangle = npc.hoverRect();

            // Debug
            DebugDraw.rectangle(StickingRectangle, Color.magenta);

            if (StickingRectangle.Contains(m_kMousePosition))
            {
                m_sHoveredNpc = akNpcList[i];
				return true;
            }
        }        
        m_sHoveredNpc = string.Empty;
        return false;
    }

	/// <summary>
	/// Null entries and objects without an Animal component are skipped. A hit always records the
	/// name, but only a usable animal becomes the current object with Use type 1.
	/// </summary>
	private bool hoveredAnimal()
	{
		foreach (GameObject animal in AnimalCollector.Animals)
		{
            if(animal == null)
            {
                continue;
            }
			Animal kAnimal = animal.GetComponent<Animal>();
            if(kAnimal == null)
            {
                continue;
            }
			Rect hoverRect = kAnimal.hoverRect();
			if (hoverRect.Contains(m_kMousePosition))
			{
				m_sHoveredAnimal = kAnimal.name;
				if (kAnimal.isUsable())
				{
					m_sCurrentObject = kAnimal.name;
					m_unHoveredObject = 1;
				}
				return true;
			}
		}

		m_sHoveredAnimal = string.Empty;
		return false;
	}

	/// <summary>
	/// Texture names must have at least five '_' parts. Part 2 names the interaction ("none" is
	/// ignored), and parts 3 and 4 are the integer HD offsets of the texture. Non-numeric offsets
	/// make Convert.ToInt32 throw.
	/// </summary>
	private bool hoveredTexture()
	{
        Vector2 kHdMousePosition = Calculator.ScreenToHd(m_kMousePosition);
        for (int i = 0; i < m_akTextures.Count; ++i)
        {
            Texture2D kTexture = m_akTextures[i];
            if (kTexture == null)
            {
                continue;
            }
            string sTextureName = kTexture.name;
            string[] imageParts = Regex.Split(sTextureName, "_");
            if (imageParts.Length < 5)
            {
                Debug.Log("MouseInteraction::hoveredObject WRONG image name: " + sTextureName);
                continue;
            }
            if (imageParts[2].ToLower() == "none")
            {
                continue;
            }
            int nOffsetX = Convert.ToInt32(imageParts[3]);
            int nOffsetY = Convert.ToInt32(imageParts[4]);
            // Converts to pixel coordinates inside the texture. With offsets 100 and 50 and the HD
            // mouse at (130, 70), the pixel read is (30, 20).
            int nPixelX = (int)kHdMousePosition.x - nOffsetX;
            int nPixelY = (int)kHdMousePosition.y - nOffsetY;
            if (!mouseOutsideTexture(nPixelX, nPixelY, kTexture))
            {
                continue;
            }
            // Only pixels with alpha above 0.1 count, so transparent parts of a texture's bounds
            // can be clicked through to textures later in the list.
            if (kTexture.GetPixel(nPixelX, nPixelY).a > 0.1f)
            {
                m_sCurrentObject = sTextureName;
                return true;
            }
        }
        return false;
	}

	/// <summary>
	/// Returns true when both coordinates are at least 0 and at most the texture's width and
	/// height. hoveredTexture reads a pixel only on true.
	/// </summary>
	bool mouseOutsideTexture(int nMousePositionX, int nMousePositionY, Texture2D kTexture)
	{
		if (nMousePositionX < 0 || nMousePositionY < 0)
		{
			return false;
		}
		if (nMousePositionX > kTexture.width|| nMousePositionY > kTexture.height)
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// Picks a cursor by priority: the highlighted cursor when a Use or Talk target is hovered,
    /// then the scene-change cursor, then the normal one.
    /// </summary>
    public void changeCursor()
    {
        if (m_bSmarCursorActive)
        {
            m_kMouse.setCursor(Defines.Mouse.ShineCursor);
        }
        else if (m_bChangeScene)
        {
			m_kMouse.setCursor(Defines.Mouse.ChangeSceneCursor);
        }
        else
        {
            m_kMouse.setCursor(Defines.Mouse.NormalCursor);
        }
    }
    
    /// <summary>
    /// Lets other code force a cursor. Only the scene-change cursor also changes the input state.
    /// </summary>
    public void changeCursor(uint unCursor)
    {
		if (unCursor == Defines.Mouse.ChangeSceneCursor)
		{
            m_eMouseState = MouseState.ChangeScene;
		}
        m_kMouse.setCursor(unCursor);
    }

	/// <summary>
	/// Strips trailing digits from the hovered name for display. For "Guard12" the loop counts 2
	/// digits and cutString is given 0 and 5. A name made only of digits counts its full length.
	/// </summary>
	public string captionText()
	{
        string sName = currentObjectName();

        int nNumber = 0;
        for (int i = sName.Length - 1; i >= 0; --i)
        {
            char c = sName[i];
            if (Char.IsNumber(c))
            {
                ++nNumber;
            }
            else
            {
                break;
            }
        }

        sName = StringHelper.cutString(sName, 0, sName.Length - nNumber);

        return sName;
	}

	private void showCaption()
	{
        string sName = captionText();

        // Captions are suppressed while a message is shown, so they do not replace it in the
        // caption bar.
        if (m_kGameManager.PauseState != PauseState.Message)
        {
            m_kGameManager.CaptionBar.showMessage(sName, false);
        }
	}

	
	/// <summary>
	/// Puts the input into HoldItem mode, so the next left press tries the item on whatever is
	/// hovered.
	/// </summary>
	public void grabItem(string sItem)
	{
		m_sItem = sItem;
		m_eMouseState = MouseState.HoldItem;
	}
	
	public void releaseItem()
	{
		m_eMouseState = MouseState.Walk;
	}
	
	/// <summary>
	/// Must be called before update, hover or any texture method. It replaces the texture list with
	/// an empty one, dropping textures added earlier.
	/// </summary>
	public void initialize(Texture2D kCollisionMask,
                           SceneSpawner kSceneChanger,
                           GameManager kGameManager)

	{
        m_kCollisionMask = kCollisionMask;
        m_kGameManager = kGameManager;

		m_akTextures = new List<Texture2D>();
        
        m_bIsInitialized = true;
	}
	
	public void addTexture(Texture2D kTexture)
	{
		m_akTextures.Add(kTexture);
	}

	/// <summary>
	/// List.Insert throws when nIndex is below 0 or greater than the current count.
	/// </summary>
	public void addTexture(Texture2D kTexture, int nIndex)
	{
		m_akTextures.Insert(nIndex, kTexture);
	}

	/// <summary>
	/// Returns the first texture whose name contains every given substring. With no names given, it
	/// returns the first texture, and with an empty list it returns null.
	/// </summary>
	public Texture2D getTexture(params string[] akNames)
	{
		bool bFoundTexture = true;
		for (int i = 0; i < m_akTextures.Count; ++i)
		{
			Texture2D texture = m_akTextures[i];
			
			for (int j = 0;	j < akNames.Length; ++j)
			{
				if (!texture.name.Contains(akNames[j]))
				{
					bFoundTexture = false;
					break;
				}
			}
			if (bFoundTexture)
			{
				return texture;
			}
			// Reset so that a failed match on one texture does not carry over to the next.
			bFoundTexture = true;
		}
		return null;		
	}

	/// <summary>
	/// Removes only the first texture whose name contains sName.
	/// </summary>
	public void removeTexture(string sName)
	{
		for (int i = 0; i < m_akTextures.Count; ++i)
		{
			if (m_akTextures[i].name.Contains(sName))
			{
				removeTexture(i);
				return;
			}
		}
	}
	
	public void removeTexture(int nIndex)
	{
		m_akTextures.RemoveAt(nIndex);
	}
    
    public void removeTexture(Texture2D kTexture)
	{
		for (int i = 0; i < m_akTextures.Count; ++i)
		{
            if (m_akTextures[i] == kTexture)
            {
                m_akTextures.RemoveAt(i);
            }
		}
	}
	
	public void addTextures(Texture2D[] akTextures)
	{
		for (int i = 0; i < akTextures.Length; ++i)
		{
			m_akTextures.Add(akTextures[i]);
		}
	}
    
    public bool SmartCursor
    {
        get { return m_bSmartCursor; }
        set { m_bSmartCursor = value; }
    }
    
    public bool Clicked
    {
        get { return m_bClicked; }
        set { m_bClicked = value; }
    }
    
    public List<Texture2D> Textures
    {
        get { return m_akTextures; }
        set { m_akTextures = value; }
    }
    
    /// <summary>
    /// Draws the choice menu only while it is open. The left and bottom icons are always drawn, and
    /// the right icon only for Use (type 1, icons 2/3) or Talk targets (icons 4/5). Look-only
    /// targets get just the middle background.
    /// </summary>
    public void onGui()
    {
		if (m_bSmartChoiceVisible)
		{
            drawLeftIcon();
            drawBottomIcon();

            if (m_unHoveredObject == 0)
            {
                drawMiddleIconBackground();
                return;
            }
            else if (m_unHoveredObject == 1)
            {
                drawRightIcon(2);
            }
            else
            {
                drawRightIcon(4);
            }
			drawMiddleIconBackground();

		}
    }

    private void drawLeftIcon()
    {
        // The background is shifted 5 to the left and centred vertically on the icon. A 60-high
        // background around a 32-high icon starts 14 above it.
        Rect leftBackgroundRect = new Rect(
            m_kLeftIconRect.x -5,
            m_kLeftIconRect.y - (m_akIconBackgroundTextures[0].height - m_kLeftIconRect.height) * 0.5f,
            m_akIconBackgroundTextures[0].width,
            m_akIconBackgroundTextures[0].height);

        if (m_unHoveredIcon == 0)
        {
            GUI.DrawTexture(leftBackgroundRect, m_akIconBackgroundTextures[1]);
            GUI.DrawTexture(m_kLeftIconRect, m_akIconTextures[1]);
        }
        else
        {
            GUI.DrawTexture(leftBackgroundRect, m_akIconBackgroundTextures[0]);
            GUI.DrawTexture(m_kLeftIconRect, m_akIconTextures[0]);
        }
    }

    private void drawRightIcon(int nIcon)
    {
        Rect rightBackgroundRect = new Rect(
            m_kRightIconRect.x - 20,
            m_kRightIconRect.y - (m_akIconBackgroundTextures[3].height - m_kRightIconRect.height) * 0.5f,
            m_akIconBackgroundTextures[3].width,
            m_akIconBackgroundTextures[3].height);

        // The highlighted pair is shown when the selected option equals the hovered target's type,
        // which is the right icon's own value.
        if (m_unHoveredIcon == m_unHoveredObject)
        {
            GUI.DrawTexture(rightBackgroundRect, m_akIconBackgroundTextures[3]);
            GUI.DrawTexture(m_kRightIconRect, m_akIconTextures[nIcon + 1]);
        }
        else
        {
            GUI.DrawTexture(rightBackgroundRect, m_akIconBackgroundTextures[2]);
            GUI.DrawTexture(m_kRightIconRect, m_akIconTextures[nIcon]);
        }
    }

    private void drawBottomIcon()
    {
        // Centred horizontally on the icon and raised by 21 units.
        Rect bottomBackgroundRect = new Rect(
            m_kBottomIconRect.x - (m_akIconBackgroundTextures[4].width - m_kBottomIconRect.width) * 0.5f,
            m_kBottomIconRect.y - 21.0f,
            m_akIconBackgroundTextures[4].width,
            m_akIconBackgroundTextures[4].height);

        if (m_unHoveredIcon == 6)
        {
            GUI.DrawTexture(bottomBackgroundRect, m_akIconBackgroundTextures[5]);
            GUI.DrawTexture(m_kBottomIconRect, m_akIconTextures[7]);
        }
        else
        {
            GUI.DrawTexture(bottomBackgroundRect, m_akIconBackgroundTextures[4]);
            GUI.DrawTexture(m_kBottomIconRect, m_akIconTextures[6]);
        }
    }

    private void drawMiddleIconBackground()
    {
        Rect middleBackgroundRect = new Rect(
            m_kMiddleIconRect.x - (m_akIconBackgroundTextures[6].width - m_kMiddleIconRect.width) * 0.5f,
            m_kMiddleIconRect.y - (m_akIconBackgroundTextures[6].height - m_kMiddleIconRect.height) * 0.5f,
            m_akIconBackgroundTextures[6].width,
            m_akIconBackgroundTextures[6].height);

        GUI.DrawTexture(middleBackgroundRect, m_akIconBackgroundTextures[6]);
    }
    
    public Vector2 HoldDownStartPoint
    {
        get { return m_kHoldDownStartPoint; }
    }
    
    public string MouseStateString
    {
        get { return m_eMouseState.ToString(); }
    }
    
    public Vector2 MousePosition
    {
        get { return m_kMousePosition; }
    }


}
