/*
 * Shows a centred pop-up for one item, with its large picture and description, or pages through
 * the Bible text, pausing the game while open. Inventory.showItemInspector calls show, whose pause
 * state makes Inventory stop drawing; hide, run as a coroutine, restores the running state or
 * returns to the AgiInventory. Input is read in update, which turns Bible pages, closes on a touch
 * outside the panel and otherwise uses the item through ItemHandler. checkPoints and showNextPage
 * award points once per key stored in GameData.AddedPointsIds.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class ItemInspector : MonoBehaviour
{
    public Texture2D m_kBackground, m_kBibleBackground;
    public GUIStyle m_kLabelStyle;
    
    private Rect m_kBackgroundRect, m_kTextureRect;
	private bool m_bIsVisible, m_bReadBible;
	private Item m_kItem;
	private Texture2D m_kItemTexture;
    private KeyCode m_kPressedKey;
    private AgiInventory m_kAgiInventory;
    private GameManager m_kGameManager;


    //bible
    private TextParser m_kTextParser;
    /// <summary>
    /// Bible pages are numbered 1 to 12 and loaded by the city id bible_N.
    /// </summary>
    private int m_nBibleSite = 1, m_nBibleSites = 12;
    private string m_sBibleText = string.Empty, m_sBibleOriginalId = string.Empty;

    public void Start()
    {
        m_kAgiInventory = Tools.findGameObject<AgiInventory>("AgiInventory");
        m_kLabelStyle.normal.textColor = Color.white;
        m_kLabelStyle.alignment = TextAnchor.MiddleCenter;
        m_kLabelStyle.wordWrap = true;

        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");

        initialize();

        DontDestroyOnLoad(gameObject);
    }


    public void initialize()
    {
        float fWidht = 700.0f * Defines.AspectFactor.x;
        float fHeight = 750.0f * Defines.AspectFactor.y;
        // The panel is 700 by 750 scaled by the aspect factors, centred in the aspect-corrected
        // screen, then moved by the letterbox offsets.
        m_kBackgroundRect = new Rect(Defines.AspectScreenWidth * 0.5f - (fWidht * 0.5f) + AspectRatioEnforcer.xOffset, Defines.AspectScreenHeight * 0.5f - (fHeight * 0.5f) + AspectRatioEnforcer.yOffset, fWidht, fHeight);
        m_kLabelStyle.fontSize = (int)(22 * Defines.AspectFactor.y);
    }

    public void OnLevelWasLoaded()
    {
        // The GameManager is found again after each scene load, since this object persists through
        // DontDestroyOnLoad.
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
    }


    public void update()
    {
        if (!m_bIsVisible)
        {
            return;
        }
        // While the Bible is open, any key or touch only turns pages.
        if (m_bReadBible)
        {
            updateReadBible();
            return;
        }
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Vector2 kTouchPos = Input.GetTouch(0).position;
            // A touch outside the panel closes it. A touch inside uses the item, and the panel
            // closes after any message when useItem returns true.
            if (kTouchPos.x > m_kBackgroundRect.x + m_kBackgroundRect.width || kTouchPos.x < m_kBackgroundRect.x ||
                kTouchPos.y < m_kBackgroundRect.y || kTouchPos.y > m_kBackgroundRect.y + m_kBackgroundRect.height)
            {
                Debug.Log("Hide");
                StartCoroutine(hide());
            }
            else
            {
                Debug.Log("UseItem");
                ItemHandler kItemHandler = new ItemHandler();
                if (kItemHandler.useItem(m_kItem.id()))
                {
                    StartCoroutine(hideAfterMessage());
                }
            }
        }
    }

    private void updateReadBible()
    {
        if (Input.anyKeyDown || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            // Past the last page, the next input closes the reader.
            if (m_nBibleSite < m_nBibleSites)
            {
                showNextPage();
            }
            else
            {
                StartCoroutine(hide());
            }
        }
    }

    public void show(Item kItem)
    {
        m_kItem = kItem;
        // Pausing with PauseState.ItemInspector is what makes Inventory.OnGUI skip drawing.
        m_kGameManager.Gamestate = GameState.Pause;
        m_kGameManager.PauseState = PauseState.ItemInspector;

        string sPath = "Textures/Items";
        // The large picture's resource name is the item's path in Defines.Items.Paths, cut by
        // StringHelper.cutString from character 15, prefixed with big_ and placed under
        // Textures/Items.
        string sIconTexturePath = sPath + "/" + "big_" + StringHelper.cutString(Defines.Items.Paths[kItem.id()], 15, Defines.Items.Paths[kItem.id()].Length);
        m_kItemTexture = (Texture2D)Resources.Load(sIconTexturePath, typeof(Texture2D));
        m_bIsVisible = true;
        checkPoints(kItem.id());
        // A voice line plays unless keyboard movement is on; with it on, only the letter adds its
        // text as a message.
        if (!GameData.keyboardMovement())
        {
            m_kGameManager.Sound.playVoice(Defines.Items.VoicesPaths[kItem.id()]);
        }
        else if (kItem.id() == Defines.Items.LetterId)
        {
            m_kGameManager.MessageHandler.addText(Text.Items.GetLetterText());
        }
    }

    private void checkPoints(int nId)
    {
        // Points for an id are given once: the letter gives 5, the flake 1 and the saw weapon 2.
        // Any other id returns before the sound and record.
        if (!GameData.AddedPointsIds.Contains((nId).ToString()))
        {
            if (nId == Defines.Items.LetterId)
            {
                GameData.addPoints(5);
            }
            else if (nId == Defines.Items.FlakeId)
            {
                GameData.addPoints(1);
            }
            else if (nId == (int)Items.SawWeapon)
            {
                GameData.addPoints(2);
            }
            else
            {
                return;
            }
            m_kGameManager.Sound.playSfx("GetPoints", false, 0.35f);
            GameData.AddedPointsIds.Add((nId).ToString());
        }
    }

    public IEnumerator hide()
    {
        yield return new WaitForEndOfFrame();
        m_bIsVisible = false;
        m_bReadBible = false;
        m_kGameManager.Sound.stopVoice();
        // Closing returns to the running game unless the AgiInventory is open, in which case the
        // pause continues in its state.
        if (!m_kAgiInventory.IsVisible)
        {
            m_kGameManager.Gamestate = GameState.Running;
        }
        else
        {
            m_kGameManager.PauseState = PauseState.AgiInventory;
        }
        m_kItem = null;
        m_kItemTexture = null;
    }

    private void showNextPage()
    {
        // The page number rises before loading, so the first call shows page 2 after readBible
        // loaded page 1.
        m_nBibleSite++;
        string[] anText = m_kGameManager.ParserInput.textFromCityId("bible_" + m_nBibleSite);
        // Page 7 grants 5 points once, keyed by the first field of its text.
        if (m_nBibleSite == 7 && !GameData.AddedPointsIds.Contains(anText[0]))
        {
			GameData.addPoints(5);
            m_kGameManager.Sound.playSfx("GetPointsww", false, 0.35f);
            GameData.AddedPointsIds.Add(anText[0]);
        }
        m_sBibleText = anText[1];
        // Turns the two-character sequence backslash-n into real line breaks; index 1 is the text
        // and index 4 is kept as the original id.
        m_sBibleText = Regex.Replace(m_sBibleText, Regex.Escape("\\n"), "\n");
        m_sBibleOriginalId = anText[4];
    }

    public void readBible()
    {
        m_kGameManager.Gamestate = GameState.Pause;
        m_kGameManager.PauseState = PauseState.ItemInspector;
        m_bIsVisible = true;
        m_bReadBible = true;
        m_nBibleSite = 1;

        string[] anText = m_kGameManager.ParserInput.textFromCityId("bible_" + m_nBibleSite);
        m_sBibleText = anText[1];
        m_sBibleText = Regex.Replace(m_sBibleText, Regex.Escape("\\n"), "\n");
        m_sBibleOriginalId = anText[4];
    }

    IEnumerator hideAfterMessage()
    {
        // Waits until the message is gone, then 0.1 seconds more before closing.
        while (m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(hide());
    }

    void OnGUI()
    {
        if (m_bIsVisible)
        {
            GUI.depth = 60;

            if (m_bReadBible)
            {
                drawBible();
            }
            else
            {
                
                GUI.DrawTexture(m_kBackgroundRect, m_kBackground);
                drawItem();
            }
        }
    }


    private void drawBible()
    {
        GUI.DrawTexture(m_kBackgroundRect, m_kBibleBackground);

        float fGap = 200.0f * Defines.AspectFactor.x;
        // The text sits 0.6 of the gap from the left and 0.5 from the top, and is one gap narrower
        // and shorter than the panel.
        Rect kTextRect = new Rect(m_kBackgroundRect.x + (fGap * 0.6f), m_kBackgroundRect.y + (fGap * 0.5f), m_kBackgroundRect.width - fGap, m_kBackgroundRect.height - fGap) ;
        GUI.Label(kTextRect, m_sBibleText, m_kLabelStyle);
    }

    private void drawItem()
    {
        float fWidth = m_kItemTexture.width * Defines.AspectFactor.x;
        float fHeight = m_kItemTexture.height * Defines.AspectFactor.y;
        Rect kItemRect = new Rect(m_kBackgroundRect.x + (m_kBackgroundRect.width * 0.5f) - (fWidth * 0.5f), m_kBackgroundRect.y + 25.0f, fWidth, fHeight);
        GUI.DrawTexture(kItemRect, m_kItemTexture);


        string sDescription = m_kItem.Description;

        float fTextRectWidth = m_kBackgroundRect.width - (40.0f * 2.0f);
        float fHeightTextRectHeight = m_kLabelStyle.CalcHeight(new GUIContent(sDescription), fTextRectWidth);

        // The description's bottom edge is fixed 40 pixels under the picture, so a longer text
        // extends upward over it; its width leaves 40 pixels on each side.
        Rect kTextRect = new Rect(m_kBackgroundRect.x + 40.0f, m_kBackgroundRect.y + 25.0f + (fHeight) + 40.0f - fHeightTextRectHeight, fTextRectWidth, fHeightTextRectHeight);

        DebugDraw.rectangle(kTextRect, Color.green, 5.0f);
        GUI.Label(kTextRect, sDescription, m_kLabelStyle);
    }
    //####################################################################################################

    //####################################[ OUT ]####################################################
    public bool IsVisible
    {
        get { return m_bIsVisible; }
    }
    //####################################################################################################
}
