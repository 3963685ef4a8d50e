/*
 * Draws darkness over the game view in each GUI pass. When GameData.Lit is Lit.None, one stretched
 * 1x1 black texture covers the aspect-corrected screen. Otherwise the mask texture is drawn over
 * Jerrod's screen position, and black strips fill the space left, right, above and below it. Start
 * must run before OnGUI, because it loads both textures, sizes the mask and caches Jerrod. OnGUI
 * stores the mask's top-left corner in a field that all four strip helpers read.
 */
using UnityEngine;

public class Torchlight : MonoBehaviour 
{

	//references
	private Jerrod m_kJerrod;
	
	// if started in the correct scene
	private bool m_bIsActive = false;
	
	
	// mask
	public Texture2D m_kMask;
	public Texture2D m_k1x1Black;
	private Vector2 m_kAspectFactor = Vector2.zero;
	private Vector2 m_kHalfMaskSize = Vector2.zero;
	private Vector2 m_kMaskTopLeft = Vector2.zero;

	
	// Use this for initialization
	public void Start () 
	{
		
		// load textures
		m_kMask = (Texture2D) Resources.Load("Textures/torch_mask", typeof(Texture2D));
		m_k1x1Black = (Texture2D) Resources.Load("Textures/black_1x1", typeof(Texture2D));

		// Both axes scale by screen height over 1080, so the mask keeps its proportions; at height
		// 720 a 512-pixel mask draws about 341 pixels wide and high.
		m_kAspectFactor.x = Defines.AspectScreenHeight / 1080f;
		m_kAspectFactor.y = Defines.AspectScreenHeight / 1080f;
		
		m_kHalfMaskSize.x = m_kMask.width * m_kAspectFactor.x * 0.5f;
		m_kHalfMaskSize.y = m_kMask.height * m_kAspectFactor.y * 0.5f;

		GameManager dGameManager = Tools.findGameObject<GameManager> ("GameManager");
		m_kJerrod = dGameManager.Jerrod;
		
	} // Start ()


	// Update is called once per frame
	public void Update () 
	{
		
	} // Update ()
	
	
	public void OnGUI () 
	{
		// Unity draws lower GUI.depth values on top, so GUI drawn at a lower depth stays visible
		// over the darkness.
		GUI.depth = 70;

		// if there is no light
		if (GameData.Lit == Lit.None)
		{
			// The screen is fully black, so drawing the mask would add nothing.
			drawFullBlack();
			return;
		} // if

		// mask 
		Vector2 kMaskCenterScreen = Calculator.UnityToPixel (m_kJerrod.getPosition ());
		
		// adjust to half of jerrods height
		float fYOffset = 60f * m_kJerrod.Transform.localScale.y;
		
		
		m_kMaskTopLeft.x = kMaskCenterScreen.x - m_kHalfMaskSize.x;
		// Subtracting from the height turns the pixel y into GUI y, which grows downward; fYOffset
		// raises the mask by 60 per unit of Jerrod's scale, so 90 pixels at scale 1.5.
		m_kMaskTopLeft.y = Defines.AspectScreenHeight - kMaskCenterScreen.y - m_kHalfMaskSize.y - fYOffset;

		Rect maskSize = new Rect (m_kMaskTopLeft.x, 
		                          m_kMaskTopLeft.y,
		                          m_kMask.width * m_kAspectFactor.x, 
		                          m_kMask.height * m_kAspectFactor.y);
		GUI.DrawTexture (maskSize, m_kMask);


		// black 
		drawLeftBlack();
		// The left and right strips span the full height; the top and bottom strips fill only the
		// gap between them.
		drawRightBlack();
		drawTopBlack();
		drawBottomBlack();

	} // OnGUI ()

	private void drawFullBlack()
	{
		Rect kFullScreen = new Rect (AspectRatioEnforcer.xOffset, AspectRatioEnforcer.yOffset, Defines.AspectScreenWidth, Defines.AspectScreenHeight);
		GUI.DrawTexture (kFullScreen, m_k1x1Black);
		
	} // drawFullBlack ()

	private void drawLeftBlack()
	{
		Rect kLeftBlack = new Rect (AspectRatioEnforcer.xOffset, 
		                            AspectRatioEnforcer.yOffset,
		                            m_kMaskTopLeft.x, 
		                            Defines.AspectScreenHeight);
		GUI.DrawTexture (kLeftBlack, m_k1x1Black);
		
	} // drawLeftBlack ()


	private void drawRightBlack()
	{
		Rect kRightBlack = new Rect (maskRightPosition(), 
		                             AspectRatioEnforcer.yOffset,
		                             maskRightSize (), 
		                             Defines.AspectScreenHeight);
		GUI.DrawTexture (kRightBlack, m_k1x1Black);

	} //drawRightBlack ()
	
	private void drawTopBlack()
	{
		// The width works out to the mask width: W - (W - (x + 2h)) - x = 2h.
		Rect kTopBlack = new Rect (m_kMaskTopLeft.x,
		                           0, 
		                           Defines.AspectScreenWidth - maskRightSize () - m_kMaskTopLeft.x,
		                           m_kMaskTopLeft.y);
		GUI.DrawTexture (kTopBlack, m_k1x1Black);
		
	} // drawTopBlack ()

	private void drawBottomBlack()
	{
		Rect kBottomBlack = new Rect (m_kMaskTopLeft.x,
		                              maskBottomPosition(),
		                              Defines.AspectScreenWidth - maskRightSize () - m_kMaskTopLeft.x,
		                              maskBottomSize());
		GUI.DrawTexture (kBottomBlack, m_k1x1Black);

	} // drawBottomBlack ()

	private float maskRightPosition()
	{
		// This is the left edge plus the full mask width; x 400 with half-width 128 gives 656.
		return m_kMaskTopLeft.x + 2 * m_kHalfMaskSize.x;

	} // maskRightPosition ()

	private float maskRightSize()
	{
		return Defines.AspectScreenWidth - maskRightPosition ();

	} // maskRightSize ()

	private float maskBottomPosition()
	{
		return m_kMaskTopLeft.y + 2 * m_kHalfMaskSize.y;

	} // maskBottomPosition ()

	private float maskBottomSize()
	{
		// Adding yOffset carries the strip down to the bottom of the offset view.
		return Defines.AspectScreenHeight - maskBottomPosition () + AspectRatioEnforcer.yOffset;

	} // maskBottomSize ()

	// get/set
	public bool IsActive { get { return m_bIsActive; } set { m_bIsActive = value; } }
	
} // class Torchlight 
