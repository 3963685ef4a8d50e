/*
 * Shows the inventory as a full-screen, two-column text list with a cursor. show reads the item
 * array from the GameManager set through initialize(GameManager), records the last index before
 * the first empty slot and pauses the game. The externally called update then moves the selection
 * with the arrow keys, opens the ItemInspector on Return and hides the list when any other key is
 * released. hide clears the state and resumes the game.
 */
using UnityEngine;
using System.Collections;

public class AgiInventory : MonoBehaviour {
    public Texture2D  m_kBackground;
    public Texture2D  m_kCursor;
    public GUIStyle   m_kLabelStyle;

    private  bool             m_bIsVisible;

    private  GameManager      m_kGameManager;
    private  Inventory        m_kInventory;
    private  Item[]           m_akItems;

    /// <summary>
    /// Slot index of the cursor; even indices are in the left column and odd ones in the right.
    /// </summary>
    private  int              m_nSelectedItem;
    /// <summary>
    /// Index of the last slot before the first empty one, or -1 when the first slot is empty.
    /// </summary>
    private  int              m_nLastIndex;
    /// <summary>
    /// A key pressed in an earlier frame is remembered here so the inventory closes when it is
    /// released rather than when it is pressed.
    /// </summary>
    private  KeyCode          m_kPressedKey;

    private  ItemInspector    m_kItemInspector;

    private  Rect             m_kBackgroundRect = new Rect ();

    public void Start () {
        initialize ();

        m_kInventory        = Tools.findGameObject<Inventory> ("Inventory");
        m_kItemInspector    = Tools.findGameObject<ItemInspector> ("ItemInspector");

        DontDestroyOnLoad (gameObject);
    }

    public void initialize (GameManager kGameManager) {
        m_kGameManager = kGameManager;
    }

    public void initialize () {
        m_kBackgroundRect = new Rect (0, 0, Defines.AspectScreenWidth, Defines.AspectScreenHeight);
    }

    public void update () {
        // Arrow presses end the frame early, so they are never stored as the closing key.
        if (pressedArrowKey ()) {
            return;
        }

        if (Input.GetKeyDown (KeyCode.Return)) {
            StartCoroutine( showInspector ());            
        }

        if (Input.anyKeyDown) {
            m_kPressedKey = Tools.FetchKey();
        }

        if (m_kPressedKey != KeyCode.None && Input.GetKeyUp (m_kPressedKey) && m_kPressedKey != KeyCode.Return) { 
            hide ();
        }
    }
    
    /// <summary>
    /// Runs one frame-end later, then shows the selected item only if that slot holds one.
    /// </summary>
    private IEnumerator showInspector () {
		yield return new WaitForEndOfFrame ();

        Item kItem = m_akItems[m_nSelectedItem];

		if (kItem != null && kItem.getSlotType () != SlotType.Empty) {
			m_kItemInspector.show (kItem);
		}
	}

    private bool pressedArrowKey () {
        // With no items before the first empty slot the selection stays at 0.
        if (m_nLastIndex < 0) {
            return Input.GetKeyDown (KeyCode.LeftArrow) || Input.GetKeyDown (KeyCode.RightArrow) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.DownArrow);
        }

        // left key
        if (Input.GetKeyDown (KeyCode.LeftArrow)) {
            // Left and right step through the slots and wrap between 0 and the last index.
            m_nSelectedItem = (m_nSelectedItem == 0) ? m_nLastIndex : m_nSelectedItem - 1;
            return true;
        }

        // right key
        if (Input.GetKeyDown (KeyCode.RightArrow)) {
            m_nSelectedItem = (m_nSelectedItem == m_nLastIndex) ? 0 : m_nSelectedItem + 1;
            return true;
        }
        
        // up key
        if (Input.GetKeyDown (KeyCode.UpArrow)) {
            // Up moves one row. From slot 0 it wraps to the bottom of the left column, and slot 1
            // stays put. Example: a last index of 5 or of 4 both move slot 0 to 4.
            if (m_nSelectedItem <= 1) {
                if (m_nSelectedItem == 0) {
                    m_nSelectedItem = (m_nLastIndex % 2 == 0) ? m_nLastIndex : m_nLastIndex - 1;
                }
            }
            else {
                m_nSelectedItem -= 2;
            }
            return true;
        }
        
        // down key
        if (Input.GetKeyDown (KeyCode.DownArrow)) {
            // Down moves one row. From the last row, or from the slot just before the last index,
            // it wraps to the top of the same column. Example: with a last index of 4, slot 3 goes
            // to 1 and slot 4 goes to 0.
            if (m_nSelectedItem >= m_nLastIndex - 1) {
                m_nSelectedItem = (m_nSelectedItem % 2 == 0) ? 0 : 1;
            }
            else {
                m_nSelectedItem += 2;
            }
            return true;
        }
        
        return false;
    }

    public void show () {
        m_bIsVisible = true;   
        m_akItems = m_kGameManager.Inventory.Items;

        // Counting stops at the first empty slot, and the decrement then turns the count into an
        // index: three filled slots give 2. The count starts from 0, the value hide restores.
        for (int i = 0; i < m_akItems.Length; i++) {
            if (SlotType.Empty == m_akItems[i].getSlotType ()) {
                break;
            }
            m_nLastIndex++;
        }
        m_nLastIndex--;

        m_kGameManager.Gamestate  = GameState.Pause;
        m_kGameManager.PauseState = PauseState.AgiInventory;
    }

    public void hide () {
        m_akItems                   = null;
        m_bIsVisible                = false;
        m_kPressedKey               = KeyCode.None;
        m_nLastIndex                = 0; 
        m_nSelectedItem             = 0;

        m_kGameManager.Gamestate =  GameState.Running;
    }

    private void OnGUI () {
        if (m_bIsVisible == true) {
            GUI.depth = 60;

            GUI.DrawTexture (m_kBackgroundRect, m_kBackground);

            string sText = Text.AgiInventory.Description();
            float fTextWidth = Calculator.StringWidth (m_kLabelStyle, sText);

            Rect kLabelRect = new Rect (m_kBackgroundRect.width * 0.5f - fTextWidth * 0.5f, 0, fTextWidth, 20);
            GUI.Label(kLabelRect, sText, m_kLabelStyle);

            drawInventory ();
        }     
    }

    private void drawInventory () {
        Rect kInvLabelRect = new Rect ();

        float fOffetToTop = 100;

        for (int i = 0; i < m_akItems.Length; i++) {
            // skip empty items
            if (SlotType.Empty == m_akItems[i].getSlotType ()) {
                continue;
            }

            string sLabelText = m_akItems[i].Name;

            if (SlotType.CountableItem == m_akItems[i].getSlotType ()) {
                if (m_akItems[i].ParserName == "cash") {
                    sLabelText += "$" + m_akItems[i].getQuantity ().ToString();
                }
                else {
                    sLabelText += "(" + m_akItems[i].getQuantity ().ToString() + ")";
                }
            }

            float fWidth = Calculator.StringWidth (m_kLabelStyle, sLabelText);
            float fHeight = Calculator.StringHeight (m_kLabelStyle, sLabelText);

            // Even slots sit 50 pixels from the left; odd slots end 50 pixels from the right edge.
            float fOffetToCenter = (i % 2 == 0) ? 50 : m_kBackgroundRect.width - 50 - fWidth;           

            // Each even slot after the first starts a new row 50 pixels lower, so a skipped empty
            // slot still keeps its place in the layout.
            if (i % 2 == 0 && i != 0) {
                fOffetToTop += 50;
            }

            kInvLabelRect = new Rect (fOffetToCenter, fOffetToTop, fWidth, fHeight);
            GUI.Label (kInvLabelRect, sLabelText, m_kLabelStyle);

            if (m_nSelectedItem == i) {
                // The cursor sits 10 pixels to the left of the label and 5 pixels lower.
                Rect r = new Rect (kInvLabelRect.x - m_kCursor.width - 10, kInvLabelRect.y + 5, m_kCursor.width, m_kCursor.height);
                GUI.DrawTexture (r, m_kCursor);
            }
        }
    }

    public bool IsVisible {
        get {
            return m_bIsVisible;
        }
    }
}
