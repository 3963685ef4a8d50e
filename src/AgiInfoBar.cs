/*
 * Draws a strip across the top of the letterboxed screen, with the score out of 250 on the left
 * and a title label on the right. The component persists across scene loads and looks up the
 * scene's GameManager again after each load. Drawing happens only while the game runs or a message
 * or parser pause is shown, and only when GameData.keyboardMovement() is true.
 */
using UnityEngine;

public class AgiInfoBar : MonoBehaviour {
    public Texture2D  m_kBackground;
    public GUIStyle   m_kLabelStyle;

    private  GameManager  m_kGameManger;
    private  Rect         m_kBackgroundRect   = new Rect ();
    private  Rect         m_kPointsLabelRect  = new Rect ();
	private	 Rect		  m_kGoldRushLabelRect  = new Rect ();

	public void Start () {
        m_kGameManger   = Tools.findGameObject<GameManager> ("GameManager");

        DontDestroyOnLoad (gameObject);

		m_kLabelStyle.normal.textColor = Color.black;

        initialize ();
    }

    private void OnLevelWasLoaded () {
        m_kGameManger   = Tools.findGameObject<GameManager> ("GameManager");
    }

    public void initialize () {
        // Sizes are reference units scaled by Defines.AspectFactor; for example, a vertical factor
        // of 1.5 gives a 60-pixel bar and a font size of 33.
        float fHeight = 40 * Defines.AspectFactor.y;
        float fWidth = 240 * Defines.AspectFactor.x;

        m_kBackgroundRect = new Rect (AspectRatioEnforcer.xOffset, AspectRatioEnforcer.yOffset
                                      , Defines.AspectScreenWidth, fHeight);

        float fPointsLabelX = AspectRatioEnforcer.xOffset + 20 * Defines.AspectFactor.x;
        m_kPointsLabelRect = new Rect (fPointsLabelX, AspectRatioEnforcer.yOffset, fWidth, fHeight);

        // The label starts 240 scaled units before the right edge, exactly its own width, so it
        // ends flush with that edge.
        float fGoldRushLabelX = AspectRatioEnforcer.xOffset + Defines.AspectScreenWidth - 240 * Defines.AspectFactor.x;
        m_kGoldRushLabelRect = new Rect (fGoldRushLabelX, AspectRatioEnforcer.yOffset, fWidth, fHeight);

        m_kLabelStyle.fontSize = (int)(22 * Defines.AspectFactor.y);       
    }
    
    public void Update () {
        
    }

    private void OnGUI () {
        if ((GameState.Running == m_kGameManger.Gamestate || 
            m_kGameManger.PauseState == PauseState.Message || m_kGameManger.PauseState == PauseState.Parser) && GameData.keyboardMovement()) {            
            GUI.DrawTexture (m_kBackgroundRect, m_kBackground);
            GUI.Label (m_kPointsLabelRect, "POINTS: " + GameData.points () + " of 250", m_kLabelStyle);
			GUI.Label (m_kGoldRushLabelRect, "Gold Rush! Anniversary", m_kLabelStyle);
        }
    }
}
