/*
 * Draws a black bar along the bottom of the aspect-corrected screen and shows a caption, a parser
 * message or the background behind the choice list in it. OnGUI picks one of these modes each
 * frame by priority, and Update switches to the choice background only once the message handler is
 * no longer showing. ChoiceDialog drives the choice mode through ChoiceDialogVisible and feeds the
 * bar height it measured in BlackBarHeight. Start must run before the parameterless initialize(),
 * because that method writes into the label style Start creates.
 */
using UnityEngine;

/// <summary> Manage the display of the CaptionBar.
/// </summary>
public class CaptionBar : MonoBehaviour
{
	public Texture2D    m_kBlackBar;

    private Rect        m_kBlackBarRect;
    private Rect        m_kTextRect;

	private GUIStyle        m_kLabelStyle;

    private string          m_sText;

	private bool            m_bShowParserMessage;
    private bool            m_bChoiceDialogVisible;
    private bool            m_bShowChoiceDialog;
    private float           m_fBlackBarHeight;
	
	private bool            m_bIsVisible = true;

    private GameManager     m_kGameManager;
	
    private void Start()
    {
        // some variables
        m_bShowParserMessage = false;

        // The style is built in code with word wrap on, so long parser messages break inside the
        // text rectangle.
        m_kLabelStyle = new GUIStyle();
        m_kLabelStyle.alignment = TextAnchor.MiddleCenter;
        m_kLabelStyle.normal.textColor = Color.white;
        m_kLabelStyle.wordWrap = true;
        m_kLabelStyle.font = (Font)Resources.Load("arial");
        // Has to come after the style is created because it sets the style's font size.
        initialize();

		m_sText = string.Empty;

        DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// Initializes the 'TextRect', 'BlackBarRect' and 'LabelStyle'.
	/// </summary>
    public void initialize()
    {
        // some values
        m_kBlackBarRect = new Rect(AspectRatioEnforcer.xOffset, Defines.AspectScreenHeight - Defines.AspectScreenHeight * 0.05f,
                                        Defines.AspectScreenWidth + 1.0f, Defines.AspectScreenHeight * 0.05f);
        // The text area is half the screen width and centred: its left edge sits a quarter of the
        // width in from the left.
        m_kTextRect = new Rect(AspectRatioEnforcer.xOffset + (Defines.AspectScreenWidth * 0.5f - Defines.AspectScreenWidth * 0.25f),
                                        m_kBlackBarRect.y + AspectRatioEnforcer.yOffset + 1.0f, 
                                        Defines.AspectScreenWidth * 0.5f, m_kBlackBarRect.height);

        // apply aspect ration to the gui style
        m_kLabelStyle.fontSize = (int)(22 * Defines.AspectFactor.y);
    }

    private void Update()
    {
        // Defers the choice background while a message box is visible; m_kGameManager is only used
        // once a choice dialog has been flagged, so it must be set by then.
        if (m_bChoiceDialogVisible && !m_kGameManager.MessageHandler.IsVisible && !m_bShowChoiceDialog)
            m_bShowChoiceDialog = true;
    }
	
	private void OnGUI()
	{
        // During a cut scene only parser messages are shown; captions and the bar are hidden.
        if (!m_bIsVisible || (GameData.cutScene() && !m_bShowParserMessage)) return;

		GUI.depth = 60;

        if (m_bShowChoiceDialog)
            drawChoicesBackground();
        else if (m_bShowParserMessage)
			drawParserMessage();
        else if (GameData.showCaption() && !GameData.keyboardMovement())
			drawCaptionText();
        else
            drawBackground();
	}
	
    void drawParserMessage()
    {
        Rect kLabelRect = m_kTextRect;
        Rect kBackgroundRect = m_kBlackBarRect;

        // Grows the bar to fit the wrapped text plus padding above and below, and anchors it to
        // the bottom edge so it extends upward.
        float labelHeight = m_kLabelStyle.CalcHeight(new GUIContent(m_sText), m_kTextRect.width);
        kLabelRect.height = labelHeight;
        kBackgroundRect.height = labelHeight + Defines.MessageboxPaddingY * 2;
        kBackgroundRect.y = AspectRatioEnforcer.yOffset + 1.0f + Defines.AspectScreenHeight - kBackgroundRect.height;
        kLabelRect.y = kBackgroundRect.y + Defines.MessageboxPaddingY;

        GUI.DrawTexture(kBackgroundRect, m_kBlackBar);
        GUI.Label(kLabelRect, m_sText, m_kLabelStyle);
    }

    void drawChoicesBackground()
    {
        Rect kBackgroundRect = m_kBlackBarRect;
        kBackgroundRect.height = m_fBlackBarHeight;
        // Uses the height ChoiceDialog measured in its last OnGUI pass, so the bar matches the
        // stacked choice labels.
        kBackgroundRect.y = Defines.AspectScreenHeight - m_fBlackBarHeight + 1.0f + AspectRatioEnforcer.yOffset;

        GUI.DrawTexture(kBackgroundRect, m_kBlackBar);
    }

    void drawBackground()
    {
        Rect kBackgroundRect = m_kBlackBarRect;
        kBackgroundRect.y = Defines.AspectScreenHeight - m_kBlackBarRect.height + 1.0f + AspectRatioEnforcer.yOffset;

        GUI.DrawTexture(kBackgroundRect, m_kBlackBar);
    }

	void drawCaptionText()
	{
        Rect kBackgroundRect = m_kBlackBarRect;
        kBackgroundRect.y = Defines.AspectScreenHeight - m_kBlackBarRect.height + 1.0f + AspectRatioEnforcer.yOffset;

        GUI.DrawTexture(kBackgroundRect, m_kBlackBar);

        if (m_sText != string.Empty)
            m_sText = m_sText[0].ToString().ToUpper() + StringHelper.cutString(m_sText, 1, m_sText.Length);

        GUI.Label(m_kTextRect, m_sText, m_kLabelStyle);
	}

    public void initialize(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
    }

	/// <summary> Shows an account box with the given text.
	/// </summary>
	/// <param name="sInput"> Shown Text. </param>
	/// <param name="bParser"> true then the message is from the parser, false if it is a caption. </param>
	public void showMessage(string sInput, bool bParser)
	{
        // Messages that arrive while the choice background is shown are dropped, not queued.
        if (!m_bShowChoiceDialog)
        {
            string sMessage = sInput;

            if (sMessage == "MuleJames")
            {
                if (GameData.English)
                    sMessage = "Mule";
                else
                    sMessage = "Maultier";
            }
            else
                sMessage = LayerNpcDictionary.translateForCaption(sInput);

            m_sText = sMessage;
            // Turns each literal backslash-n sequence in the text into a real line break.
            m_sText = System.Text.RegularExpressions.Regex.Replace(m_sText, @System.Text.RegularExpressions.Regex.Escape(@"\n"), "\n");
            m_bShowParserMessage = bParser;
        }
	}

    public void text(string sText)
    {
        m_sText = sText;
    }


    public bool ShowParserMessage
    {
        get { return m_bShowParserMessage; }
        set { m_bShowParserMessage = value; }
    }

    public bool ChoiceDialogVisible
    {
        get { return m_bChoiceDialogVisible; }
        set 
        {
            // Hiding the choice dialog also leaves choice mode at once; showing it waits for
            // Update to turn choice mode on.
            if (value == false)
                m_bShowChoiceDialog = false;

            m_bChoiceDialogVisible = value;
        }
    }

    public float BlackBarHeight
    {
        set { m_fBlackBarHeight = value; }
    }

	public bool IsVisible
	{
		set { m_bIsVisible = value; }
		get { return m_bIsVisible; }
	}
}
