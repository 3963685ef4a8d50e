/*
 * Collects a typed command or a choice answer from an on-screen text field, rewrites its first
 * word through a dictionary and passes the result to a text parser whose output goes to the
 * message handler. Control runs in a cycle: a letter key in onGui or F3 in update calls show,
 * which pauses the game in parser mode; onGui draws the field and flags Enter; update then hides
 * the field and calls parse. While a message box is open, show only sets a flag that update keeps
 * checking. The three-argument initialize must run before parse, since it creates the dictionary
 * and text parser.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class InputParser
{
    Rect m_kPosition;
    string m_sInput = string.Empty;
    string m_sPreviousKeyboardInput = string.Empty;
    string m_sPreviousCommand = string.Empty;
    /// <summary>
    /// Choice mode: a label is drawn before the field, and an empty Enter is ignored.
    /// </summary>
    bool m_bYesNo = false;
    string m_sChoices = string.Empty;

    bool m_bIsVisible = false;

    bool m_bEnterPressed = false;
   
    bool m_bTextBoxFocus = true;

    /// <summary>
    /// Set by show while a message box is open, so that update opens the field later.
    /// </summary>
    bool m_bShowAfterMessageBox = false;
    TextParser m_kTextParser;

    bool m_bTest = true;
    MessageHandler m_kMessageHandler;
    GameManager m_kGameManager;
    ParserDictionary m_kParserDictionary;

    GUIStyle m_kStyle;
    GUIStyle m_kLabelStyle;

    int lastCursorPos = 1;
    int lastSelectCursorPos = 1;
    bool needsRefocus = false;
    TextEditor m_kEditor;

    public InputParser(GameManager kGameManager)
    {
        m_kGameManager = kGameManager;
        m_kStyle = new GUIStyle();
        m_kStyle.normal.textColor = Color.white;
        m_kLabelStyle = new GUIStyle();
        m_kLabelStyle.normal.textColor = Color.white;
        m_kMessageHandler = (MessageHandler)GameObject.Find("MessageHandler").GetComponent(typeof(MessageHandler));
        initialize();
    }

    public void update()
    {
        if (m_bIsVisible)
        {
            if (m_bEnterPressed)
            {
                // In choice mode, an empty submission is dropped and the field stays open until
                // something is typed.
                if (m_bYesNo && m_sInput == string.Empty)
                {
                    m_bEnterPressed = false;
                    return;
                }
                // Stored before parsing so that F3 can refill the field with this line.
                GameData.PreviousParserInput = m_sInput;
                m_bIsVisible = false;
                m_bEnterPressed = false;
                // Cleared before parse, so a later show draws the plain field unless a choice call
                // sets it again.
                m_bYesNo = false;
                
                parse(m_sInput);

                m_sInput = string.Empty;
            }
        }
        else
        {
            // Opening waits while Enter is held, so the press that closed the message box does not
            // also submit the field.
            if (m_bShowAfterMessageBox && m_kGameManager.Gamestate == GameState.Running && !Input.GetKey(KeyCode.Return) && !Input.GetKey(KeyCode.KeypadEnter))
            {
                m_bShowAfterMessageBox = false;
                show();
            }

            if (Input.GetKeyDown(KeyCode.F3))
            {
                m_sInput = GameData.PreviousParserInput;
                show();
            }
        }
    }

    /// <summary>
    /// Probes key codes by integer value, from 0 up to the number of KeyCode names, and returns the
    /// first one pressed this frame, or None.
    /// </summary>
    KeyCode fetchKey()
    {
        int len = System.Enum.GetNames(typeof(KeyCode)).Length;
        for (int i = 0; i < len; i++)
        {
            if (Input.GetKeyDown((KeyCode)i))
            {
                return (KeyCode)i;                
            }
        }
        return KeyCode.None;
    }

    void show()
    {
        // A message box takes priority, and update retries once the game is running again.
        if (m_kGameManager.PauseState == PauseState.Message)
        {
            m_bShowAfterMessageBox = true;
            return;
        }

        m_bIsVisible = true;
        m_kGameManager.Gamestate = GameState.Pause;
        m_kGameManager.PauseState = PauseState.Parser;
    }

    public void hide()
    {
        m_bIsVisible = false;
    }

    public void parse(string sInput)
    {
        // Empty input only resumes the game and fires no events.
        if (StringHelper.isStringEmpty(sInput))
        {
            m_kGameManager.Gamestate = GameState.Running;
            return;
        }

        m_sPreviousCommand = sInput;

        // Lower-cased before the verb is translated, so "Look" and "TAKE" are known verbs too.
        string sTranslated = translateInput(sInput.ToLower());
        string[] asInput = Regex.Split(sTranslated, " ");
        // For example, "sgload 12" changes the scene, collects garbage and loads level 12; a
        // non-numeric second word makes Convert.ToInt32 throw.
        if (asInput.Length > 1 && asInput[0] == "sgload")
        {
            m_kGameManager.Scene.change();
            m_kGameManager.collectGarbage();
            Application.LoadLevel(Convert.ToInt32(asInput[1]));
            return;
        }
        string[,] sOutput = m_kTextParser.text(sTranslated);
        // With no output rows, the game resumes here; otherwise the game state is left as it is
        // and the rows go to the message handler. Events fire in both cases.
        if (sOutput.GetLength(0) <= 0)
        {
            m_kGameManager.Gamestate = GameState.Running;
            Events.triggerSceneEvents();
            Events.triggerCityEvents();
            return;
        }

        m_kMessageHandler.addText(sOutput);
        Events.triggerSceneEvents();
        Events.triggerCityEvents();
    }

    public void parsePreviousCommand()
    {
        parse(m_sPreviousCommand);
    }

    string translateInput(string sInput)
    {
        string[] sInputWords = Regex.Split(sInput, " ");
        string sRetVal = sInput;

        //Single-Item Input is assumed to be command and translated on its own
        if (sInputWords.Length < 1)
        {
            return sInput;
        }

        // Only the first word goes through the dictionary, so if it maps "look" to "examine",
        // "look at door" becomes "examine door" because a leading "at" is dropped.
        string sCommand = m_kParserDictionary.translate(sInputWords[0]);

        if (sInputWords.Length < 2)
        {
            sRetVal = sCommand;
        }
        else
        {
            sRetVal = sCommand;
            for (int i = 1; i < sInputWords.Length; ++i)
            {
                if (sCommand == "examine" && sInputWords[i] == "at" && i == 1)
                {
                    continue;
                }
                sRetVal += " " + sInputWords[i];
            }
        }

        // Any input containing "pay" anywhere, including inside a longer word, is replaced
        // entirely by "contribute money" while the loaded level is below 40.
        if (sInput.ToLower().Contains("pay") && Application.loadedLevel < 40)
        {
            sRetVal = "contribute money";
        }

        return sRetVal;
    }

    public void inputWithLabel(string[] asChoices)
    {

        // Fewer than two choices does nothing. ["a","b","c"] gives the label "a, b or c:".
        if (asChoices.Length <= 1)
        {
            return;
        }
        m_sChoices = string.Empty;
        for (int i = 0; i < asChoices.Length; i++)
        {
            if (i == 0)
            {
                m_sChoices += asChoices[i];
            }
            else if (i == asChoices.Length - 1)
            {
                m_sChoices += " or " + asChoices[i] + ":";
            }
            else
            {
                m_sChoices += ", " + asChoices[i];
            }
        }
		m_bYesNo = true;
		show();
    }

    public void onGui()
    {
		if (!m_bIsVisible)
		{

			if(GameData.keyboardMovement() ) {
				// A hidden field opens on a letter key only if keyboard movement is on and the
				// game is not both blocking interaction and in a cutscene.
				if(!(GameData.preventInteraction() && GameData.cutScene())) {
					keyboardInput();
				}
			}


			return;
		}


		GUI.depth = 1;
		
		
		// The control is named and focused every frame so that keystrokes land in the field.
		GUI.SetNextControlName("Parser");
		GUI.FocusControl("Parser");
		
		if (Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter)
		{
			
			// Only the KeyDown event sets the flag, and update consumes it on its next call.
			if (Event.current.type == EventType.KeyDown)
			{
				
				
				m_bEnterPressed = true;
				
			}
		}


		if (!m_bYesNo)
		{
	 	    
			m_sInput = GUI.TextField(m_kPosition, m_sInput, m_kStyle);
		}
		else
		{
			GUI.Label(m_kPosition, m_sChoices, m_kLabelStyle);
			// The field starts at the measured end of the label, so the answer appears right after
			// the choices.
			float textLength = Calculator.StringWidth(m_kLabelStyle, m_sChoices);
			
			Rect TextFieldRect = new Rect(m_kPosition.x + textLength,
										  m_kPosition.y,
										  m_kPosition.width,
										  m_kPosition.height);
		
			m_sInput = GUI.TextField(TextFieldRect, m_sInput, m_kStyle);
		}
	}

    void keyboardInput()
    {
        KeyCode sKey = Event.current.keyCode;
		
        if (sKey >= KeyCode.A && sKey <= KeyCode.Z)
        {
            show();
        }
    }


    public void yesNoInput()
    {
        m_bYesNo = true;

        // The yes/no prompt text comes from Text.YesOrNo.
        m_sChoices = Text.YesOrNo();

        show();
    }

    public string[] textFromCityId(string sId)
    {
        return m_kTextParser.textFromCityId(sId);
    }

    public void initialize()
    {
        // Font size is 22 scaled by the vertical aspect factor, and the bar fills the bottom 5% of
        // the aspect-corrected screen.
        m_kLabelStyle.fontSize = (int)(22 * Defines.AspectFactor.y);
        m_kStyle.fontSize = (int)(22 * Defines.AspectFactor.y);
        m_kPosition = new Rect(AspectRatioEnforcer.xOffset, AspectRatioEnforcer.yOffset + Defines.AspectScreenHeight - Defines.AspectScreenHeight * 0.05f, Defines.AspectScreenWidth + 1, Defines.AspectScreenHeight * 0.05f);
    }

    /// <summary>
    /// Each call replaces the game manager and builds a new dictionary and text parser, dropping
    /// any earlier parsed text.
    /// </summary>
    public void initialize(GameManager kGameManager, TextAsset kSceneTextFile, TextAsset kCityTextFile)
    {
        m_kParserDictionary = new ParserDictionary();
		
		
        m_kGameManager = kGameManager;
		m_kTextParser = new TextParser(m_kGameManager);
		

        try
        {
            if (kSceneTextFile != null && kSceneTextFile.text != string.Empty)
            {
                string sSceneText = kSceneTextFile.text;
                m_kTextParser.parseScene(sSceneText);
            }

            if (kCityTextFile != null && kCityTextFile.text != string.Empty)
            {
                string sCityText = kCityTextFile.text;
                m_kTextParser.parseCity(sCityText);
            }
        }
        catch (Exception e)
        {
            // Only the message is logged, and an exception in the scene text skips parsing of the
            // city text.
            Debug.Log(e.Message);
        }


    }
}
