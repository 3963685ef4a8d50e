/*
 * Keeps the player's carried items in a fixed array of slots and draws them as a scrollable bar
 * along the top of the screen, with an options button, a points counter and previous and next
 * scroll buttons. Filled slots are kept packed at the front of the array, so most lookups stop at
 * the first empty slot, and dropItem closes the gap with sortItems. Grabbing is split across
 * passes: grabItem only marks an Item as grabbed, and the next drawItems pass records its slot in
 * m_nGrabbedSlot and sets m_bIsItemGrabbed, which looseItem and releaseItem then rely on. combine
 * marks two items as combined and lets a result texture follow the pointer until
 * looseCombinedItems clears it. initialize(GameManager) must run before other members touch
 * m_akItems.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
	//####################################[ INITALIZATION ]##########################################
	public Texture2D m_kSlotTexture, m_kBackgroundTexture;
	public Texture2D[] m_akItemTextures;

	public GUIStyle m_kOptionsButtonStyle, m_kNextButtonStyle, m_kPreviousButtonStyle, m_kSlotStyle, m_kBackgroundStyle;

	/// <summary>
	/// Slot array of m_nSlots entries; after initialize(GameManager), empty slots hold an Item
	/// built with the parameterless constructor rather than null.
	/// </summary>
	private Item[] m_akItems;
	/// <summary>
	/// Index of the first slot shown in the bar; drawNextButtons keeps it between 0 and
	/// m_akItems.Length - 1.
	/// </summary>
	private int m_nStartIndex;

	private Vector2 m_kSlotPosition = Vector2.zero, m_kMousePosition = Vector2.zero;
	/// <summary>
	/// Slot of the item being dragged, written by drawItems when it meets an isGrabbed item and
	/// reset to 0 by looseItem.
	/// </summary>
	private int m_nGrabbedSlot;
	private bool m_bIsVisible, m_bIsItemGrabbed, m_bCombinedItems;

	/// <summary>
	/// Defaults only; Start replaces the 64 pixel height and width with a size derived from the
	/// vertical letterbox offset.
	/// </summary>
	private int
		m_nSlots = 53,
		m_nSlotWidth = 64,
		m_nSlotHeight = 64;

	private Rect m_kRectangle, m_kOptionsRectangle, m_kPointsLabelRectangle;

	GUIStyle m_kTransparentStyle;

	private GameManager m_kGameManager;
	private ItemInspector m_kItemInspector;

	private Texture2D m_kCombinedTexture;

    void Start()
    {
        // Slots fill the vertical offset band when it is taller than 64, capped at 136; otherwise
        // a fixed 96 is used. For example, an offset of 100 gives 100x100 slots, 200 gives 136x136
        // and 40 gives 96x96.
        if (m_nSlotHeight < AspectRatioEnforcer.yOffset)
        {
            m_nSlotHeight = AspectRatioEnforcer.yOffset > 136 ? 136 : (int)AspectRatioEnforcer.yOffset;
            m_nSlotWidth = m_nSlotHeight;
        }
        else
        {
            m_nSlotHeight = 96;
            m_nSlotWidth = m_nSlotHeight;
        }

        initialize();

        // fScale is 1 at the 96 pixel default. The points label sits right of the options button,
        // which is 1.28 slot widths wide; for example, 96 * 1.28 + 35 = 157.88 at an aspect factor
        // of 1.
        float fScale = (float)m_nSlotHeight / 96.0f;
        m_kPointsLabelRectangle = new Rect(((float)(m_nSlotWidth) * 1.28f) + (35.0f * Defines.AspectFactor.x), 12 * fScale, 80, 20);

        m_kTransparentStyle = new GUIStyle();

        m_kOptionsRectangle = new Rect(0, 0, m_nSlotWidth * 1.28f, m_nSlotHeight);
        // The first slot starts after the label plus the width of the previous button's texture,
        // leaving exactly the gap in which drawNextButtons places that button.
        m_kSlotPosition = new Vector2(m_kPointsLabelRectangle.x + m_kPointsLabelRectangle.width + m_kPreviousButtonStyle.normal.background.width, 0);

        m_bIsVisible = false;

        m_kItemInspector = Tools.findGameObject<ItemInspector>("ItemInspector");

        // The inventory object survives scene loads, so m_akItems and its contents persist between
        // levels.
        DontDestroyOnLoad(gameObject);
    }

    public void initialize()
    {
        // The bar background spans the full aspect-corrected width and one slot height from the
        // top-left corner.
        m_kRectangle = new Rect(0, 0, Defines.AspectScreenWidth, m_nSlotHeight);
    }

    public void initialize(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;

        m_bIsVisible = true;
        // Only the first call allocates and empties the slots; later calls keep the items and just
        // rebind the GameManager and show the bar.
        if (m_akItems == null)
        {
            m_akItems = new Item[m_nSlots];
            clear();
        }
    }
    //####################################################################################################


    //####################################[ UPDATES ]################################################
    void Update()
    {
        // Only touch input moves the stored pointer, shifted right by the horizontal letterbox
        // offset.
        if (Input.touchCount >= 1)
        {
            m_kMousePosition = AspectRatioEnforcer.getTouchPosition(0);
            m_kMousePosition.x += AspectRatioEnforcer.xOffset;
        }

        // Checked every frame so that a right mouse click drops a dragged or combined item.
        releaseItem();
    }


    public void grabItem(bool bClickedLeft)
    {
        Vector2 kMousePosition = m_kMousePosition;
        // Subtracting yOffset lines the pointer up with the hit rectangles below. They place each
        // slot m_kSlotPosition.y plus one slot height below the aspect screen top, with y counted
        // upward, mirroring the top-down GUI rectangles drawItems uses.
        kMousePosition.y -= AspectRatioEnforcer.yOffset;

        if (m_bIsVisible && !m_bIsItemGrabbed)
        {
            // Scanning stops at the first empty slot because filled slots are contiguous.
            for (int i = m_nStartIndex; i < m_akItems.Length; i++)
            {
                if (m_akItems[i].getSlotType() != SlotType.Empty)
                {
                    Rect kItemSlotRectangle = new Rect(m_kSlotPosition.x + ((i - m_nStartIndex) * m_nSlotWidth), Defines.AspectScreenHeight - m_kSlotPosition.y - m_nSlotHeight, m_nSlotWidth, m_nSlotHeight);
                    if (bClickedLeft && kItemSlotRectangle.Contains(kMousePosition))
                    {
                        // Only the Item flag is set here; m_bIsItemGrabbed and m_nGrabbedSlot
                        // follow on the next drawItems pass.
                        m_akItems[i].isGrabbed = true;
                        m_kGameManager.InputTouch.grabItem(m_akItems[i].ParserName);
                    }
                    else if (!bClickedLeft && kItemSlotRectangle.Contains(kMousePosition))
                    {
                        // A non-left click on a filled slot opens the inspector instead.
                        StartCoroutine(showItemInspector(m_akItems[i]));
                    }
                }
                else
                {
                    break;
                }
            }
        }
    }


    public void showItem(int nId)
    {
        // Searches from slot 0 regardless of scrolling and gives up at the first empty slot, so an
        // unknown id opens nothing.
        for (int i = 0; i < m_akItems.Length; i++)
        {
            if (m_akItems[i].getSlotType() == SlotType.Empty)
            {
                return;
            }
            else if (m_akItems[i].id() == nId)
            {
                StartCoroutine(showItemInspector(m_akItems[i]));
                return;
            }
        }
    }


    public string hoveredItem()
    {
        return hoveredItem(m_kMousePosition);
    }

    /// <summary>
    /// Returns the ParserName of the visible filled slot under kPosition, or an empty string when
    /// the bar is hidden or the position is over an empty slot or nothing. Adding yOffset to the
    /// rectangle here matches subtracting it from the pointer in grabItem.
    /// </summary>
    public string hoveredItem(Vector2 kPosition)
    {
        if (m_bIsVisible)
        {
            for (int i = m_nStartIndex; i < m_akItems.Length; i++)
            {
                if (m_akItems[i].getSlotType() == SlotType.Empty)
                {
                    return string.Empty;
                }
                else
                {
                    Rect kItemSlotRectangle = new Rect(m_kSlotPosition.x + ((i - m_nStartIndex) * m_nSlotWidth), Defines.AspectScreenHeight + AspectRatioEnforcer.yOffset - m_kSlotPosition.y - m_nSlotHeight, m_nSlotWidth, m_nSlotHeight);
                    if (kItemSlotRectangle.Contains(kPosition))
                    {
                        return m_akItems[i].ParserName;
                    }
                }
            }
        }

        return string.Empty;
    }


    /// <summary>
    /// WaitForEndOfFrame delays show until the current frame's rendering and GUI passes have run.
    /// </summary>
    IEnumerator showItemInspector(Item kItem)
    {
        yield return new WaitForEndOfFrame();
        m_kItemInspector.show(kItem);
    }


    void releaseItem()
    {
        // Right mouse button only; releaseItems does the same without needing a click.
        if (m_bIsItemGrabbed && Input.GetMouseButtonDown(1))
        {
            looseItem();
        }
        if (m_bCombinedItems && Input.GetMouseButtonDown(1))
        {
            looseCombinedItems();
        }
    }

	public void releaseItems()
	{
		if (m_bIsItemGrabbed)
		{
			looseItem();
		}
		if (m_bCombinedItems)
		{
			looseCombinedItems();
		}
	}

    public void looseItem()
    {
        // Depends on m_nGrabbedSlot from the last drawItems pass; with nothing recorded it just
        // clears the flag on slot 0.
        m_akItems[m_nGrabbedSlot].isGrabbed = false;
        m_bIsItemGrabbed = false;
        m_nGrabbedSlot = 0;
    }

    public void looseCombinedItems()
    {
        m_bCombinedItems = false;
        // Stops at the first empty slot, since filled slots are packed at the front.
        for (int i = 0; i < m_akItems.Length; i++)
        {
            if (m_akItems[i].getSlotType() == SlotType.Empty)
            {
                break;
            }
            else if (m_akItems[i].IsCombined)
            {
                m_akItems[i].IsCombined = false;
            }
        }
        m_kCombinedTexture = null;
    }
    //####################################################################################################


    //####################################[ OUT ]####################################################

    void OnGUI()
    {
        // Nothing is drawn while the item inspector has the game paused.
        if (m_kGameManager.Gamestate == GameState.Pause && m_kGameManager.PauseState == PauseState.ItemInspector)
        {
            return;
        }

        if (m_bIsVisible)
        {
            // Unity draws lower depth values on top, so the dragged icons at depth 55 appear above
            // the bar at 60.
            GUI.depth = 60;
			GUI.DrawTexture(m_kRectangle, m_kBackgroundTexture);
            drawInventory();
        }
        else if (m_bIsItemGrabbed)
        {
            // With the bar hidden, only the dragged or combined icon is drawn at the pointer.
            GUI.depth = 55;
            drawGrabbedItem();
        }
        else if (m_bCombinedItems)
        {
            GUI.depth = 55;
            drawCombinedItem();
        }
    }

    private void drawInventory()
    {
        // The button is drawn on every pass, but its click opens the menu only when interaction is
        // allowed, Jerrod is on screen and no message is showing.
        if (GUI.Button(m_kOptionsRectangle, string.Empty, m_kOptionsButtonStyle) && !GameData.preventInteraction() && Tools.IsInScreen(m_kGameManager.Jerrod.getHdPosition()) && !m_kGameManager.MessageHandler.IsVisible)
        {
			m_kGameManager.PauseState = PauseState.Menu;
			m_kGameManager.pause();
			m_kGameManager.Menu.show();
            Tools.findGameObject<Mouse>("Mouse").setCursor(Defines.Mouse.NormalCursor);
        }



        // Second label row, 20 pixels under the first. The text switches between English and
        // German by GameData.English, with 250 as the fixed maximum.
        Rect kPointsRowRect = new Rect(m_kPointsLabelRectangle.x, m_kPointsLabelRectangle.y + 20.0f, m_kPointsLabelRectangle.width, m_kPointsLabelRectangle.height);
        if (GameData.English)
        {


            GUI.Label(m_kPointsLabelRectangle, "POINTS");
            GUI.Label(kPointsRowRect, GameData.points().ToString() + " of 250");
        }
        else
        {

            GUI.Label(m_kPointsLabelRectangle, "PUNKTE");
            GUI.Label(kPointsRowRect, GameData.points().ToString() + " von 250");
        }

		drawItems();
		drawNextButtons();
    }

	private void drawItems()
	{
		// Only the pointer-based rectangle is preset; kItemSlotRectangle is rebuilt for each slot.
		Rect kItemSlotRectangle, kCombinedItemRectangle = new Rect(m_kMousePosition.x, m_kMousePosition.y, m_nSlotWidth, m_nSlotHeight);
		bool bGrabbedItem = false;
		
		// Every index from m_nStartIndex to the end of the array gets a slot background, empty or
		// not, so the bar is filled to the right.
		for (int i = m_nStartIndex; i < m_akItems.Length; i++)
		{
			kItemSlotRectangle = new Rect(m_kSlotPosition.x + ((i - m_nStartIndex) * m_nSlotWidth), m_kSlotPosition.y, m_nSlotWidth, m_nSlotHeight);
			GUI.DrawTexture(kItemSlotRectangle, m_kSlotTexture);
			
			
			if (m_akItems[i].getSlotType() != SlotType.Empty)
			{
				// Grabbed and combined items leave their slot showing only the background while
				// their icon follows the pointer.
				if (!m_akItems[i].isGrabbed)
				{
					if (!m_akItems[i].IsCombined)
					{
						GUI.DrawTexture(kItemSlotRectangle, m_akItems[i].getIcon());
						
						// Countable items show their quantity over the icon, and money gets a
						// dollar prefix.
						if (m_akItems[i].getSlotType() == SlotType.CountableItem)
						{
							if (m_akItems[i].id() == Defines.Items.MoneyID)
							{
								GUI.Label(kItemSlotRectangle, "$" + m_akItems[i].getQuantity().ToString());
							}
							else
							{
								GUI.Label(kItemSlotRectangle, m_akItems[i].getQuantity().ToString());
							}
						}
					}
				}
				else
				{
					// If several items are flagged, the last one found wins.
					m_nGrabbedSlot = i;
					bGrabbedItem = true;
				}
			}
		}
		
		if (bGrabbedItem)
		{
            Rect kDrawingRectangle = new Rect();

            // Centres the icon on the pointer by subtracting half a slot on each axis, flipping y
            // against screenHeight and adding yOffset. For example, a pointer at (300, 100) with
            // 96 pixel slots, screenHeight 720 and yOffset 0 gives a rectangle at (252, 572).
            kDrawingRectangle = new Rect(kCombinedItemRectangle.x - (kCombinedItemRectangle.width * 0.5f), AspectRatioEnforcer.screenHeight - kCombinedItemRectangle.y - (kCombinedItemRectangle.height * 0.5f) + AspectRatioEnforcer.yOffset, kCombinedItemRectangle.width, kCombinedItemRectangle.height);
            GUI.DrawTexture(kDrawingRectangle, m_akItems[m_nGrabbedSlot].getIcon());
		}
		
		if (m_bCombinedItems)
		{
			drawCombinedItem();
		}
		
		// Refreshed on every visible pass, so the flag turns false once the Item's isGrabbed is
		// cleared.
		m_bIsItemGrabbed = bGrabbedItem;
	}

	private void drawNextButtons()
	{
		// Previous sits just left of the first slot and next against the right screen edge; both
		// are one slot high.
		Rect kPreviousButtonRectangle = new Rect(m_kSlotPosition.x - m_kPreviousButtonStyle.normal.background.width, 0, m_kPreviousButtonStyle.normal.background.width, m_nSlotHeight);
		Rect kNextButtonRectangle = new Rect(Screen.width - m_kNextButtonStyle.normal.background.width, 0, m_kNextButtonStyle.normal.background.width, m_nSlotHeight);
		if (GUI.Button(kPreviousButtonRectangle, string.Empty, m_kPreviousButtonStyle))
		{
			if (m_nStartIndex > 0)
			{
				m_nStartIndex--;
			}
		}
		if (GUI.Button(kNextButtonRectangle, string.Empty, m_kNextButtonStyle))
		{
			// Each click scrolls by one slot, as far as showing only the last slot.
			if (m_nStartIndex < m_akItems.Length - 1)
			{
				m_nStartIndex++;
			}
		}
	}

    private void drawGrabbedItem()
    {
        Rect kDrawingRectangle = new Rect();
        // Here the icon's corner, not its centre, sits at the pointer, with y flipped and twice
        // yOffset subtracted.
        kDrawingRectangle = new Rect(m_kMousePosition.x, AspectRatioEnforcer.screenHeight - m_kMousePosition.y - (AspectRatioEnforcer.yOffset * 2f), m_nSlotWidth, m_nSlotHeight);
        GUI.DrawTexture(kDrawingRectangle, m_akItems[m_nGrabbedSlot].getIcon());
    }

    private void drawCombinedItem()
    {
        // Flips y against Defines.ScreenHeight minus one yOffset, unlike the grabbed icon's
        // placement.
        Rect kCombinedItemRectangle = new Rect(m_kMousePosition.x, Defines.ScreenHeight - m_kMousePosition.y - AspectRatioEnforcer.yOffset, m_nSlotWidth, m_nSlotHeight);
        GUI.DrawTexture(kCombinedItemRectangle, m_kCombinedTexture);
    }
    //####################################################################################################

    public void combine(int nFirstItemId, int nSecondItemId, Texture2D kResultTexture)
    {
        // Parser names of matching items are joined in slot order, not argument order: an item
        // named B in slot 0 and A in slot 2 give BA.
        string sParserName = string.Empty;
        for (int i = 0; i < m_akItems.Length; i++)
        {
            Item kItem = m_akItems[i];
            if (kItem.getSlotType() == SlotType.Empty)
            {
                break;
            }
            else if (kItem.id() == nFirstItemId || kItem.id() == nSecondItemId)
            {
                m_akItems[i].IsCombined = true;
                sParserName += m_akItems[i].ParserName;
            }
        }

        // The flag and texture are set even when neither id was found.
        m_bCombinedItems = true;
        m_kCombinedTexture = kResultTexture;
        m_kGameManager.InputTouch.grabItem(sParserName);
    }

    public void show()
    {
        m_bIsVisible = true;
    }

    public void hide()
    {
        m_bIsVisible = false;
    }
    //####################################################################################################

    //####################################[ LOGICS ]#################################################
    public void addItem(Item kItem)
    {
        // Fills the first empty slot, keeping items packed; when all slots are full the item is
        // discarded without notice.
        for (int i = 0; i < m_akItems.Length; i++)
        {
            if (m_akItems[i].getSlotType() == SlotType.Empty)
            {
                m_akItems[i] = kItem;
                ParserValues.addItem(kItem.ParserName);
                
                return;
            }
        }
    }

    /// <summary>
    /// Returns false at the first empty slot, relying on filled slots being contiguous.
    /// </summary>
    public bool hasItem(int nId)
    {
        for (int i = 0; i < m_akItems.Length; i++)
        {
            if (m_akItems[i].id() == nId)
            {
                return true;
            }
            else if (m_akItems[i].getSlotType() == SlotType.Empty)
            {
                return false;
            }
        }

        return false;
    }


    public void dropItem(int nId)
    {
        // Only the first slot with the id is emptied; sortItems then shifts later items left so no
        // gap remains.
        if (hasItem(nId))
        {
            for (int i = 0; i < m_akItems.Length; i++)
            {
                if (m_akItems[i].id() == nId)
                {
                    ParserValues.removeItem(m_akItems[i].ParserName);
                    m_akItems[i] = new Item();
                    break;
                }
            }
        }
        sortItems();
    }

    /// <summary>
    /// Closes one gap. It finds the first empty slot and moves each following filled item one place
    /// left until it meets another empty slot or the end, then empties the last moved-from slot.
    /// For example, A, empty, B, C, empty becomes A, B, C, empty, empty. It stops after the first
    /// gap, which is enough because dropItem creates at most one.
    /// </summary>
    private void sortItems()
    {
        bool bDelete = false;
        for (int i = 0; i < m_akItems.Length - 1; i++)
        {
            if (m_akItems[i].getSlotType() == SlotType.Empty)
            {
                int nSecond = i + 1;
                while (nSecond < m_akItems.Length)
                {
                    if (m_akItems[nSecond].getSlotType() == SlotType.Empty)
                    {
                        if (bDelete)
                        {
                            m_akItems[i] = new Item();
                        }
                        break;
                    }

                    m_akItems[i] = m_akItems[nSecond];
                    bDelete = true;
                    nSecond++;
                    i++;
                }
                // When the run reached the end of the array, i is the last index and that slot is
                // emptied.
                if (nSecond == m_akItems.Length)
                {
                    m_akItems[i] = new Item();
                }
                break;
            }
        }

    }


    /// <summary>
    /// Also empties ParserValues.Items, so parser item state and slots are reset together.
    /// </summary>
    public void clear()
    {
        for (int i = 0; i < m_akItems.Length; i++)
        {
            m_akItems[i] = new Item();
        }
        ParserValues.Items.Clear();
    }



    public Dictionary<int, int> getItems()
    {
        Dictionary<int, int> itemsAndQuantities = new Dictionary<int, int>();
        for (int i = 0; i < m_akItems.Length; i++)
        {
            if (m_akItems[i].getSlotType() == SlotType.Empty)
            {
                break;
            }
            // Dictionary.Add throws ArgumentException if two filled slots share an id.
            itemsAndQuantities.Add(m_akItems[i].id(), m_akItems[i].getQuantity());
        }

        return itemsAndQuantities;
    }

    public Item item(int nId)
    {
        // Scans all slots, including empty ones; a missing id logs an error and yields null.
        for (int i = 0; i < m_akItems.Length; i++)
        {
            if (m_akItems[i].id() == nId)
            {
                return m_akItems[i];
            }
        }

        Debug.LogError("Inventory::item Cant find Item!!");
        return null;
    }

    //####################################################################################################

    public bool IsVisible
    {
        get { return m_bIsVisible; }
        set { m_bIsVisible = value; }
    }

    public Item[] Items
    {
        get { return m_akItems; }
    }

    public bool CombinedItems
    {
        get { return m_bCombinedItems; }
    }

    public int Height
    {
        get { return m_nSlotHeight; }
    }
}
