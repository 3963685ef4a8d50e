/*
 * Tracks the pointer each frame into a rect the size of the cursor icon, with the system cursor
 * hidden from Start onward. setCursor picks one of the assigned icon textures, and draw paints it
 * at that rect; show and hide flip a visibility flag. The GameManager reference is looked up again
 * after every level load, because the object persists across scenes. debugDrawHdCoordinates labels
 * the pointer position converted to HD coordinates.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Screen.showCursor = false;
        m_bIsVisible = false;
        m_kTransparentStyle = new GUIStyle();
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");

        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update ()
    {
         m_kMousePosition = Input.mousePosition;
         // Input.mousePosition counts y from the bottom and GUI counts it from the top, so y is
         // flipped: screen height 768 and mouse y 100 put the icon's top at 668.
         m_kCursorRect = new Rect(m_kMousePosition.x, Screen.height - m_kMousePosition.y, m_unCursorWidth, m_unCursorHeight);
	}

    void OnGUI()
    {
    }
    void debugDrawHdCoordinates()
    {
        Vector2 kHdMousePosition = Calculator.ScreenToHd(m_kMousePosition);
        // 250 by 25 pixels, matching the texture and label size; each call allocates a new
        // texture.
        Color[] akColors = new Color[25 * 250];
        for (int i = 0; i < akColors.Length; i++)
        {
            akColors[i] = Color.black;
        }
        Texture2D kTexture = new Texture2D(250, 25);
        kTexture.SetPixels(akColors);
        kTexture.Apply();
        GUIStyle kStyle = new GUIStyle();
        kStyle.normal.background = kTexture;
        kStyle.normal.textColor = Color.white;
        GUI.Label(new Rect(0, 100, 250, 25), "X: " + kHdMousePosition.x.ToString() + "Y: " + kHdMousePosition.y.ToString(), kStyle);
    }
    void draw(int nWindowID)
    {
        GUI.DrawTexture(m_kCursorRect, m_akIcons[m_unCurrentIcon]);
    }
    public void setCursor(uint unIcon)
    {
        // An out-of-range index is ignored and the previous icon stays.
        if (unIcon < m_akIcons.Length)
        {
            m_unCurrentIcon = unIcon;
        }
    }
    public void show()
    {
        m_bIsVisible = true;
    }
    public void hide()
    {
        m_bIsVisible = false;
    }
    public void OnLevelWasLoaded()
    {
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
    }

    /// <summary>
    /// Cursor rect size in pixels, used unscaled for every icon.
    /// </summary>
    private uint m_unCursorWidth = 37;
    private uint m_unCursorHeight = 35;
    public Texture2D[] m_akIcons;
    private bool m_bDebugDraw;
    private uint m_unCurrentIcon;
    private Rect m_kCursorRect;
    private Rect m_kWindowRect;
    private bool m_bIsVisible;
    private GUIStyle m_kTransparentStyle;
    private Vector2 m_kMousePosition;
    private GameManager m_kGameManager;
}
