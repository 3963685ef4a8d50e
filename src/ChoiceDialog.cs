/*
 * Shows a list of choices stacked upward from the bottom of the screen, and turns a click or touch
 * on one of them into input for the parser. show and showYesNo set the choices, block interaction
 * and put CaptionBar into choice mode; in keyboard mode they hand the choices to ParserInput
 * instead. Each OnGUI pass lays out the labels, tests the pointer against them and reports the
 * total height back to CaptionBar for its background. A selection hides the dialog and, one frame
 * later, either aborts the conversation or passes the translated choice to the parser.
 */
using System.Collections;
using UnityEngine;

/// <summary> Manage the Presentation of the ChoiceDialog.
/// </summary>
public class ChoiceDialog : MonoBehaviour
{
    public Texture2D m_kBackgroundTexture;
    public GUIStyle m_kButtonStyle;
    public GUIStyle m_kLabelStyle;

	private string[]    m_asChoices;

	private bool        m_bIsVisible;

    private string      m_sChoice = string.Empty;

    private Vector2     m_kStartPosition = Vector2.zero;

    private Rect        m_kBackgroundRect = new Rect();
    private Rect        m_kLabelRect = new Rect();

    private GameManager m_kGameManager;
    private CaptionBar  m_kCaptionBar;

    public void Start()
    {
        m_kLabelStyle.normal.textColor = Color.white;
        float fSize = 28;
        // Font size 28 is scaled by the vertical aspect factor; for example, a factor of 0.5 gives
        // 14.
        m_kLabelStyle.fontSize = (int)(fSize * Defines.AspectFactor.y);

        initialize();

        m_kCaptionBar = Tools.findGameObject<CaptionBar>("CaptionBar");

        DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// Initialize <see cref="m_kBackgroundRect"/>, <see cref="m_kLabelRect"/>,
	/// <see cref="m_kStartPosition"/>.
	/// </summary>
    public void initialize()
    {
        m_kBackgroundRect = new Rect(0, 0,
                                     Defines.AspectScreenWidth, 300);
        m_kLabelRect = new Rect(AspectRatioEnforcer.xOffset + 15,
                                15,
                                Defines.AspectScreenWidth - 30, 20);
        // The label rectangle supplies only the x and width used by OnGUI; its y and height are
        // worked out per label.
        m_kStartPosition = new Vector2(m_kBackgroundRect.xMin, m_kBackgroundRect.yMin);
        float fSize = 28;
        m_kLabelStyle.fontSize = (int)(fSize * Defines.AspectFactor.y);
    }
	
	public void Update()
	{		
	}

    public void show(string[] asChoices)
    {
        // A single choice or none is rejected with an error and nothing is shown.
        if (asChoices.Length <= 1)
        {
            Debug.LogError("ChoiceDialog::show too few choices");
            return;
        }

        if (GameData.keyboardMovement())
        {
            m_kGameManager.ParserInput.inputWithLabel(asChoices);
            return;
        }

        m_asChoices = asChoices;

        // set values
        m_bIsVisible = true;
        m_kCaptionBar.ChoiceDialogVisible = true;

		// Blocks other interaction until a choice is evaluated; the abort path in evaluateDialog
		// re-enables it.
		Tools.findGameObject<Mouse>("Mouse").setCursor(Defines.Mouse.ShineCursor);
		GameData.preventInteraction(true);
    }

	public void showYesNo()
	{
        if (GameData.keyboardMovement())
        {
            m_kGameManager.ParserInput.yesNoInput();
            return;
        }

		// No comes first, so it is drawn at the bottom and Yes above it.
		m_asChoices = new string[2] {Text.No(), Text.Yes()};

		GameData.preventInteraction(true);

		// set values
        m_bIsVisible = true;
        m_kCaptionBar.ChoiceDialogVisible = true;
	}

    public void hide()
    {
        m_bIsVisible = false;
        m_kCaptionBar.ChoiceDialogVisible = false;
    }

	private void OnGUI()
	{
        // Nothing is drawn or selected while a message box is visible, which matches CaptionBar
        // waiting for it.
        if (!m_bIsVisible || m_kGameManager.MessageHandler.IsVisible) return;

        Vector2 kMousePosition = Vector2.zero;
        kMousePosition = AspectRatioEnforcer.getTouchPosition(0);
        // Flips the pointer y against the screen height and adds the aspect offsets so it matches
        // GUI coordinates.
        kMousePosition.y = Defines.AspectScreenHeight - kMousePosition.y + AspectRatioEnforcer.yOffset;
        kMousePosition.x += AspectRatioEnforcer.xOffset;

        Debug.Log(kMousePosition);


        float fLabelHeight = 0.0f;
        float fLabelY = Defines.AspectScreenHeight + AspectRatioEnforcer.yOffset;
        float fBlackBarHeight = 0.0f;

        for (int i = 0; i < m_asChoices.Length; i++)
        {
            string sLabel = m_asChoices[i];

            fLabelHeight = m_kLabelStyle.CalcHeight(new GUIContent(sLabel), m_kLabelRect.width);
            // Labels stack upward: each sits 15 pixels above the previous one. For example, with
            // height 720, offset 0 and label heights of 30, the first label is at y 675 and the
            // second at 630.
            fLabelY = fLabelY - 15 - fLabelHeight;

            Rect kLabelRect = new Rect(m_kLabelRect.x, fLabelY, m_kLabelRect.width, fLabelHeight);

            Debug.Log("LabelRect" + i + ": " + kLabelRect);

            if (kLabelRect.Contains(kMousePosition))
            {
                GUI.Label(kLabelRect, sLabel, m_kLabelStyle);
                

                if (Input.GetMouseButtonDown(0) || 
                    (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
                {
                    m_sChoice = sLabel;
                    // The choice is stored before the coroutine starts because evaluateDialog
                    // reads m_sChoice after waiting a frame.
                    StartCoroutine(evaluateDialog());
                }
            }
            else
            {
                GUI.Label(kLabelRect, sLabel, m_kLabelStyle);
            }

            fBlackBarHeight += fLabelHeight + 15;
        }

        // For two 30-pixel labels this gives 45 + 45 + 15 = 105, which CaptionBar uses as its
        // background height.
        fBlackBarHeight += 15;
        m_kCaptionBar.BlackBarHeight = fBlackBarHeight;
	}

    private void drawBackground()
    { 
        Rect kBackgroundRect = new Rect(m_kBackgroundRect.x, m_kBackgroundRect.y, m_kBackgroundRect.width,
                                        m_asChoices.Length * (m_kButtonStyle.normal.background.height + 15) + 15);

        GUI.DrawTexture(kBackgroundRect, m_kBackgroundTexture, ScaleMode.StretchToFill);
    }

    private bool drawButton(string kTitle, float fPositionX, float fPositionY)
    {
        Rect kRect = new Rect(fPositionX, fPositionY,
                              m_kButtonStyle.normal.background.width,
                              m_kButtonStyle.normal.background.height);

        return GUI.Button(kRect, kTitle, m_kButtonStyle);
    }

    public void setGameManager(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
    }

    private IEnumerator evaluateDialog()
    {
        hide();

        // Waits until the frame ends before evaluating, so the input that made the choice finishes
        // first.
        yield return new WaitForEndOfFrame();

        // The English and German farewell texts end the conversation with a standard abort line
        // instead of being parsed.
        if (m_sChoice == "Bye" || m_sChoice == "Ich muss weiter.")
        {
            m_kGameManager.MessageHandler.addText(new string[,]{ {"0", Text.Standard.AbortConversation() , "Jerrod", string.Empty, "XX_XX_2", string.Empty} });
			GameData.preventInteraction(false);
        }
        else
        {
            m_kGameManager.Scene.translateChoice(ref m_sChoice);

            // The scene may clear the choice during translation, and an empty result is not
            // parsed.
            if (m_sChoice != string.Empty)
                m_kGameManager.ParserInput.parse(m_sChoice);
        }
    }

	public bool IsVisible { get { return m_bIsVisible; } }
}
