/// <summary>
/// Handles all player-input (interaction, movement, etc).
/// </summary>

using UnityEngine;


/// <summary>
/// InputHandler - class for input handling
/// </summary>
public class InputHandler : MonoBehaviour
{
    /// <summary>
    /// Atrributes
    /// </summary>
    private MessageHandler  m_kMessageHandler;
    private GameManager     m_kGameManager;
    private InputKeyboard   m_kInputKeyboard;
    private InputMouse      m_kInputMouse;
    private InputParser     m_kInputParser;
    private InputTouch      m_kInputTouch;
    private bool            m_bIsMovementBlocked;


    /// <summary>
    /// Methods for Input
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// initialize - initializes the controller
    /// </summary>
    public void initialize(GameManager kGameManager)
    {
        // This must run before the first Update, because Update reads the game manager and the
        // handlers created here.
        m_kGameManager      = kGameManager;
        m_kInputKeyboard    = new InputKeyboard(m_kGameManager.Jerrod.MovementKeyboard, kGameManager);
        m_kInputMouse       = new InputMouse(m_kGameManager.Jerrod.MovementMouse);
        m_kInputParser      = new InputParser(m_kGameManager);
        m_kInputTouch       = new InputTouch(m_kGameManager.Jerrod.MovementMouse);

        // activate message-handling
        m_kMessageHandler = m_kGameManager.MessageHandler;
    }

    /// <summary>
    /// Update - called once per frame
    /// </summary>
    public void Update()
    {
        // normal running game
        if (m_kGameManager.Gamestate == GameState.Running)
        {
            gameInput();
        }

        // game is halted, probably due to a pause
        else if (m_kGameManager.Gamestate == GameState.Pause)
        {
            pauseInput();
        }
    }

    /// <summary>
    /// gameInput
    /// </summary>
    private void gameInput()
    {
        // While interaction is prevented or a cut scene runs, no input is read at all, not even
        // the menu key.
        if (GameData.preventInteraction() || GameData.cutScene())
        {
            return;
        }

        // movement is blocked?
        if (m_bIsMovementBlocked)
        {
            // With movement blocked only touch input is read in its restricted form, and the
            // keyboard and parser are skipped.
            m_kInputTouch.updateWithBlockedMovement();
            return;
        }

        // parser input has moved to the movement script itself
        // when the text is written in individual entities before
        // adding a string is possible
        if (GameData.keyboardMovement())
        {
            // Keyboard movement mode reads the keys and the text parser; the other mode uses touch
            // or mouse and only the menu keys.
            m_kInputKeyboard.update();
            m_kInputParser.update();
        }
        else
        {
            m_kInputTouch.update();
            m_kInputKeyboard.menuInput();
        }
    }

    /// <summary>
    /// pauseInput - updates the input when the pause state in the game is activated/active
    /// </summary>
    private void pauseInput()
    {
        // Each pause state routes input to exactly one handler; pause states not listed here read
        // no input.
        if (m_kGameManager.PauseState == PauseState.Menu)
        {
            menuInput();
        }
        else if (m_kGameManager.PauseState == PauseState.Message)
        {
            m_kMessageHandler.update();
        }
        else if (m_kGameManager.PauseState == PauseState.MouseChoices)
        {
            m_kInputTouch.updatePauseState();
        }
        else if (m_kGameManager.PauseState == PauseState.AgiInventory)
        {
            m_kGameManager.AgiInventory.update();
        }
        else if (m_kGameManager.PauseState == PauseState.ItemInspector)
        {
            m_kGameManager.ItemInspector.update();
        }
        else if (m_kGameManager.PauseState == PauseState.Parser)
        {
            m_kInputParser.update();
        }
    }

    /// <summary>
    /// menuInput  - handles the escape key while the menu is visible
    /// </summary>
    private void menuInput()
    {
        // enough to use last escape-handling here (desktop input has these assigned)
        if (Input.GetKeyDown(KeyCode.Escape) && m_kGameManager.Menu.isVisible() && Application.loadedLevel != 245)
        {
            m_kGameManager.Menu.onEscape();
        }
    }

    /// <summary>
    /// OnGUI
    /// </summary>
    void OnGUI()
    {
        // no cut scene?
        if (GameData.cutScene() || GameData.preventInteraction() || m_kGameManager.PauseState == PauseState.Menu)
        {
            return;
        }

        // mouse input
        m_kInputTouch.onGui();

        // command-line input: a letter opens the input line, which then takes the typed command
        if (GameData.keyboardMovement())
        {
            m_kInputParser.onGui();
        }
    }

    /// <summary>
    /// Getters and Setters
    /// </summary>
    public InputKeyboard InputKeyboard
    {
        get { return m_kInputKeyboard; }
    }
    public InputMouse InputMouse
    {
        get { return m_kInputMouse; }
    }
    public InputTouch InputTouch
    {
        get { return m_kInputTouch; }
    }
    public InputParser InputParser()
    {
        return m_kInputParser;
    }
    public bool IsMovementBlocked
    {
        get { return m_bIsMovementBlocked; }
        set { m_bIsMovementBlocked = value; }
    }
}
