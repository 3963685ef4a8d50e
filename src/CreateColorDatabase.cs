/*
 * Rebuilds the Scene_Color table from the collision textures in m_akCollisionTextures, which are
 * set in the inspector. Start opens the database, deletes the existing rows for each texture's
 * scene id, and then runs insertSceneColors. For each texture, edge pixels are scanned first and
 * then every pixel. Each new scene color gets a bounding rectangle from colorRect and a Color
 * table id from colorId, and is written as one row by insertSceneColor. Every step shares the
 * single connection in m_kDbAccess, which is only open inside Start.
 */
using UnityEngine;
using System.Collections;

public class CreateColorDatabase : MonoBehaviour 
{
	public Texture2D[] m_akCollisionTextures;
	
	private dbAccess m_kDbAccess;
	
	public void Start()
	{	
		// The connection object comes from the "Database" game object and must exist before
		// OpenDB; every helper below uses it and assumes it is open.
		m_kDbAccess = Tools.findGameObject<dbAccess>("Database");
		
		try
		{
			m_kDbAccess.OpenDB("Goldrush.sqdb");
			
			// Old rows are deleted for each scene before any insert, so running this again
			// replaces a scene's rows instead of adding duplicates.
			for(int i = 0; i < m_akCollisionTextures.Length; i++) {
				string sSceneId = sceneId(m_akCollisionTextures[i].name).ToString();
			
				m_kDbAccess.DeleteContentFromWhere("Scene_Color", sSceneId);
			}
			
			insertSceneColors();
		}
		catch(System.Exception e)
		{
			Debug.Log("Database Error: " + e.Message);
		}
		finally
		{
			m_kDbAccess.CloseDB();
		}
	}
	
	private void insertSceneColors()
	{
		// Holds the colors already written for the current texture. It is shared by the edge pass
		// and the full scan, so a color found on an edge is not inserted again as an interior
		// color.
		System.Collections.Generic.List<Color> akFoundColors = new System.Collections.Generic.List<Color>();
		
		for(int q = 0; q < m_akCollisionTextures.Length; q++) {
			
			searchEdgeColors(m_akCollisionTextures[q], akFoundColors);
			
			searchSceneColor(m_akCollisionTextures[q], akFoundColors);
	
			// A fresh list per texture lets the same color be recorded again for a different
			// scene.
			akFoundColors = new System.Collections.Generic.List<Color>();
		}
	}
	
	/// <summary>
	/// Left and right columns are walked per row and inserted with bLeftRight true. Top and bottom
	/// rows are walked afterwards and inserted with bLeftRight false. All edge colors use
	/// bChangeOnCollision false.
	/// </summary>
	private void searchEdgeColors(Texture2D kTexture, System.Collections.Generic.List<Color> akFoundColors)
	{
		for(int y = 0; y < kTexture.height; y++) {
			
			Color kLeft = kTexture.GetPixel(0, y);
			Color kRight = kTexture.GetPixel(kTexture.width - 1, y);

			kLeft = PixelCheck.GetSceneColor(kLeft);
			kRight = PixelCheck.GetSceneColor(kRight);
			
			if(PixelCheck.IsSceneColor(kLeft) && !akFoundColors.Contains(kLeft)) {
				
				akFoundColors.Add(kLeft);
				
				Rect kColorRect = colorRect(kTexture, kLeft, 0, y);
				
				int nColorId = colorId(kLeft);
				
				int nSceneId = sceneId(kTexture.name);
				
				insertSceneColor(kColorRect, nSceneId, nColorId, false, true);
			}

			if(PixelCheck.IsSceneColor(kRight) && !akFoundColors.Contains(kRight)) {
				
				akFoundColors.Add(kRight);
				
				Rect kColorRect = colorRect(kTexture, kRight, kTexture.width - 1, y);
				
				int nColorId = colorId(kRight);
				
				int nSceneId = sceneId(kTexture.name);
				
				insertSceneColor(kColorRect, nSceneId, nColorId, false, true);
			}
		}
		
		// x runs from 1 to width-2 because the corner pixels were already checked in the column
		// pass.
		for(int x = 1; x < kTexture.width - 1; x++) {
			
			Color kTop = kTexture.GetPixel(x, kTexture.height - 1);
			Color kBottom = kTexture.GetPixel(x, 0);
			
			kTop = PixelCheck.GetSceneColor(kTop);
			kBottom = PixelCheck.GetSceneColor(kBottom);
			
			if(PixelCheck.IsSceneColor(kTop) && !akFoundColors.Contains(kTop)) {
				
				akFoundColors.Add(kTop);
				
				Rect kColorRect = colorRect(kTexture, kTop, x, kTexture.height - 1);
				
				int nColorId = colorId(kTop);
				
				int nSceneId = sceneId(kTexture.name);
				
				insertSceneColor(kColorRect, nSceneId, nColorId, false, false);
			}
			
			if(PixelCheck.IsSceneColor(kBottom) && !akFoundColors.Contains(kBottom)) {
				
				akFoundColors.Add(kBottom);
				
				Rect kColorRect = colorRect(kTexture, kBottom, x, 0);
				
				int nColorId = colorId(kBottom);
				
				int nSceneId = sceneId(kTexture.name);

				insertSceneColor(kColorRect, nSceneId, nColorId, false, false);
			}
		}
	}

	/// <summary>
	/// Reads the whole Color table on every call and returns the Id of the first row whose R, G and
	/// B equal the pixel scaled to 0..255. Returns 0 when no row matches. Convert.ToInt32 rounds
	/// rather than truncates, so 0.502 * 255 = 128.01 gives 128.
	/// </summary>
	private int colorId(Color kPixel)
	{
		Debug.Log ("ColorId");
		System.Collections.ArrayList akResult = m_kDbAccess.ReadFullTable("Color");
		
		float[] afResultValues = new float[0];
		
		int nR = System.Convert.ToInt32(kPixel.r * 255.0f);
		int nG = System.Convert.ToInt32(kPixel.g * 255.0f);
		int nB = System.Convert.ToInt32(kPixel.b * 255.0f);

		for(int q = 0; q < akResult.Count; q++) {
			System.Collections.ArrayList akColums = (System.Collections.ArrayList)akResult[q];
			
			afResultValues = (float[])akColums.ToArray(typeof(float));
			
			if(nR == afResultValues[Defines.Database.Color.R] && 
			   nG == afResultValues[Defines.Database.Color.G] && 
			   nB == afResultValues[Defines.Database.Color.B]) {
				
				return System.Convert.ToInt32(akColums[Defines.Database.Color.Id]);
			}
		}
			
		return 0;
	}	
	
	/// <summary>
	/// Takes the last three characters of the texture name and strips leading zeros: "Scene_012"
	/// gives "012", then "12", then 12. "000" has no non-zero character, stays as it is and
	/// converts to 0. For names shorter than three characters the start index is negative, so
	/// cutString returns the whole name.
	/// </summary>
	private int sceneId(string sScene)
	{
		Debug.Log ("SceneId");

		string sSceneId = StringHelper.cutString(sScene, sScene.Length - 3, sScene.Length);
		
		for(int q = 0; q < sSceneId.Length; q++) {
			if(sSceneId[q] != '0') {
				sSceneId = StringHelper.cutString(sSceneId, q, sSceneId.Length);
				break;
			}
		}
		
		Debug.Log (sSceneId);

		return System.Convert.ToInt32(sSceneId);
	}
	
	/// <summary>
	/// Finds the bounds of kPixel's color. Top is the first row at or above nStartY with no
	/// matching pixel; it defaults to the texture height. Bottom is the first such row at or below
	/// nStartY; it defaults to 0. Left and right are the first and last columns with any match.
	/// Example: the color fills rows 10..19 and columns 5..14, starting from row 12. Top is 20,
	/// bottom is 9, and the result is Rect(5, 20, 9, 11).
	/// </summary>
	private Rect colorRect(Texture2D kTexture, Color kPixel, int nStartX, int nStartY)
	{
		int x = 0;
		int y = 0;
		
		int nTop = kTexture.height;
		int nBottom = 0;
		int nLeft = nStartX;
		int nRight = nStartX;
		
		bool bFound = false;
		Debug.Log ("StartSearching Top");
		//Top
		for(y = nStartY; y < kTexture.height; y++) {
			bFound = true;
			
			for(x = 0; x < kTexture.width; x++) {
				Color kPixelCheck = kTexture.GetPixel(x, y);
				
				if(PixelCheck.compare(kPixelCheck, kPixel)) {
					bFound = false;
				}
			}

			if(bFound) {
				nTop = y--;
				break;
			}
		}
		Debug.Log ("StartSearching Bottom");
		//Bottom
		for(y = nStartY; y >= 0; y--) {
			bFound = true;
			
			for(x = 0; x < kTexture.width; x++) {
				Color kPixelCheck = kTexture.GetPixel(x, y);
				
				if(PixelCheck.compare(kPixelCheck, kPixel)) {
					bFound = false;
				}
			}
			
			if(bFound) {
				nBottom = y++;
				break;
			}
		}
		
		bFound = false;
		Debug.Log ("StartSearching Left");
		//Left
		for(x = 0; x < kTexture.width; x++) {
			for(y = 0; y < kTexture.height; y++) {
				Color kPixelCheck = kTexture.GetPixel(x, y);
				
				if(PixelCheck.compare(kPixelCheck, kPixel)) {
					nLeft = x;
					bFound = true;
					break;
				}
			}
			
			if(bFound) {
				break;
			}
		}
		
		bFound = false;
		Debug.Log ("StartSearching Right");
		//Right
		for(x = kTexture.width - 1; x >= 0; x--) {
			for(y = 0; y < kTexture.height; y++) {
				Color kPixelCheck = kTexture.GetPixel(x, y);
				
				if(PixelCheck.compare(kPixelCheck, kPixel)) {
					nRight = x;
					bFound = true;
					break;
				}
			}
			
			if(bFound) {
				break;
			}
		}
		
		return new Rect(nLeft, nTop, nRight - nLeft, nTop - nBottom);
	}
	
	/// <summary>
	/// Full scan in row order. Each scene color not yet in akFoundColors is inserted once, with
	/// bChangeOnCollision true and bLeftRight false, and its rectangle is searched from the first
	/// pixel found.
	/// </summary>
	private void searchSceneColor(Texture2D kTexture, System.Collections.Generic.List<Color> akFoundColors)
	{
		Color kPixel = new Color();
		
		for(int y = 0; y < kTexture.height; y++) {
			
			for(int x = 0; x < kTexture.width; x++) {
				kPixel = kTexture.GetPixel(x, y);
				
				kPixel = PixelCheck.GetSceneColor(kPixel);
					
				if(PixelCheck.IsSceneColor(kPixel) && !akFoundColors.Contains(kPixel)) {
				
					akFoundColors.Add(kPixel);
					
					Rect kColorRect = colorRect(kTexture, kPixel, x, y);
					
					int nColorId = colorId(kPixel);
					
					int nSceneId = sceneId(kTexture.name);
					
					insertSceneColor(kColorRect, nSceneId, nColorId, true, false);
				}
			}
		}
	}
	
	/// <summary>
	/// The column order of a Scene_Color row is scene id, color id, x, y, width, height,
	/// change-on-collision flag, left/right flag. Both flags are stored as 0 or 1, and the
	/// rectangle values are truncated to int.
	/// </summary>
	private void insertSceneColor(Rect kRect, int nSceneId, int nColorId, bool bChangeOnCollision, bool bLeftRight)
	{
		Debug.Log ("InsertSceneColor");
		
		int[] anData = new int[8];
		
		anData[0] = nSceneId;
		anData[1] = nColorId;		
		anData[2] = (int)kRect.x;
		anData[3] = (int)kRect.y;
		anData[4] = (int)kRect.width;
		anData[5] = (int)kRect.height;
		anData[6] = bChangeOnCollision ? 1 : 0;
		anData[7] = bLeftRight ? 1 : 0;

		
		m_kDbAccess.InsertInto("Scene_Color", anData);
	}
	
	/// <summary>
	/// Writes one Color row as id, R, G, B. Each channel is scaled to 0..255 and truncated by the
	/// int cast, unlike the rounding in colorId.
	/// </summary>
	private void addColor(Color kColor, int nId)
	{
		int nR = (int)(kColor.r * 255.0f);
		int nG = (int)(kColor.g * 255.0f);
		int nB = (int)(kColor.b * 255.0f);
		
		int[] anData = { nId, nR, nG, nB };
		
		m_kDbAccess.InsertInto("Color", anData);
	}

	/// <summary>
	/// Logs every value of every row of the named table, reading each row as longs.
	/// </summary>
	private void readTable(string sName)
	{
		System.Collections.ArrayList akResult = m_kDbAccess.ReadFullTable(sName);
		
		long[] anResultValues = new long[0];
		
		for(int i = 0; i < akResult.Count; i++)
		{
			System.Collections.ArrayList akColums = (System.Collections.ArrayList)akResult[i];
			anResultValues = (long[])akColums.ToArray(typeof(long));
		
			for(int j = 0; j < anResultValues.Length; j++)
			{
				Debug.Log(anResultValues[j]);
			}
		}
	}
	
	public void Update(){;}
}
