/*
 * Base class for menu screens: it holds the frame chosen by the constructor and the styles Menu
 * passes to initialize, and it offers draw helpers that subclasses call from draw. initialize must
 * run before any drawing because it computes m_kFrameRect and sets font sizes on the shared
 * styles. Helpers take vertical positions as unscaled offsets from the frame top and multiply them
 * by m_kAspectFactor, so layouts keep their proportions at any resolution. Drop-down lists keep
 * their state in ComboBox objects cached by name for the life of the screen.
 */
using UnityEngine;

public class SubMenu 
{
	public enum Frame
	{
        Small,
        Big,
        WideAndFlat
	}
	
	protected Menu m_kMenu;
	
	protected Vector2 m_kAspectFactor;
	
	protected GUIStyle m_kTextFieldStyle;
	
	private Texture2D m_kFrame;
	private Texture2D m_kOptionsLogo;
	
	private GUIStyle m_kButtonStyle;
	protected GUIStyle m_kLabelStyle;
	private GUIStyle m_kCheckboxStyle;
	private GUIStyle m_kPreviousSlotButtonStyle;
	private GUIStyle m_kNextSlotButtonStyle;
	private GUIStyle m_kSlotStyle;
	private GUIStyle m_kComboBoxBackgroundStyle;
	private GUIStyle m_kComboBoxButtonStyle;
	private GUIStyle m_kComboBoxListButtonsStyle;
	
	protected Rect m_kFrameRect;
	
	protected Texture2D[] m_akTutorialEnglish;
	protected Texture2D[] m_akTutorialGerman;
	
	private Frame m_eFrame;
	
	/// <summary>
	/// One ComboBox per list name keeps each list's open state and selection between GUI passes;
	/// two lists drawn under the same name would share one box.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, ComboBox> m_akComboBox = new System.Collections.Generic.Dictionary<string, ComboBox>();
	
	public SubMenu(Frame eFrame)
	{
		m_eFrame = eFrame;
	}
	
	public void initialize(Menu kMenu, Vector2 kAspectFactor, Texture2D kFrameSmall, Texture2D kFrameBig,  Texture2D kFrameWideAndFlat, Texture2D kOptionsLogo, GUIStyle kButtonStyle, GUIStyle kLabelStyle, GUIStyle kCheckboxStyle, GUIStyle kPreviousSlotButtonStyle, GUIStyle kNextSlotButtonStyle, GUIStyle kSlotStyle, GUIStyle kComboBoxBackgroundStyle, GUIStyle kComboBoxButtonStyle, GUIStyle kComboBoxListButtonsStyle, GUIStyle kTextFieldStyle, Texture2D[] akTutorialEnglish, Texture2D[] akTutorialGerman)
	{
		m_kMenu = kMenu;
		
		// Small and Big pick their own textures; any other value uses the wide flat frame.
		if(m_eFrame == Frame.Small)
		{
			m_kFrame = kFrameSmall;
		}else if(m_eFrame == Frame.Big)
		{
			m_kFrame = kFrameBig;
		}else
		{
			m_kFrame = kFrameWideAndFlat;
		}
		
		m_kOptionsLogo = kOptionsLogo;
		
		m_kAspectFactor = kAspectFactor;
		
		m_kButtonStyle = kButtonStyle;
		m_kLabelStyle = kLabelStyle;
		m_kCheckboxStyle = kCheckboxStyle;
		m_kPreviousSlotButtonStyle = kPreviousSlotButtonStyle;
		m_kNextSlotButtonStyle = kNextSlotButtonStyle;
		m_kSlotStyle = kSlotStyle;		
		m_kComboBoxBackgroundStyle = kComboBoxBackgroundStyle;
		m_kComboBoxButtonStyle = kComboBoxButtonStyle;
		m_kComboBoxListButtonsStyle = kComboBoxListButtonsStyle;
		
		m_kTextFieldStyle = kTextFieldStyle;

		Vector2 frameSize = new Vector2(m_kFrame.width*m_kAspectFactor.x, m_kFrame.height*m_kAspectFactor.y);
		// Centers the frame in the area enforced by AspectRatioEnforcer, then moves it 150 scaled
		// units down.
		m_kFrameRect = new Rect(AspectRatioEnforcer.xOffset + (Defines.AspectScreenWidth - frameSize.x) * 0.5f, AspectRatioEnforcer.yOffset + (Defines.AspectScreenHeight - frameSize.y) * 0.5f, frameSize.x, frameSize.y);
		m_kFrameRect.y += 150 * m_kAspectFactor.y;
		
		// These are Menu's own style objects, so the scaled font sizes and the white label color
		// also apply to Menu's drawing.
		m_kButtonStyle.fontSize = (int)(20*m_kAspectFactor.y);
		m_kLabelStyle.fontSize = (int)(20*m_kAspectFactor.y);
		m_kLabelStyle.normal.textColor = Color.white;
		m_kCheckboxStyle.fontSize = (int)(20*m_kAspectFactor.y);
		m_kSlotStyle.fontSize = (int)(20*m_kAspectFactor.y);
		m_kComboBoxListButtonsStyle.fontSize = (int)(20*m_kAspectFactor.y);
		m_kComboBoxButtonStyle.fontSize = (int)(20*m_kAspectFactor.y);
		
		// Shifts checkbox captions 70 scaled units to the right.
		m_kCheckboxStyle.contentOffset = new Vector2(70*m_kAspectFactor.x, 0);	
		
		m_kTextFieldStyle.fontSize = (int)(20*m_kAspectFactor.y);
		
		m_akTutorialEnglish = akTutorialEnglish;
		m_akTutorialGerman = akTutorialGerman;
	}

	public virtual void update()
	{
	}
	
	public virtual void fixedUpdate()
	{
	}

	public virtual void draw()
	{
		drawFrame();
	}

	private void drawFrame()
	{
		GUI.DrawTexture(m_kFrameRect, m_kFrame);
	}

	protected void drawLabel(string sText, float fPositionY)
	{
		drawLabel(sText, m_kFrameRect.x, fPositionY);
	}
	
	/// <summary>
	/// fPositionX is an absolute screen coordinate, unlike fPositionY, which is scaled and added to
	/// the frame top; the label is as wide as the frame.
	/// </summary>
	protected void drawLabel(string sText, float fPositionX, float fPositionY)
	{
		Rect kPosition = new Rect(fPositionX, m_kFrameRect.y + fPositionY*m_kAspectFactor.y, m_kFrameRect.width, 40*m_kAspectFactor.y);
		GUI.Label(kPosition, sText, m_kLabelStyle);
	}

	protected bool drawButton(string sCaption, float fPositionY)
	{
		float fPositionX = m_kFrameRect.center.x - m_kButtonStyle.normal.background.width*m_kAspectFactor.x*0.5f;
		return drawButton(sCaption, fPositionX, fPositionY);
	}

	protected bool drawLeftButton(string sCaption, float fPositionY)
	{
		// Centers the button in the frame's left half, then moves it 20 units inward. For a frame
		// at x 100 that is 800 wide, with a 200-wide button and factor 1, x = 500 − 200 − 100 + 20
		// = 220.
		float fPositionX = m_kFrameRect.center.x - m_kFrameRect.width*0.25f - m_kButtonStyle.normal.background.width*0.5f*m_kAspectFactor.x + 20*m_kAspectFactor.x;
		return drawButton(sCaption, fPositionX, fPositionY);
	}
	
	protected bool drawLeftButton(string sCaption, float fOffsetX, float fPositionY)
	{
		float fPositionX = m_kFrameRect.center.x - m_kFrameRect.width*0.25f - m_kButtonStyle.normal.background.width*0.5f*m_kAspectFactor.x + 20*m_kAspectFactor.x + fOffsetX*m_kAspectFactor.x;
		return drawButton(sCaption, fPositionX, fPositionY);
	}	

	protected bool drawRightButton(string sCaption, float fPositionY)
	{
		// Mirror of the left button: with the same numbers, x = 500 + 200 − 100 − 20 = 580, so
		// both buttons are centered 180 units from the frame center.
		float fPositionX = m_kFrameRect.center.x + m_kFrameRect.width*0.25f - m_kButtonStyle.normal.background.width*0.5f*m_kAspectFactor.x - 20*m_kAspectFactor.x;
		return drawButton(sCaption, fPositionX, fPositionY);
	}

	protected bool drawRightButton(string sCaption, float fOffsetX, float fPositionY)
	{
		float fPositionX = m_kFrameRect.center.x + m_kFrameRect.width*0.25f - m_kButtonStyle.normal.background.width*0.5f*m_kAspectFactor.x - 20*m_kAspectFactor.x + fOffsetX*m_kAspectFactor.x;
		return drawButton(sCaption, fPositionX, fPositionY);
	}
	
	private bool drawButton(string sCaption, float fPositionX, float fPositionY)
	{
		// Size comes from the style's normal background texture, which must be set.
		Vector2 buttonSize = new Vector2(m_kButtonStyle.normal.background.width * m_kAspectFactor.x, m_kButtonStyle.normal.background.height * m_kAspectFactor.y);
		Rect kPosition = new Rect(fPositionX, m_kFrameRect.y + fPositionY*m_kAspectFactor.y, buttonSize.x, buttonSize.y);
		
		return GUI.Button(kPosition, sCaption, m_kButtonStyle);
	}
	
	protected void drawCheckBox(string sCaption, float fPositionY, ref bool bChecked)
	{
		Vector2 boxSize = new Vector2(m_kCheckboxStyle.normal.background.width*m_kAspectFactor.x, m_kCheckboxStyle.normal.background.height*m_kAspectFactor.y);
		// The box sits 125 scaled units left of the frame center.
		Rect position = new Rect(m_kFrameRect.center.x - 125*m_kAspectFactor.x, m_kFrameRect.y + fPositionY*m_kAspectFactor.y, boxSize.x, boxSize.y);
		
		bChecked = GUI.Toggle(position, bChecked, sCaption, m_kCheckboxStyle);
	}
	
	protected bool drawPreviousSlotButton()
	{
		return drawArrowButton(m_kPreviousSlotButtonStyle, 45f);
	}
	
	protected bool drawNextSlotButton()
	{
		return drawArrowButton(m_kNextSlotButtonStyle, 340f);
	}
	
	protected bool drawArrowButton(GUIStyle kStyle, float fPositionY)
	{
		// Square button using the background height for both sides, placed its own width plus 257
		// scaled units right of the frame center.
		Vector2 kArrowButtonSize = new Vector2(kStyle.normal.background.height*m_kAspectFactor.x, kStyle.normal.background.height*m_kAspectFactor.y);
		Rect position = new Rect(m_kFrameRect.center.x + kArrowButtonSize.x + 257*m_kAspectFactor.x, m_kFrameRect.y + fPositionY*m_kAspectFactor.y, kArrowButtonSize.x, kArrowButtonSize.y);
		
		return GUI.Button(position, string.Empty, kStyle);
	}
	
	protected int drawSlots(string[] asCaptions, int nSelectedIndex)
	{
		Vector2 slotSize = new Vector2(m_kSlotStyle.normal.background.width*m_kAspectFactor.x, m_kSlotStyle.normal.background.height*m_kAspectFactor.y);
		
		// Single column; the grid height is the slot height times the caption count, and the
		// result is the clicked row or the previous selection.
		return GUI.SelectionGrid(new Rect(m_kFrameRect.center.x - 368*m_kAspectFactor.x, m_kFrameRect.y + 45*m_kAspectFactor.y, slotSize.x, slotSize.y * asCaptions.Length), nSelectedIndex, asCaptions, 1, m_kSlotStyle);
	}
	
	protected bool drawDropDownList(string kName, System.Collections.Generic.List<GUIContent> akItems, ref int nSelectedItem, float fPositionY)
	{
		// An out-of-range selection draws nothing, which includes an empty list.
		if(nSelectedItem >= akItems.Count)
		{
			return false;
		}
		
        float fPositionX = m_kFrameRect.center.x + m_kFrameRect.width*0.25f - m_kButtonStyle.normal.background.width*0.5f*m_kAspectFactor.x - 20*m_kAspectFactor.x;
		
		// A single item shows as a plain button; its click is ignored and no combo box is created.
		if(akItems.Count == 1)
		{
			drawButton(akItems[0].text, fPositionX, fPositionY);
			return false;
		}
		
		// The constructor receives the selection only when the box is first created; on later
		// passes, the value returned by List is written back into nSelectedItem.
		if(!m_akComboBox.ContainsKey(kName)) { m_akComboBox.Add(kName, new ComboBox(nSelectedItem)); }
		
		ComboBox cb = m_akComboBox[kName];
		
		Vector2 kButtonSize = new Vector2(m_kButtonStyle.normal.background.width*m_kAspectFactor.x, m_kButtonStyle.normal.background.height*m_kAspectFactor.y);
		Rect position = new Rect(fPositionX, m_kFrameRect.y + fPositionY*m_kAspectFactor.y, kButtonSize.x, kButtonSize.y);
		
        nSelectedItem = cb.List(position, akItems[nSelectedItem].text, akItems.ToArray(), m_kComboBoxButtonStyle, m_kComboBoxBackgroundStyle, m_kComboBoxListButtonsStyle);

        // True on a pass where the ComboBox reports that its button was clicked.
        return cb.IsClickedComboButton;
	}
	
	protected void drawDropDownLabel(string kName, float fPositionY)
	{
        // Puts the label left of the frame's left edge, by 27.5% of the frame width.
        float fPositionX = m_kFrameRect.x - m_kFrameRect.width*0.275f;
		drawLabel(kName, fPositionX, fPositionY);
	}

	protected void drawOptionsLogo()
	{
		Rect logoRect = new Rect(m_kFrameRect.x + 40*m_kAspectFactor.x, m_kFrameRect.y + 35*m_kAspectFactor.y, m_kOptionsLogo.width*m_kAspectFactor.x, m_kOptionsLogo.height*m_kAspectFactor.y);
		GUI.DrawTexture(logoRect, m_kOptionsLogo);	
	}

    protected void drawTextField(float fPositionY, ref string kName)
    {
        // Centered on the frame like drawButton, with its size taken from the text-field
        // background.
        float fPositionX = m_kFrameRect.center.x - m_kTextFieldStyle.normal.background.width*m_kAspectFactor.x*0.5f;

        Vector2 buttonSize = new Vector2(m_kTextFieldStyle.normal.background.width * m_kAspectFactor.x, m_kTextFieldStyle.normal.background.height * m_kAspectFactor.y);
        Rect kPosition = new Rect(fPositionX, m_kFrameRect.y + fPositionY * m_kAspectFactor.y, buttonSize.x, buttonSize.y);

        kName = GUI.TextField(kPosition, kName, m_kTextFieldStyle);
    }
}
