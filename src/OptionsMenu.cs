/*
 * Options screen that lets the player pick control mode and language from two drop-down lists,
 * holding each choice as an index until OK writes it to GameData and returns to the main screen.
 * Cancel calls GameManager.changeResolution(false) and also returns to the main screen. Option
 * captions come from Text and are rebuilt when the language changes, so the lists then show in the
 * new language.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Control and language options; a change is applied only when OK is pressed, and Cancel leaves it
/// unchanged.
/// </summary>
public class OptionsMenu : SubMenu
{
	private bool m_bRestart;
	private bool m_bWasWindowed;

	private int m_nSelectedResolution;
	private int m_nSelectedLanguage;
	private int m_nSelectedControl;
	private int m_nSelectedQuality;
	
	private Vector2 m_kScreenSize = Vector2.zero;
	private int m_nOpenList = 0;

	private List<GUIContent> m_akResolutionTexts = new List<GUIContent>();
	private List<GUIContent> m_akQualityTexts = new List<GUIContent>();
	private List<GUIContent> m_akControlTexts = new List<GUIContent>();
	private List<GUIContent> m_akLanguageTexts = new List<GUIContent>();
	private List<Resolution> m_akResolutions = new List<Resolution>();

	public OptionsMenu() : base(Frame.Big)
	{		
		// Language index 0 is English and 1 the other language; control index 0 means keyboard
		// movement is on.
		m_nSelectedLanguage = GameData.English ? 0 : 1;
		m_nSelectedControl = GameData.keyboardMovement() ? 0 : 1;
		
		//initialize languageList 
		List<string> langauges = new List<string>(Text.LanguageOptions());
		foreach(string lang in langauges)
		{
			m_akLanguageTexts.Add(new GUIContent(lang));
		}
		initOptionsText();
	}
	
	private void initOptionsText()
	{
		// Clearing first keeps the lists from growing each time the captions are rebuilt.
		m_akQualityTexts.Clear();
		m_akControlTexts.Clear();
		m_akLanguageTexts.Clear();
		
		//initialize qualityList
		List<string> qualities = new List<string>(Text.QualityOptions());
		foreach(string quality in qualities)
		{
			m_akQualityTexts.Add(new GUIContent(quality));
		}
		
		//initialize controlList
		List<string> controls = new List<string>(Text.ControlOptions());
		foreach(string control in controls)
		{
			m_akControlTexts.Add(new GUIContent(control));
		}
		
		//initialize languageList 
		List<string> langauges = new List<string>(Text.LanguageOptions());
		foreach(string lang in langauges)
		{
			m_akLanguageTexts.Add(new GUIContent(lang));
		}
	}
	
	public override void update()
	{ 
	}

	public override void draw()
	{
		base.draw();
		
		bool bDisableButton = false;
		
		drawOptionsLogo();
		
		if(drawLeftButton(Text.ButtonCancel(), 470))
		{
			Tools.findGameObject<GameManager>("GameManager").changeResolution(false);
			m_kMenu.switchMenu(new MainMenu(), true);
		}
		
		if(bDisableButton)
		{
			GUI.enabled = false;
		}
		if(drawRightButton(Text.ButtonOk(), 470))
		{
			applyControl();
			checkLanguagesChange();
			
			m_kMenu.switchMenu(new MainMenu(), true);
		}
		
		// Drawn before the language list, so its open list (over the language button) takes the click.
		drawDropDownLabel(Text.ButtonControls(), 100);
		drawDropDownList(Text.ButtonControls(), m_akControlTexts, ref m_nSelectedControl, 100);
		
		drawDropDownLabel(Text.ButtonLanguage(), 200);
		if(drawDropDownList(Text.ButtonLanguage(), m_akLanguageTexts, ref m_nSelectedLanguage, 200))
		{
			m_nOpenList = 1;
			bDisableButton = true;
		}
	}

	private void applyControl()
	{
		if(m_nSelectedControl == 0)
		{
			GameData.keyboardMovement(true);
		}
		else
		{
			GameData.keyboardMovement(false);
		}
	}

	private void applyQuality()
	{
		// Quality is applied only when the selection differs from the stored value.
		if(m_nSelectedQuality != GameData.quality())
		{
			Tools.applyQuality(m_nSelectedQuality);
		}
	}
	
	/// <summary>
	/// With control index 0 (Command-line) the language is forced to English and the selected
	/// language is ignored.
	/// </summary>
	private void checkLanguagesChange()
	{
		if(m_nSelectedControl == 0)
		{
            GameData.English = true;
            return;
        }
        
        // Captions are rebuilt only when the language really changes; choosing the current
        // language changes nothing.
        if(GameData.English && m_nSelectedLanguage == 1)
		{
			GameData.English = false;
			initOptionsText();
		}
		else if(!GameData.English && m_nSelectedLanguage == 0)
		{
			GameData.English = true;
			initOptionsText();
		}
	}
}
