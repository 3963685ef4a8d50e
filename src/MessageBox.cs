/*
 * Draws a centred, word-wrapped text panel as an IMGUI window while it is visible. Start builds
 * the label style, then initialize lays out a rect from the aspect-corrected screen size.
 * showWithText stores the text and shows the box; hide clears both. On each OnGUI pass the panel
 * height is recomputed from the wrapped text and the panel is recentred, and GUI.Window then calls
 * draw to paint the label inside 20px side padding.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class MessageBox : MonoBehaviour
{
    public GUIStyle m_kBackgroundStyle;

    void Start ()
    {
        m_bIsVisible = false;
        m_kLabelStyle = new GUIStyle();
        m_kLabelStyle.alignment = TextAnchor.UpperCenter;
        m_kLabelStyle.wordWrap = true;
        m_kLabelStyle.font = (Font)Resources.Load("arial");
        // Has to run after the label style is created, because initialize sets its font size.
        initialize();
        DontDestroyOnLoad(this);
    }
    public void initialize(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
    }
    public void initialize()
    {
        // Starting rect is centred horizontally inside the aspect area, with a height of only the
        // padding; OnGUI resizes it once there is text.
        m_kGuiRect = new Rect(AspectRatioEnforcer.xOffset +(Defines.AspectScreenWidth - Defines.MessageboxWidth) * 0.5f, AspectRatioEnforcer.yOffset + (Defines.AspectScreenHeight - Defines.MessageboxPaddingY) * 0.5f, Defines.MessageboxWidth, Defines.MessageboxPaddingY);
        m_fLabelWidth = m_kGuiRect.width - 40; // padding 20px left and right
        // Font size scales 22 by the vertical aspect factor, so a factor of 0.5 gives 11.
        m_kLabelStyle.fontSize = (int)(22 * Defines.AspectFactor.y);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showWithText(string sText)
    {
        m_sText = sText;
        // The pattern is the escaped two-character sequence backslash plus n, so literal "\n"
        // sequences in the incoming text become real line breaks.
        Regex rgx = new Regex(Regex.Escape("\\n"));
        m_sText = rgx.Replace(m_sText, "\n");
        m_bIsVisible = true;
    }
    public void hide()
    {
        m_sText = string.Empty;
        m_bIsVisible = false;
    }
    public bool isVisible()
    {
        return m_bIsVisible;
    }

    public void OnGUI()
    {
        if (m_bIsVisible == false)
        {
            return;
        }

        // Adjust height of the messagebox according to the height of the displayed text
        float fLabelHeight = m_kLabelStyle.CalcHeight(new GUIContent(m_sText), m_kGuiRect.width - 40);
        // The box grows with the text: for example, padding 40 and wrapped text 60 high gives a
        // box 100 high.
        m_kGuiRect.height = Defines.MessageboxPaddingY + fLabelHeight;

        // Center messagebox vertically
        m_kGuiRect.y = AspectRatioEnforcer.yOffset + (Defines.AspectScreenHeight - Defines.MessageboxPaddingY) * 0.5f - m_kGuiRect.height * 0.5f;

        // Draw window
        GUI.Window(3, m_kGuiRect, draw, string.Empty, m_kBackgroundStyle);
    }

    public void draw(int nWindowID)
    {
        // The 20px side inset matches the width minus 40 passed to CalcHeight, so the label wraps
        // exactly as it was measured.
        Rect kTextArea = new Rect(20, 10, m_kGuiRect.width - 40, m_kGuiRect.height - 20);
        GUI.Label(kTextArea, m_sText, m_kLabelStyle);
    }

    private bool m_bIsVisible;
    private string m_sText;
    private Rect m_kGuiRect;
    private GUIStyle m_kLabelStyle;
    private float m_fLabelWidth;
    private GameManager m_kGameManager;
}
