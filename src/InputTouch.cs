/*
 * Turns touch input into adventure-game actions: walking, scene changes, examining, using, talking
 * and dragging inventory items. A touch released within 350 ms is a tap that walks or changes
 * scene, chosen by the collision mask colour. A touch held for 350 ms pauses the game and opens a
 * four-icon menu around the finger; lifting the finger picks Look, Use or Talk from the
 * highlighted icon and starts the interaction. Touches in the inventory band start a separate
 * timer that grabs an item, and once grabItem sets HoldItem, update drives the drag until release.
 * hover() fills the shared hovered-object fields that the caption, the menu drawing and
 * startInteraction read, and initialize must run before update, because it sets the game manager
 * and the texture list.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class InputTouch
{
    /// <summary>
    /// Assigned only in initialize; every update path dereferences it.
    /// </summary>
    private GameManager m_kGameManager;
    private MovementMouse m_kMovementMouse;
    /// <summary>
    /// Overlay textures hit-tested by hoveredTexture in list order, so an earlier entry wins. Each
    /// name needs at least five underscore fields: the third is the interaction kind, and the
    /// fourth and fifth are the integer HD x and y of the texture.
    /// </summary>
    private List< Texture2D > m_akTextures;
    /// <summary>
    /// Sampled by checkState to decide between walking and changing scene.
    /// </summary>
    private Texture2D m_kCollisionMask;

    private bool m_bClicked = false;
    /// <summary>
    /// Set by hoveredObject and checkObject when the touch is on an object or a
    /// scene-change-blocking area; checkState then forces Walk.
    /// </summary>
    private bool m_bHoveredBlockade = false;
    
    /// <summary>
    /// Gates all drawing in onGui.
    /// </summary>
    private bool m_bSmartChoiceVisible = false;
    private bool m_bUseItemWith = false;
    private bool m_bLookAtItem = false;
    
    /// <summary>
    /// Highlighted menu icon: 0 for the left icon, 6 for the bottom icon, or the value of
    /// m_unHoveredObject for the right icon. setStateFromChoices maps 0, 1 and 2 to Look, Use and
    /// Talk, and any other value, 6 included, to None.
    /// </summary>
    private uint m_unHoveredIcon;
    /// <summary>
    /// Kind of the hovered thing: 0 for nothing or look-only, 1 for usable, 2 for a talkable NPC.
    /// It picks the right icon's artwork and is the value the right icon yields.
    /// </summary>
    private uint m_unHoveredObject;

    /// <summary>
    /// Sizes 8 and 7 must not exceed the lengths of Defines.InputMouse.Icons and Backgrounds, which
    /// the constructor indexes.
    /// </summary>
    private Texture2D[] m_akIconTextures = new Texture2D[8];
    private Texture2D[] m_akIconBackgroundTextures = new Texture2D[7];
    private Jerrod m_kJerrod;
 
    private Color m_kCollisionColor;
    
    private string m_sItem = string.Empty;
    private string m_sNpc = string.Empty;
    private string m_sObject = string.Empty;
    private string m_sCurrentObject = string.Empty;
    private string m_sHoveredNpc = string.Empty;
    private string m_sHoveredAnimal = string.Empty;
    
    /// <summary>
    /// Runs from a touch that begins outside the inventory band until a hold reaches 350 ms or the
    /// finger lifts.
    /// </summary>
    private Timer m_kHoldDownTimer = new Timer();
    /// <summary>
    /// Runs from a touch that begins inside the inventory band; see updateHoldItemTimer.
    /// </summary>
    private Timer m_kHoldItemTimer = new Timer();
    
    private string m_sClickedNpc = string.Empty;
    private string m_sClickedObject = string.Empty;
    
    private State m_eState = InputTouch.State.None;
    
    private Vector2 m_kMousePosition = Vector2.zero;
    /// <summary>
    /// Captured when the touch begins, so a short tap acts where the finger first landed.
    /// </summary>
    private Vector2 m_kHoldDownStartPoint = Vector2.zero;
    /// <summary>
    /// Last touch position seen while an item is held; it is kept after release and exposed through
    /// ReleasedItemPosition.
    /// </summary>
    private Vector2 m_kReleasedItemPosition = Vector2.zero;
    
    /// <summary>
    /// Built by showSmartChoices in GUI coordinates, with y growing downward, and hit-tested by
    /// updatePauseState against the flipped touch position.
    /// </summary>
    private Rect m_kLeftIconRect;
    private Rect m_kMiddleIconRect;
    private Rect m_kRightIconRect;
    private Rect m_kBottomIconRect;

    /// <summary>
    /// Loads the menu artwork once; the index of each texture decides where the draw methods use
    /// it.
    /// </summary>
    public InputTouch(MovementMouse kMouseMovement)
    {
        m_kMovementMouse = kMouseMovement;
        
        for(int nIcon= 0; nIcon < m_akIconTextures.Length; nIcon++)
        {
            m_akIconTextures[nIcon] = (Texture2D)Resources.Load(Defines.InputMouse.Icons[nIcon], typeof(Texture2D));
        }
        
        for(int nIcon = 0; nIcon < m_akIconBackgroundTextures.Length; nIcon++)
        {
            m_akIconBackgroundTextures[nIcon] = (Texture2D)Resources.Load(Defines.InputMouse.Backgrounds[nIcon], typeof(Texture2D));
        }
        
    }
    /// <summary>
    /// Replaces the texture list with an empty one, so textures added before this call are dropped.
    /// </summary>
    public void initialize(Texture2D kCollisionMask, SceneSpawner kSceneChanger, GameManager kGameManager)
    {
        m_kCollisionMask = kCollisionMask;
        m_kGameManager = kGameManager;
        m_akTextures = new List< Texture2D >();
    }
    /// <summary>
    /// Per-frame dispatcher outside the pause menu. A held item takes over completely. Otherwise it
    /// resolves a pending hold (menu or tap), polls the inventory timer, and starts a new timer
    /// when the first touch begins.
    /// </summary>
    public void update()
    {
        if(m_eState == State.HoldItem)
        {
            updateHoldItem();
            return;
        }
        
        // Finger still down after 350 ms: open the menu instead of walking.
        if(m_kHoldDownTimer.IsRunning && Input.touchCount > 0
            && m_kHoldDownTimer.timeElapsedInMilliseconds() >= 350)
        {
            Debug.Log("Show Smart Choices");
            
            m_kHoldDownTimer.stop();
            m_kGameManager.Jerrod.Animation.IsTurning = false;
            // A zero argument makes hover read the live touch position.
            hover(Vector2.zero);
            
            showSmartChoices();
            return;
        }
        else if(m_kHoldDownTimer.IsRunning && Input.touchCount <= 0)
        {
            m_kHoldDownTimer.stop();
            
            hover(m_kHoldDownStartPoint);
            // Must follow hover, which sets m_bHoveredBlockade that checkState reads.
            checkState(m_kHoldDownStartPoint);
            
            Debug.Log("Stop HoldDown");
            
            if (m_eState == State.ChangeScene)
            {
		        m_kGameManager.Scene.startMoveToSceneEnd(m_kMousePosition);
		    }
		    else
		    {
		        Debug.Log("TouchPoint: " + m_kMousePosition);
		        m_kGameManager.Scene.startWalkTo(m_kMousePosition);
		    }
        }
        
        // Reached on every frame that is not in HoldItem, including the frame a tap resolves.
        updateHoldItemTimer();
        
        if(Input.touchCount > 0)
        {
            // Only the first touch counts, and a running hold timer blocks a new start.
            if(Input.GetTouch(0).phase == TouchPhase.Began
                && !m_kHoldDownTimer.IsRunning)
            {
                Debug.Log("Start HoldDown");
                
                m_kGameManager.CaptionBar.showMessage(string.Empty, false);
                m_kHoldDownStartPoint = AspectRatioEnforcer.getTouchPosition(0);

                // Inventory band test. For example, with screenHeight 768, yOffset 0 and an
                // inventory height of 100, any y above 668 starts the item timer instead of the
                // hold timer.
                if(m_kHoldDownStartPoint.y > AspectRatioEnforcer.screenHeight + AspectRatioEnforcer.yOffset - m_kGameManager.Inventory.Height)
                {
                    m_kHoldItemTimer.start();
                }
                else
                {
                    // Stops the walk coroutines before deciding between a tap and a hold.
                    m_kMovementMouse.stopCoroutines();
                    m_kHoldDownTimer.start();
                }
            }  
        }
    }
    /// <summary>
    /// Holding for 157.5 ms calls grabItem(true); lifting earlier calls grabItem(false). The time
    /// test comes first, so on a frame where both hold, the timed branch wins.
    /// </summary>
    void updateHoldItemTimer()
    {
        if(m_kHoldItemTimer.IsRunning
            && m_kHoldItemTimer.timeElapsedInMilliseconds() >= 157.5f)
        {
            m_kHoldItemTimer.stop();
            m_kGameManager.Inventory.grabItem(true);
        }
        else if(m_kHoldItemTimer.IsRunning 
            && Input.touchCount <= 0)
        {
            m_kHoldItemTimer.stop();
            m_kGameManager.Inventory.grabItem(false);
        }
    }
    /// <summary>
    /// Strips trailing digits from the hovered name for display. For example, "Barrel02" counts 2
    /// digits, so length 6 of 8 goes to cutString; a name that is all digits gives length 0.
    /// </summary>
    public string captionText()
    {
       string sCaptionText = currentObjectName(); 
    
        int nCountNumbers = 0;
        
        for(int nChar = sCaptionText.Length - 1; nChar >= 0; nChar--)
        {
            if(char.IsNumber(sCaptionText[nChar]))
            {
                nCountNumbers++;
            }
            else
            {
                break;
            }
        }
        sCaptionText = StringHelper.cutString(sCaptionText, 0, sCaptionText.Length - nCountNumbers);
    
        return sCaptionText;
    }
    /// <summary>
    /// Called while the finger is still down, so the icons sit around the current touch.
    /// </summary>
    void showSmartChoices()
    {
        m_kGameManager.CaptionBar.showMessage(captionText(), false);
        
        float fHeight = Defines.Mouse.IconHeight;
        float fWidth = Defines.Mouse.IconWidth;
        
        Vector2 kTouchPosition = AspectRatioEnforcer.getTouchPosition(0);
        
        // Removes the letterbox offset, then the rects below flip y with AspectScreenHeight into
        // GUI coordinates.
        kTouchPosition.y -= AspectRatioEnforcer.yOffset;
        
        // Every icon rect is 1.5 times the size of the first icon texture, offset by fixed pixels
        // from the touch. The middle rect is used only to place the background.
        m_kLeftIconRect = new Rect(AspectRatioEnforcer.xOffset + kTouchPosition.x - fWidth - 60 + 12, Defines.AspectScreenHeight - kTouchPosition.y - fHeight + 24, m_akIconTextures[0].width * 1.5f, m_akIconTextures[0].height * 1.5f);
        m_kRightIconRect = new Rect(AspectRatioEnforcer.xOffset + kTouchPosition.x - fWidth + 60 + 26, Defines.AspectScreenHeight - kTouchPosition.y - fHeight + 24, m_akIconTextures[0].width * 1.5f, m_akIconTextures[0].height * 1.5f);
        m_kMiddleIconRect = new Rect(AspectRatioEnforcer.xOffset + kTouchPosition.x - fWidth + 6, Defines.AspectScreenHeight - kTouchPosition.y - fHeight + 15, m_akIconTextures[0].width * 1.5f, m_akIconTextures[0].height * 1.5f);
        m_kBottomIconRect = new Rect(AspectRatioEnforcer.xOffset + kTouchPosition.x - fWidth + 19, Defines.AspectScreenHeight - kTouchPosition.y + 60 - fHeight + 30, m_akIconTextures[0].width * 1.5f, m_akIconTextures[0].height * 1.5f);
    
        // Preselects the right icon, so a release with no movement picks the hovered object's own
        // action.
        m_unHoveredIcon = m_unHoveredObject;
        m_bSmartChoiceVisible = true;
        
        m_kGameManager.Gamestate = GameState.Pause;
        m_kGameManager.PauseState = PauseState.MouseChoices;
    }
    /// <summary>
    /// Drag loop for a held item. While the finger is down it records the position and tries
    /// item-on-item combining over the inventory. On release it either drops the item back or uses
    /// it on the scene object under the last position, then returns to Walk.
    /// </summary>
    void updateHoldItem()
    {
        Debug.Log("updateHoldItem");
        
        if(Input.touchCount <= 0)
        {
            // Uses the position from the last frame the finger was down, since no touch exists
            // now.
            if(m_kReleasedItemPosition.y > Defines.AspectScreenHeight + AspectRatioEnforcer.yOffset - m_kGameManager.Inventory.Height)
            {
                string sItem = m_kGameManager.Inventory.hoveredItem(m_kReleasedItemPosition);
                // Releasing over the same slot that was grabbed counts as putting it back.
                if(sItem == m_sItem)
                {
                    m_kGameManager.Inventory.grabItem(false);
                }
            }
            else
            {
                // Re-hovers at the drop point so currentObjectName names the target.
                hover(m_kReleasedItemPosition);
                
                string sObjectName = currentObjectName();

                // The item is offered to both Scene and City, and each decides whether the pair
                // applies.
                m_kGameManager.Scene.useItemWith(m_sItem, sObjectName);
                m_kGameManager.City.useItemWith(m_sItem, sObjectName);
            }
            
            m_kGameManager.Inventory.releaseItems();

            m_eState = State.Walk;
        }
        else
        {
            m_kReleasedItemPosition = AspectRatioEnforcer.getTouchPosition(0);
            
            // Runs every frame the finger is over the inventory until the Inventory reports a
            // successful combination.
            if(m_kReleasedItemPosition.y > Defines.AspectScreenHeight + AspectRatioEnforcer.yOffset - m_kGameManager.Inventory.Height && !m_kGameManager.Inventory.CombinedItems)
            {
                m_kGameManager.City.useItemWithItem(m_sItem, m_kGameManager.Inventory.hoveredItem(m_kReleasedItemPosition));
            }
        }
    }
    /// <summary>
    /// Per-frame handler while the menu is open. It tracks the finger and, on release, turns the
    /// highlighted icon into a state and acts on it.
    /// </summary>
    public void updatePauseState()
    {
        if(Input.touchCount > 0)
        {
            m_kMousePosition = AspectRatioEnforcer.getTouchPosition(0);
            // Converts to the GUI space of the icon rects: y is flipped and x gets the horizontal
            // offset.
            m_kMousePosition.y = AspectRatioEnforcer.screenHeight - m_kMousePosition.y + AspectRatioEnforcer.yOffset;
            m_kMousePosition.x += AspectRatioEnforcer.xOffset;
        }
        
        // Update Icon Selection
		if(m_kLeftIconRect.Contains(m_kMousePosition))
		{
			m_unHoveredIcon = 0;
		}
		else if(m_kRightIconRect.Contains(m_kMousePosition))
		{
			m_unHoveredIcon = m_unHoveredObject;
		}
		else if(m_kBottomIconRect.Contains(m_kMousePosition))
		{
		    m_unHoveredIcon = 6;
		}
        
        if(Input.touchCount <= 0)
        {
            // The state is set first, because resumeFromSmartChoices does not touch it and
            // startInteraction reads it.
            setStateFromChoices();
            resumeFromSmartChoices();

            if(m_eState == State.None)
            {
                m_kGameManager.CaptionBar.showMessage(string.Empty, false);
            }
            startInteraction();
        }
    }
    /// <summary>
    /// Handles input while movement is blocked: only a fresh touch is acted on, and it examines
    /// whatever lies under the finger.
    /// </summary>
    public void updateWithBlockedMovement()
    {
        if(Input.touchCount <= 0
            || (Input.touchCount > 0 && Input.GetTouch(0).phase != TouchPhase.Began))
        {
            return;
        }
        
        hover(Vector2.zero);
        
        // m_eState here is whatever the last tap or menu left.
        if(m_eState != State.ChangeScene)
        {
            m_sClickedObject = currentObjectName();
            
            if(m_sClickedObject != string.Empty)
            {
                m_kGameManager.ParserInput.parse("examine " + currentObjectName());
            }
        }
    }
    /// <summary>
    /// Carries out m_eState and then resets it to Walk. The early returns for an empty Use or Talk
    /// target skip that reset.
    /// </summary>
    void startInteraction()
    {
        if(m_eState == State.Walk)
        {
            m_kMovementMouse.start(m_kMousePosition);
        }
        else if(m_eState == State.Look)
        {
            if(m_sHoveredNpc != string.Empty)
            {
                // The parser conditions are narrowed to the hovered NPC around the fixed command,
                // then the full NPC list is re-added.
                List< string > akConditions = m_kGameManager.NPCSpawner.getNpcNames();
                Tools.removeNpcConditionsExcept(akConditions, m_sHoveredNpc);
                
                m_kGameManager.ParserInput.parse("examine boy");
                
                Tools.addNpcConditions(akConditions);
            }
            else if(m_sHoveredAnimal != string.Empty)
            {
                // Same narrowing for animals: all are removed, the hovered one is added, and after
                // look every animal is added back.
                foreach(GameObject kAnimal in AnimalCollector.Animals)
                {
                    ParserValues.removeCondition(kAnimal.name);
                }
                
                ParserValues.addCondition(m_sHoveredAnimal);
                
                m_kGameManager.Scene.look(m_sHoveredAnimal);
                
                foreach(GameObject kAnimal in AnimalCollector.Animals)
                {
                    ParserValues.addCondition(kAnimal.name);
                }
            }
            else
            {
                m_sClickedObject = currentObjectName();
                m_bLookAtItem = true;
                m_kGameManager.Scene.look(currentObjectName());
            }
        }
        else if(m_eState == State.Use)
        {
            if(m_sCurrentObject == string.Empty)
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
        else if(m_eState == State.Talk)
        {
            if(m_sHoveredNpc == string.Empty)
            {
                return;
            }

            m_sClickedNpc = m_sHoveredNpc;
            NPC kTarget = m_kGameManager.NPCSpawner.npc(m_sHoveredNpc);
            
            // NPCs that can talk from a distance are spoken to at once. For the others, the NPC
            // pauses while the player walks over, and speakToNpc stays public for use after that
            // walk.
            if(kTarget.conversationFromDistance())
            {    
                speakToNpc();
            }
            else
            {
                kTarget.pauseMovement();
                
                m_kGameManager.Jerrod.MovementMouse.startMoveToNpc(m_sClickedNpc);
            }
        }
        else if(m_eState == State.ChangeScene)
        {
            m_kJerrod.MovementMouse.startMoveToSceneEnd(m_kMousePosition);
        }
        else if(m_eState == State.HoldItem)
        {
            m_sClickedObject = currentObjectName();
            
            m_kGameManager.Scene.useItemWith(m_sItem, currentObjectName());
            m_kGameManager.City.useItemWith(m_sItem, currentObjectName());
            
            m_bUseItemWith = true;
            m_kGameManager.Inventory.looseItem();
        }
        
        m_eState = State.Walk;
    }
    /// <summary>
    /// Takes effect on the next update, which then routes every frame to updateHoldItem.
    /// </summary>
    public void grabItem(string sItem)
    {
        m_sItem = sItem;
        
        m_eState = State.HoldItem;
    }
    /// <summary>
    /// Works on m_sClickedNpc, set by the Talk branch, and narrows the NPC conditions the same way
    /// Look does. An empty string from Scene.speak means nothing is parsed.
    /// </summary>
    public void speakToNpc()
    {
        if(m_sClickedNpc == string.Empty)
        {
            return;
        }
        
        List< string > akConditions = m_kGameManager.NPCSpawner.getNpcNames();
        
        Tools.removeNpcConditionsExcept(akConditions, m_sClickedNpc);
        
        string sParseDialogQuestion = m_kGameManager.Scene.speak(m_sClickedNpc);
        
        if (sParseDialogQuestion != string.Empty)
        {
            m_kGameManager.ParserInput.parse(sParseDialogQuestion);
        }
        
        Tools.addNpcConditions(akConditions);
    }
    /// <summary>
    /// Resolves what lies under a position in priority order: NPCs, scene objects, animals, then
    /// overlay textures. The first match wins, and it updates m_sCurrentObject and
    /// m_unHoveredObject. A genuine touch at exactly (0,0) is also read live.
    /// </summary>
    void hover(Vector2 kPosition)
    {
        if(kPosition != Vector2.zero)
        {
            m_kMousePosition = kPosition;
        }
        else
        {
            Debug.Log("Touch Count: " + Input.touchCount);
            m_kMousePosition = AspectRatioEnforcer.getTouchPosition(0);
        }
        
        if(hoverNPC())
        {
            m_sCurrentObject = m_sHoveredNpc;
            
            // These two NPC names get kind 0, so the menu offers no talk icon for them.
            if(m_sHoveredNpc == "DrivingMan" || m_sHoveredNpc == "DrivingMan2")
            {
                m_unHoveredObject = 0;
            }
            else
            {
                m_unHoveredObject = 2;
            }
        }
        else if(hoveredObject())
        {
            
        }
        else if(hoveredAnimal())
        {
            
        }
        else if(hoveredTexture())
        {
            m_unHoveredObject = currentObjectType();
        }
        else
        {
            m_sCurrentObject = string.Empty;
            m_unHoveredObject = 0;
        }
    }
    /// <summary>
    /// Reads the third underscore field of m_sCurrentObject, case-insensitively. For example,
    /// "Scene_Door_Use" gives 1 and "Scene_Door_Look" gives 0, and the name needs at least three
    /// fields.
    /// </summary>
    uint currentObjectType()
    {
        string[] asSplitString = m_sCurrentObject.Split('_');

        string sObjectType = asSplitString[2];

        sObjectType = sObjectType.ToLower();

        if(sObjectType == "move")
        {
            return 0; // Nichts
        }
        if(sObjectType == "look")
        {
            return 0; // Blick
        }
        else if(sObjectType == "use")
        {
            return 1; // Hand
        }

        return 0;
    }
    /// <summary>
    /// Samples the collision mask at the touch. Scene colours, Brown and LightRed mean a scene
    /// exit, and any other colour means walk.
    /// </summary>
    void checkState(Vector2 kTouchPoint)
    {
        if(m_bHoveredBlockade)
        {
            m_eState = State.Walk;
            return;
        }
        
        Vector2 transformBoyVector = Calculator.ScreenToCollision(kTouchPoint);
        Color collisionColor = m_kCollisionMask.GetPixel((int)(transformBoyVector.x), (int)(transformBoyVector.y));
        
        if (PixelCheck.IsSceneColor(collisionColor) || PixelCheck.compare(collisionColor, PixelCheck.Brown) || PixelCheck.compare(collisionColor, PixelCheck.LightRed))
        {
            m_kCollisionColor = collisionColor;
            m_eState = State.ChangeScene;
        }
        else
        {
            m_eState = State.Walk;
        }
    }
    /// <summary>
    /// Checks use objects first, then blockades, then look objects. Blocking flags from earlier
    /// entries accumulate even when nothing is hit and the method returns false.
    /// </summary>
    bool hoveredObject()
    {
        m_bHoveredBlockade = false;
        
        List< Blockade > akBlockades = m_kGameManager.Scene.getBlockades();
        List< UseObject > akUseObjects = m_kGameManager.Scene.getUseObjects();
        List< LookObject > akLookObjects = m_kGameManager.Scene.getLookObjects();
        
        Vector2 kHdMousePosition = Calculator.ScreenToHd(m_kMousePosition);

        for(int nUse = 0; nUse < akUseObjects.Count; nUse++)
        {
            if(checkObject(akUseObjects[nUse], kHdMousePosition, "Use"))
            {
                m_unHoveredObject = 1; // GemachtButMayOverwritenFromChecks!!!
            
                return true;
            }
            
            if(objectPreventSceneChange(akUseObjects[nUse], kHdMousePosition))
            {
                m_bHoveredBlockade = true;
            }
        }
        
        for(int nBlockade = 0; nBlockade < akBlockades.Count; nBlockade++)
        {
            if(objectPreventSceneChange(akBlockades[nBlockade], kHdMousePosition))
            {
                m_bHoveredBlockade = true;
            }
            
            if(akBlockades[nBlockade].UseRectangle.Contains(kHdMousePosition))
            {
                // A blockade named "Gate_01" becomes "Scene_Gate_Use"; a name with fewer than two
                // fields is logged and skipped.
                string[] asSplit = Regex.Split(akBlockades[nBlockade].gameObject.name, "_");
                if(asSplit.Length < 2)
                {
                    Debug.Log("Mouseinteraction::hoveredObject WRONG UseObject name:" + akBlockades[nBlockade].gameObject.name); 
                }
                else
                {
                    m_sCurrentObject = "Scene_" + asSplit[0] + "_Use";
                    m_sHoveredAnimal = string.Empty;
                
                    m_bHoveredBlockade = true;
                    m_unHoveredObject = 1; // GemachtButMayOverwritenFromChecks!!!
                
                    return true;
                }
            }
        }
        
        for(int nLook = 0; nLook < akLookObjects.Count; nLook++)
        {
            if(checkObject(akLookObjects[nLook], kHdMousePosition, "Look"))
            {
                m_unHoveredObject = 0; // GemachtButMayOverwritenFromChecks!!!
                
                return true;
            }
        }
        
        return false;
    }
    /// <summary>
    /// True only for an active object that blocks scene changes and whose BlockSceneChange rect
    /// contains the point.
    /// </summary>
    bool objectPreventSceneChange(UseObject kUseObject, Vector2 kHdMousePosition)
    {
        if(kUseObject.IsBlockingSceneChange)
        {
            if(kUseObject.BlockSceneChange.Contains(kHdMousePosition) && kUseObject.IsActive)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// A null or inactive object never matches. On a hit the name becomes
    /// "Scene_&lt;prefix&gt;_&lt;sState&gt;", so "Lamp_3" with "Look" gives "Scene_Lamp_Look". Any
    /// hit also marks a blockade, so touching an object never changes scene.
    /// </summary>
    bool checkObject(InteractiveObject kUseObject, Vector2 kHdMousePosition, string sState)
    {
        if(kUseObject == null || !kUseObject.IsActive)
        {
            return false;
        }
        
        if(kUseObject.UseRectangle.Contains(kHdMousePosition))
        {
            string[] asSplit = Regex.Split(kUseObject.gameObject.name, "_");
            if(asSplit.Length < 2)
            {
                Debug.Log("Mouseinteraction::hoveredObject WRONG UseObject name:" + kUseObject.gameObject.name); 
                return false;
            }
            
            m_sCurrentObject = "Scene_" + asSplit[0] + "_" + sState;
            
            m_bHoveredBlockade = true;
            m_sHoveredAnimal = string.Empty;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Tests screen-space m_kMousePosition against each NPC's hover rect in getNpcNames order, and
    /// the first hit wins.
    /// </summary>
    bool hoverNPC()
    {
        Dictionary<string, Vector3> akNPCPositions = m_kGameManager.NPCSpawner.npcsAndPositions();
        List< string > asNPCNames = m_kGameManager.NPCSpawner.getNpcNames();
        for(int nNPC = 0; nNPC < asNPCNames.Count; nNPC++)
        {
            NPC kNpc = m_kGameManager.NPCSpawner.npc(asNPCNames[nNPC]);
            
            Rect kHoverRect = kNpc.hoverRect();
            DebugDraw.rectangle(kHoverRect, Color.magenta);
            
            if(kHoverRect.Contains(m_kMousePosition))
            {
                m_sHoveredNpc = asNPCNames[nNPC];
                
                return true;
            }
        }

        m_sHoveredNpc = string.Empty;
        
        return false;
    }
    
    /// <summary>
    /// Skips null entries and objects without an Animal component. A hit always records the name,
    /// but only a usable animal becomes the current object.
    /// </summary>
    bool hoveredAnimal()
    {
        foreach(GameObject kAnimalObject in AnimalCollector.Animals)
        {
            if(kAnimalObject == null)
            {
                continue;
            }
            
            Animal kAnimal = kAnimalObject.GetComponent<Animal>();
            
            if(kAnimal == null)
            {
                continue;
            }
            
            Rect kHoverRect = kAnimal.hoverRect();
        
            if(kHoverRect.Contains(m_kMousePosition))
            {
                m_sHoveredAnimal = kAnimal.name;
                
                if(kAnimal.isUsable())
                {
                    m_sCurrentObject = kAnimal.name;
                    m_unHoveredObject = 1; // Hand
                }
                
                return true;
            }
        }
        
        m_sHoveredAnimal = string.Empty;
        
        return false;
    }
    /// <summary>
    /// Pixel-accurate test against the overlay textures. For example, "Scene_Well_Use_200_150" with
    /// an HD mouse of (230,170) samples local pixel (30,20), and alpha above 0.1 counts as a hit.
    /// Fields 3 and 4 must parse as integers.
    /// </summary>
    bool hoveredTexture()
    {
        Vector2 kHdMousePosition = Calculator.ScreenToHd(m_kMousePosition);
        Debug.Log("MouseHD: " + kHdMousePosition);
        
        for(int nTexture = 0; nTexture < m_akTextures.Count; nTexture++)
        {
            Texture2D kBlendedTexture = m_akTextures[nTexture];

            if(kBlendedTexture == null)
            {
                continue;
            }
            
            string sTextureName = kBlendedTexture.name;
            
            string[] asSplit = Regex.Split(sTextureName, "_");
            if(asSplit.Length < 5)
            {
                Debug.Log("MouseInteraction::hoveredObject WRONG image name: " + sTextureName);
                continue;                
            }
            
            if(asSplit[2].ToLower() == "none")
            {
                continue;
            }
            
            int nTexturePositionX   = System.Convert.ToInt32(asSplit[3]);
            int nTexturePositionY   = System.Convert.ToInt32(asSplit[4]);

            int nMousePositionOnTextureX = (int)kHdMousePosition.x - nTexturePositionX;
            int nMousePositionOnTextureY = (int)kHdMousePosition.y - nTexturePositionY;

            // Points outside the texture's bounds are skipped before GetPixel.
            if(nMousePositionOnTextureX < 0 || nMousePositionOnTextureY < 0 || nMousePositionOnTextureX > kBlendedTexture.width - 1 || nMousePositionOnTextureY > kBlendedTexture.height - 1)
            {
                continue;
            }
                                                             
            Color kObjectColor = kBlendedTexture.GetPixel(nMousePositionOnTextureX, nMousePositionOnTextureY);
            
            Debug.Log(sTextureName);
            
            if(kObjectColor.a > 0.1f)
            {
                Debug.Log("TexturePos: " + nTexturePositionX + " " + nTexturePositionY + " MousePosOnTexture: " + nMousePositionOnTextureX + " " + nMousePositionOnTextureY + " Color:" + kObjectColor);
                
                m_sCurrentObject = sTextureName;

                return true;
            }
        }

        return false;
    }
    
    void resumeFromSmartChoices()
    {
        m_kGameManager.Gamestate = GameState.Running;
        m_bSmartChoiceVisible = false;
    }
    void setStateFromChoices()
    {                
        if(m_unHoveredIcon == 0)
        {
            m_eState = State.Look;
        }
        else if(m_unHoveredIcon == 1)
        {
            m_eState = State.Use;
        }
        else if(m_unHoveredIcon == 2)
        {
            m_eState = State.Talk;
        }
        else
        {
            m_eState = State.None;
        }
    }
    /// <summary>
    /// An NPC first, then an animal; otherwise the second underscore field of m_sCurrentObject,
    /// which for the Scene_&lt;name&gt;_&lt;kind&gt; names built here is &lt;name&gt;.
    /// </summary>
    string currentObjectName()
    {   
      if(m_sHoveredNpc != string.Empty)
      {
         return m_sHoveredNpc;
      }
      else if(m_sHoveredAnimal != string.Empty)
      {
         return m_sHoveredAnimal;
      }
    
      return StringHelper.splitString('_', m_sCurrentObject, 1);
    }
    /// <summary>
    /// Left and bottom icons are always drawn. The right icon appears only for a non-zero kind,
    /// using texture pair 2/3 for kind 1 and 4/5 otherwise, and both paths draw the middle
    /// background last.
    /// </summary>
    public void onGui()
    {        
        if(m_bSmartChoiceVisible)
        {
            drawLeftIcon();
            drawBottomIcon();
            
            if(m_unHoveredObject == 0)
            {
                drawMiddleIconBackground();
                return;
            }
            else if(m_unHoveredObject == 1)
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

    void drawLeftIcon()
    {
        DebugDraw.rectangle(m_kLeftIconRect, Color.blue);
        DebugDraw.point(m_kMousePosition, Color.green);

        var kBackgroundRectangle = new Rect(m_kLeftIconRect.x - 6, m_kLeftIconRect.y - 7, m_akIconBackgroundTextures[0].width * 1.5f, m_akIconBackgroundTextures[0].height * 1.5f);

        // Highlighted textures sit one index above the normal ones.
        if(m_unHoveredIcon == 0)
        {
            GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[1]);
            GUI.DrawTexture(m_kLeftIconRect, m_akIconTextures[1]);
        }
        else
        {
            GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[0]);
            GUI.DrawTexture(m_kLeftIconRect, m_akIconTextures[0]);
        }
    }   
    /// <summary>
    /// Highlighted when the selection equals the hovered kind. For example, nIcon 2 draws texture 2
    /// normally and 3 when highlighted.
    /// </summary>
    void drawRightIcon(int nIcon)
    {
        var kBackgroundRectangle = new Rect(m_kRightIconRect.x - 30, m_kRightIconRect.y - 7, m_akIconBackgroundTextures[3].width * 1.5f, m_akIconBackgroundTextures[3].height * 1.5f);
    
        if(m_unHoveredIcon == m_unHoveredObject)
        {
            GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[3]);
            GUI.DrawTexture(m_kRightIconRect, m_akIconTextures[nIcon + 1]);
        }
        else
        {
            GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[2]);
            GUI.DrawTexture(m_kRightIconRect, m_akIconTextures[nIcon]);
        }
    }
    void drawBottomIcon()
    {
        var kBackgroundRectangle = new Rect(m_kBottomIconRect.x - 5, m_kBottomIconRect.y - 32, m_akIconBackgroundTextures[4].width * 1.5f, m_akIconBackgroundTextures[4].height * 1.5f);
    
        // Bottom icon uses textures 6/7 and backgrounds 4/5.
        if(m_unHoveredIcon == 6)
        {
            GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[5]);
            GUI.DrawTexture(m_kBottomIconRect, m_akIconTextures[7]);
        }
        else
        {
            GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[4]);
            GUI.DrawTexture(m_kBottomIconRect, m_akIconTextures[6]);
        }
    }
    void drawMiddleIconBackground()
    {
        // Centres the background on the middle rect, shifted 6 px, and draws it at twice its
        // texture size.
        var kBackgroundRectangle = new Rect(m_kMiddleIconRect.x - (m_akIconBackgroundTextures[6].width - m_kMiddleIconRect.width)*0.5f + 6, m_kMiddleIconRect.y - (m_akIconBackgroundTextures[6].height - m_kMiddleIconRect.height)*0.5f, m_akIconBackgroundTextures[6].width * 2, m_akIconBackgroundTextures[6].height * 2);
        GUI.DrawTexture(kBackgroundRectangle, m_akIconBackgroundTextures[6]);
    }
    
    public void addTexture(Texture2D kTexture)
    {
        m_akTextures.Add(kTexture);
    }
    
    /// <summary>
    /// Insert position sets hit-test priority in hoveredTexture.
    /// </summary>
    public void addTexture(Texture2D kTexture, int nIndex)
    {
        m_akTextures.Insert(nIndex, kTexture);
    }
    /// <summary>
    /// Returns the first texture whose name contains every given string. With no strings it returns
    /// the first texture, and with no match or an empty list it returns null.
    /// </summary>
    public Texture2D getTexture(params string[] akNames)
    {
        bool bAllNamesMatched = true;
        
        for(int nTexture = 0; nTexture < m_akTextures.Count; nTexture++)
        {
            Texture2D kTexture = m_akTextures[nTexture];
            
            for(int nName = 0; nName < akNames.Length; nName++)
            {
                if(!kTexture.name.Contains(akNames[nName]))
                {
                    bAllNamesMatched = false;
                    break;
                }
            }
            
            if(bAllNamesMatched)
            {
                return kTexture;
            }
            
            bAllNamesMatched = true;
        }
        
        return null;
    }
    
    /// <summary>
    /// Removes only the first texture whose name contains sName.
    /// </summary>
    public void removeTexture(string sName)
    {
        for(int nTexture = 0; nTexture < m_akTextures.Count; nTexture++)
        {
            if(m_akTextures[nTexture].name.Contains(sName))
            {
                removeTexture(nTexture);
                return;
            }
        }
    }
    
    /// <summary>
    /// RemoveAt throws for an index outside the list.
    /// </summary>
    public void removeTexture(int nIndex)
    {
        m_akTextures.RemoveAt(nIndex);
    }
    
    public void removeTexture(Texture2D kTexture)
    {
        for(int nTexture = 0; nTexture < m_akTextures.Count; nTexture++)
        {
            if(m_akTextures[nTexture] == kTexture)
            {
                m_akTextures.RemoveAt(nTexture);
            }
        }
    }
    
    public void addTextures(Texture2D[] akTextures)
    {
        for(int nTexture = 0; nTexture < akTextures.Length; nTexture++)
        {   
            m_akTextures.Add(akTextures[nTexture]);
        }
    }

	/// <summary>
	/// Setting it swaps the list that hoveredTexture tests.
	/// </summary>
	public List< Texture2D > Textures
	{
		get
		{
			return m_akTextures;
		}
		set
		{
			m_akTextures = value;
		}
	}
               
    /// <summary>
    /// Last touch position recorded while an item was held.
    /// </summary>
    public Vector2 ReleasedItemPosition
    {
        get
        {
            return m_kReleasedItemPosition;
        }
    }

    /// <summary>
    /// Interaction chosen by a tap or the menu, read by update, updateWithBlockedMovement and
    /// startInteraction.
    /// </summary>
    private enum State : int
    {
        Walk = 0,
        Look,
        Use,
        Talk,
        ChangeScene,
        HoldItem,
        None,
        NumberOfStates
    }
}
