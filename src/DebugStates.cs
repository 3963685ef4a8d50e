/*
 * Draws a debug overlay of player movement, animation, game, pause, input, scene and city state as
 * stacked text rows on black backgrounds. The object survives scene loads, and each load looks up
 * the GameManager again so the rows read from the current scene. Nothing is drawn while m_bVisible
 * is false.
 */
using UnityEngine;

public class DebugStates : MonoBehaviour 
{
	public Texture2D m_kBlackPixel;

	private bool m_bVisible = false;
	private GameManager m_kGameManager;
	private float m_fPositionX = 15f;
	private GUIStyle m_kLabel = new GUIStyle();
	
	// Use this for initialization
	public void Start () 
	{
		// Kept alive across scene loads, so the manager reference must be refreshed in
		// OnLevelWasLoaded.
		DontDestroyOnLoad(gameObject);

		m_kLabel.normal.textColor = PixelCheck.White;
		m_kLabel.fontSize = 13;

		m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
	}

	public void OnLevelWasLoaded()
	{
		m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
	}
	
	
	// Update is called once per frame
	public void Update () 
	{
	
	}
	

	
	private void OnGUI()
	{
		// don't draw if not visible
		if(!m_bVisible)
			return;
		
		// Rows start 15 px down and step 20 px, while each row is 25 px tall, so neighbouring
		// backgrounds overlap by 5 px. The fourteenth row starts at 15 + 13 × 20 = 275.
		float fPositionY = 15f;

		drawState(fPositionY, "MS " + m_kGameManager.Jerrod.Movement.MovementState);
		fPositionY += 20;

		drawState(fPositionY, "MS_Mouse: " + m_kGameManager.Jerrod.MovementMouse.MovementState);
		fPositionY += 20;

		drawState(fPositionY, "MS_Keyboard: " + m_kGameManager.Jerrod.MovementKeyboard.MovementState);
		fPositionY += 20;

		drawState(fPositionY, "AnimationState: " + m_kGameManager.Jerrod.Animation.AnimationState);
		fPositionY += 20;

		drawState(fPositionY, "AnimationPlaying: " + m_kGameManager.Jerrod.Animation.playingAnimation());
		fPositionY += 20;

		drawState(fPositionY, "MovementPaused: " + m_kGameManager.Jerrod.MovementMouse.Paused);
		fPositionY += 20;

		drawState(fPositionY, "Jerrod Hd Position: " + Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition()));
		fPositionY += 20;

		drawState(fPositionY, "GameState: "+ m_kGameManager.Gamestate);
		fPositionY += 20;

		drawState(fPositionY, "PauseState: "+ m_kGameManager.PauseState);
		fPositionY += 20;

		drawState(fPositionY, "PreventInteraction: "+ GameData.preventInteraction());
		fPositionY += 20;

		drawState(fPositionY, "MouseState: "+ m_kGameManager.InputMouse.MouseStateString);
		fPositionY += 20;

		drawState(fPositionY, "JerrodDied: "+ GameData.JerrodDied);
		fPositionY += 20;

		drawState(fPositionY, m_kGameManager.Scene.debugState());
		fPositionY += 20;
		
		drawState(fPositionY, m_kGameManager.City.debugState());
	}
	
	void drawState(float fPositionY, string sText)
	{
		// All rows share x = 15 and a 450×25 box. The texture is drawn before the label so the
		// text sits on top of it.
		Rect kRect = new Rect(m_fPositionX, fPositionY, 450, 25);
		GUI.DrawTexture(kRect, m_kBlackPixel);
		GUI.Label(kRect, sText, m_kLabel);
	}
}
