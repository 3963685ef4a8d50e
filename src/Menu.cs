/*
 * Runs the menu overlay: it keeps one active SubMenu, forwards Unity's per-frame, fixed-step and
 * GUI calls to it, and replaces it through switchMenu, which hands every shared texture and style
 * to the new screen through initialize. OnGUI paints a randomly chosen background, two logos, the
 * active screen and a version label, or only the game-over image while that flag is set. show and
 * hide toggle visibility, and show also pauses sound and the game. startGame resets the global
 * game state before loading a scene, and OnLevelWasLoaded then hides the menu.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour
{
	/// <summary>
	/// Starts true and is set again by startGame; OnLevelWasLoaded consumes it to reset to the main
	/// screen and hide the menu after the next scene loads.
	/// </summary>
	private bool m_bStartGame = true;
	private bool m_bIsVisible = true;
	/// <summary>
	/// Gates SubMenu.draw in OnGUI. switchMenu can clear it and FixedUpdate sets it again, so a
	/// screen switched in with bDrawImmediately false first draws after the next fixed step.
	/// </summary>
	private bool m_bDraw = false;
	private GameManager m_kGameManager;
	public Texture2D[] m_akBackgrounds;
	public Texture2D[] m_akTutorialEnglish;
	public Texture2D[] m_akTutorialGerman;
	public Texture2D m_kFrameSmall;
	public Texture2D m_kFrameBig;
	public Texture2D m_kFrameWideAndFlat;
	public Texture2D m_kGoldRushLogo;
	public Texture2D m_kSunlightLogo;
	public Texture2D m_kOptionsLogo;
	public Texture2D m_kCreditsFadeBackground;
	public Texture2D m_kGameOverScreen;
	public GUIStyle m_kButtonStyle;
	public GUIStyle m_kLabelStyle;
	public GUIStyle m_kCheckboxStyle;
	public GUIStyle m_kPreviousSlotButtonStyle;
	public GUIStyle m_kNextSlotButtonStyle;
	public GUIStyle m_kSlotStyle;
	public GUIStyle m_kComboBoxBackgroundStyle;
	public GUIStyle m_kComboBoxButtonStyle;
	public GUIStyle m_kComboBoxListButtonsStyle;
	public GUIStyle m_kTextFieldStyle;

	/// <summary>
	/// Scales unscaled layout sizes to screen pixels; both components are equal and every SubMenu
	/// receives this value, so all menu layout scales uniformly.
	/// </summary>
	private Vector2 m_kAspectFactor;
	private SubMenu m_kSubMenu;
	private int m_nBackground;

	/// <summary>
	/// Non-empty only after a newer version is reported; it extends the version label and enables
	/// the invisible update button.
	/// </summary>
	private string m_sUpdateText = string.Empty;
	private bool m_bShowGameOver = false;

	public void Start()
	{
		// Keeps the menu and its current screen alive across Application.LoadLevel, which
		// startGame relies on.
		DontDestroyOnLoad(gameObject);
		
		// m_akBackgrounds must hold at least one texture, whose height sets the scale. For
		// example, if Defines.AspectScreenHeight were 720 and the texture 1080 pixels tall, both
		// factors would be 720/1080 ≈ 0.667.
		float texWidth = (float)m_akBackgrounds[0].height;
		m_kAspectFactor = new Vector2(Defines.AspectScreenHeight/texWidth, Defines.AspectScreenHeight/texWidth);

		m_kGameManager = Tools.findGameObject<GameManager>("GameManager");

		// Random.Range with int arguments excludes the upper bound, so the index stays inside the
		// array.
		m_nBackground = Random.Range(0, m_akBackgrounds.Length);

		// Runs after m_kAspectFactor is set because initialize copies the factor into the screen.
		switchMenu(new MainMenu(), true);
	}
	
	public void OnLevelWasLoaded()
	{
		// A load flagged as the end of the intro is skipped once, and clearing the flag lets the
		// next load be handled normally.
		if(GameData.IntroFinished == true)
		{
			GameData.IntroFinished = false;
			return;
		}

		m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
		if(m_bStartGame)
		{
			m_bStartGame = false;
			switchMenu(new MainMenu(), true);
			hide();
		}
	}

	public void Update()
	{
		m_kSubMenu.update();

		// Any key dismisses the game-over image, and the current screen reappears because the menu
		// stays visible.
		if ( m_bShowGameOver && Input.anyKeyDown )
		{
			m_bShowGameOver = false;
		}
	}

	public void FixedUpdate()
	{
		m_bDraw = true;
		if(!m_bShowGameOver)
		{
			m_kSubMenu.fixedUpdate();
		}
	}

	public void OnGUI()
	{
		if(!isVisible())
		{ 
			return;
		}
		if ( m_bShowGameOver )
		{
			drawGameOver();
			return;
		}

		drawBackground();
		drawLogos();

		if(m_bDraw) { m_kSubMenu.draw(); }

		// m_kLabelStyle is the same object every SubMenu draws with, so the alignment is set back
		// to MiddleCenter afterwards to keep screen labels centered.
		m_kLabelStyle.alignment = TextAnchor.MiddleLeft;
		m_kLabelStyle.fontSize = (int)(20*m_kAspectFactor.y);
		m_kLabelStyle.normal.textColor = Color.white;

		GUI.Label(new Rect(AspectRatioEnforcer.xOffset + 20*m_kAspectFactor.x, AspectRatioEnforcer.yOffset + 1000*m_kAspectFactor.y, 100*m_kAspectFactor.x, 50*m_kAspectFactor.y), "Version " + GameData.Version +  m_sUpdateText, m_kLabelStyle);		
		m_kLabelStyle.alignment = TextAnchor.MiddleCenter;
		
		if ( m_sUpdateText != string.Empty )
		{
			// A style with no textures makes the button invisible, so a clickable strip 950 units
			// wide lies over the version line and update text.
			GUIStyle buttonTransparent = new GUIStyle();
			if(GUI.Button(new Rect(AspectRatioEnforcer.xOffset + 20*m_kAspectFactor.x, AspectRatioEnforcer.yOffset + 1000*m_kAspectFactor.y, 950*m_kAspectFactor.x,50*m_kAspectFactor.y), "", buttonTransparent))
			{
				Application.OpenURL(Text.UpdateUrl());
				Application.Quit();
			}
		}
	}

	public void show()
	{
		m_bIsVisible = true;

		// Opening the menu pauses audio and sets the Menu pause state; close undoes the game side
		// through resume.
		Sound kSound = Tools.findGameObject<Sound>("Sound");
		kSound.pause();
		m_kGameManager.PauseState = PauseState.Menu;
		m_nBackground = Random.Range(0, m_akBackgrounds.Length);
	}

	public void hide()
	{
		m_bIsVisible = false;
	}

	public bool isVisible()
	{
		return m_bIsVisible;
	}

	public void onEscape()
	{
		// On the main screen, Escape closes the menu except in loaded level 5, where the menu
		// stays open. From any other screen, Escape returns to the main screen.
		if((m_kSubMenu.GetType() == typeof(MainMenu))&&(Application.loadedLevel != 5))
		{
			close();
		}
		else
		{
			switchMenu(new MainMenu(), true);
		}
	}

	public void close()
	{
		hide();		
		m_kGameManager.resume();
	}

	public void startGame(int nStartScene)
	{
		// Makes OnLevelWasLoaded reset and hide the menu once nStartScene has loaded.
		m_bStartGame = true;
		
		GameData.JerrodDied = false;
		GameData.WestJerrod = false;
		GameData.MuleName = string.Empty;
		GameData.TiedInBarnMuleName = string.Empty;
		GameData.itemPrice(0);

		GameData.AddedPointsIds = new List<string>();
		GameData.AmericanRiverEastCoordinate = 0;
		GameData.AmericanRiverSouthCoordinate = 0;
		GameData.AmericanRiverGoldFound = 0;
		GameData.gold(0);
		GameData.money(15);
		GameData.JerrodDied = false;
		GameData.Lit = Lit.None;
		GameData.MuleStatus = Mule.Status.None;
		GameData.points(0);
		GameData.preventInteraction(false);
		GameData.PreviousParserInput = string.Empty;
		GameData.PreviousScene = 0;
		GameData.spawnColor(new Color());		
		GameData.cutScene(false);
		Timings.stop();
		
		m_kGameManager.collectGarbage();
		
		ItemHandler kItemHandler = new ItemHandler();
		kItemHandler.clearItems();
		
		ParserValues.clearCity();
		ParserValues.clearConditions();
		
		// Starting inventory is the start money and one key, followed by the starting city
		// conditions.
		kItemHandler.addItem(Defines.Items.MoneyID, Defines.Items.StartMoney);
		kItemHandler.addItem(Defines.Items.KeyID, 1);
		ParserValues.addCityCondition("Brooklyn");
		ParserValues.addCityCondition("NewGame");

		m_kGameManager.deleteMules();
		m_kGameManager.Jerrod.Animation.MeshNode.transform.localPosition = new Vector3(0, -1.2f, 0f);

		if ( GameData.keyboardMovement() )
		{
			ParserValues.addCityCondition("KeyboardMovement");
		}

		Application.LoadLevel(nStartScene);
	}

	public void switchMenu(SubMenu kSubMenu, bool bDrawImmediately)
	{
		m_kSubMenu = kSubMenu;

		// initialize also computes the frame rectangle and font sizes, so a screen can only be
		// drawn after this call.
		m_kSubMenu.initialize(this, m_kAspectFactor, m_kFrameSmall, m_kFrameBig, m_kFrameWideAndFlat, m_kOptionsLogo, m_kButtonStyle, m_kLabelStyle, m_kCheckboxStyle, m_kPreviousSlotButtonStyle, m_kNextSlotButtonStyle, m_kSlotStyle, m_kComboBoxBackgroundStyle, m_kComboBoxButtonStyle, m_kComboBoxListButtonsStyle, m_kTextFieldStyle, m_akTutorialEnglish, m_akTutorialGerman);
		m_bDraw = bDrawImmediately;
	}

	private void drawBackground()
	{
		Rect rectPosition = new Rect(AspectRatioEnforcer.xOffset, AspectRatioEnforcer.yOffset, Defines.AspectScreenWidth, Defines.AspectScreenHeight) ;

		GUI.DrawTexture(rectPosition, m_akBackgrounds[m_nBackground]);
	}

	private void drawLogos()
	{
		Vector2 goldRushLogoSize = new Vector2(m_kGoldRushLogo.width * m_kAspectFactor.x, m_kGoldRushLogo.height * m_kAspectFactor.y);
		// Centered horizontally, 50 scaled units below the top. For example, with an area 1920
		// wide and a logo scaled to 600, x is offset by (1920 − 600) / 2 = 660.
		Rect goldRushLogoArea = new Rect(AspectRatioEnforcer.xOffset + (Defines.AspectScreenWidth - goldRushLogoSize.x) * 0.5f, AspectRatioEnforcer.yOffset + 50 * m_kAspectFactor.y, goldRushLogoSize.x, goldRushLogoSize.y);
		GUI.DrawTexture(goldRushLogoArea, m_kGoldRushLogo);

		Vector2 sunlightLogoSize = new Vector2(m_kSunlightLogo.width * m_kAspectFactor.x, m_kSunlightLogo.height * m_kAspectFactor.y);
		// Anchored to the bottom-right corner with a 50-unit scaled margin on both axes.
		Rect sunlightLogoArea = new Rect(AspectRatioEnforcer.xOffset + (Defines.AspectScreenWidth - sunlightLogoSize.x) - 50 * m_kAspectFactor.x, AspectRatioEnforcer.yOffset + (Defines.AspectScreenHeight - sunlightLogoSize.y) - 50 * m_kAspectFactor.y, sunlightLogoSize.x, sunlightLogoSize.y);
		GUI.DrawTexture(sunlightLogoArea, m_kSunlightLogo);
	}

	private void drawGameOver()
	{
		// Draw Game Over Screen
		Vector2 goldRushLogoSize = new Vector2(m_kGameOverScreen.width * m_kAspectFactor.x, m_kGameOverScreen.height * m_kAspectFactor.y);
		Rect goldRushLogoArea = new Rect(AspectRatioEnforcer.xOffset + (Defines.AspectScreenWidth - goldRushLogoSize.x) * 0.5f, AspectRatioEnforcer.yOffset + (Defines.AspectScreenHeight - goldRushLogoSize.y) * 0.5f, goldRushLogoSize.x, goldRushLogoSize.y);
		GUI.DrawTexture(goldRushLogoArea, m_kGameOverScreen);
	}

	public void showGameOver()
	{
		// Setting the flag before show makes the next OnGUI draw only the game-over image.
		m_bShowGameOver = true;
		show();
	}

	/// <summary>
	/// Coroutine that waits until the download finishes. On success, it compares the first response
	/// line with the running version and, if the response is newer, sets m_sUpdateText so that
	/// OnGUI shows the update prompt.
	/// </summary>
	IEnumerator waitForVersionRequest(WWW kWww)
    {
        yield return kWww;

        if (kWww.error == null)
        {
            //Version \n path
            string sWwwText = kWww.text;
            // The response is expected as a version line and a path line; it must contain at least
            // one newline because index 1 is read.
            string[] asLines = sWwwText.Split(new char[]{'\n'});

            string sVersion = asLines[0];
            string sFile = asLines[1];

            if(GameData.isNewVersion(sVersion))
            {
                m_sUpdateText = Text.UpdateText();
            }
        }
        else
        {
            Debug.LogError("WWW Error: "+kWww.error);
        }    
    }
}
