/*
 * On Awake, lays out the scene's textured planes by category through the PlanePositioning classes,
 * then concatenates all seven texture arrays into one and hands it to the game manager's
 * InputTouch. The order of the fillTexture calls fixes each texture's index in that combined
 * array, and the shared fill counter means the packing runs once per component.
 */
using UnityEngine;

public class GameDesigner : MonoBehaviour
{
	public float[]   m_afPositions;
	public Texture2D[] m_akNotVisibleTextures = new Texture2D[]{};
	public Texture2D[] m_akTopTextures = new Texture2D[]{};
	public Texture2D[] m_akBottomTextures = new Texture2D[]{};
	public Texture2D[] m_akBackgroundTextures = new Texture2D[]{};
	public Texture2D[] m_akForegroundTextures = new Texture2D[]{};
	public Texture2D[] m_akPositionedTextures = new Texture2D[]{};
	public Texture2D[] m_akNotVisibleFrontTextures = new Texture2D[]{};

	/// <summary>
	/// Next free index in the combined array; fillTexture advances it and nothing resets it.
	/// </summary>
	private int m_nFilledTextures = 0;

	private void Awake()
	{
		Timer kTimer = new Timer();
		kTimer.start();

		planePositioning();

		GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
		// Sized to hold every texture, so the fills that follow never run past the end.
		int nSize = m_akNotVisibleTextures.Length
		          + m_akTopTextures.Length
		          + m_akBottomTextures.Length
		          + m_akBackgroundTextures.Length
		          + m_akForegroundTextures.Length
		          + m_akPositionedTextures.Length
		          + m_akNotVisibleFrontTextures.Length;

		Texture2D[] akCombinedArray = new Texture2D[nSize];
		
		// This call order decides the index of each texture handed to InputTouch; it differs from
		// the positioning order above, which does not depend on it.
		fillTexture(akCombinedArray, m_akNotVisibleFrontTextures);
		fillTexture(akCombinedArray, m_akForegroundTextures);
		
		fillTexture(akCombinedArray, m_akBottomTextures);
		fillTexture(akCombinedArray, m_akTopTextures);
		fillTexture(akCombinedArray, m_akPositionedTextures);
		fillTexture(akCombinedArray, m_akNotVisibleTextures);
		fillTexture(akCombinedArray, m_akBackgroundTextures);
		

		kGameManager.InputTouch.addTextures(akCombinedArray);
		
		kTimer.stop();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Appends akTextures after the entries already filled, using the number of slots filled so far
	/// as the offset, so null textures in earlier arrays keep their slots.
	/// </summary>
	private void fillTexture(Texture2D[] akTextureToFill, Texture2D[] akTextures)
	{
		// Example: after two fills of lengths 2 and 3 this is 5, so the next array starts at index
		// 5.
		int nCountEmptyTextures = m_nFilledTextures;

		for (int i = 0; i < akTextures.Length; i++)
		{
			akTextureToFill[i + nCountEmptyTextures] = akTextures[i];
		}

		m_nFilledTextures += akTextures.Length;
	}

	private void planePositioning()
	{
		topPlanes();
		bottomPlanes();
		backgroundPlanes();
		foregroundPlanes();
		planesWithPosition();
	}

	private void topPlanes()
	{
		PlanePositioningTop kPlane = new PlanePositioningTop();
		kPlane.setTextures(m_akTopTextures);
		kPlane.placePlanes();
	}

	private void bottomPlanes()
	{
		PlanePositioningBottom kPlane = new PlanePositioningBottom();
		kPlane.setTextures(m_akBottomTextures);
		kPlane.placePlanes();
	}

	private void backgroundPlanes()
	{
		PlanePositioningBackground kPlane = new PlanePositioningBackground();
		kPlane.setTextures(m_akBackgroundTextures);
		kPlane.placePlanes();
	}

	private void foregroundPlanes()
	{
		PlanePositioningForeground kPlane = new PlanePositioningForeground();
		kPlane.setTextures(m_akForegroundTextures);
		kPlane.placePlanes();
	}

	private void planesWithPosition()
	{
		PlanePositioning kPlane = new PlanePositioning();
		kPlane.setTextures(m_akPositionedTextures);
		// Only this category takes explicit positions, read from the public m_afPositions.
		kPlane.Positions = m_afPositions;
		kPlane.placePlanes();
	}
}
