/*
 * Draws debug outlines in the Unity scene view from pixel coordinates, converting every corner
 * through its own pixel-to-Unity mapping. The HD variants first convert a 480x270 rectangle to
 * screen pixels through Calculator.
 */
using UnityEngine;

public class DebugDraw
{
	public DebugDraw()
	{
	}
	
    public static void rectangle(Rect kRectangle, Color kColor)
    {
		// The rect's y is treated as the top edge and y - height as the bottom, so pixel y grows
		// upward here.
		Vector3 kUpperLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y));
        Vector3 kUpperRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y));
        Vector3 kLowerRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y - kRectangle.height));
        Vector3 kLowerLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y - kRectangle.height));

        // Without a duration each line lasts for one frame, so callers must redraw every frame to
        // keep it visible.
        Debug.DrawLine(kUpperLeft, kUpperRight, kColor);
        Debug.DrawLine(kUpperRight, kLowerRight, kColor);
        Debug.DrawLine(kLowerRight, kLowerLeft, kColor);
        Debug.DrawLine(kLowerLeft, kUpperLeft, kColor);
    }
    
	public static void rectangle(Rect kRectangle, Color kColor, float fDuration)
    {
        Vector3 kUpperLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y));
        Vector3 kUpperRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y));
        Vector3 kLowerRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y - kRectangle.height));
        Vector3 kLowerLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y - kRectangle.height));
        
        Debug.DrawLine(kUpperLeft, kUpperRight, kColor, fDuration);
        Debug.DrawLine(kUpperRight, kLowerRight, kColor, fDuration);
        Debug.DrawLine(kLowerRight, kLowerLeft, kColor, fDuration);
		Debug.DrawLine(kLowerLeft, kUpperLeft, kColor, fDuration);
	}

    /// <summary>
    /// Draws a HD rectangle which is using the size of 480x270
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    /// <param name="fWidth"></param>
    /// <param name="fHeight"></param>
    /// <param name="kColor"></param>
    public static void hdRectangle(float fX, float fY, float fWidth, float fHeight, Color kColor, float fDuration)
    {
        Rect kSquare = new Rect(fX, fY, fWidth, fHeight);
        rectangle(Calculator.HdRectToScreenRect(kSquare), kColor, fDuration);
    }

	public static void hdRectangle(Rect kRect, Color kColor, float fDuration)
	{
		rectangle(Calculator.HdRectToScreenRect(kRect), kColor, fDuration);
	}

    /// <summary>
    /// The colored helpers fix a duration of 2 seconds and take integer HD coordinates.
    /// </summary>
    public static void redHdRectangle(int nX, int nY, int nWidth, int nHeight)
    {
        hdRectangle(nX, nY, nWidth, nHeight, Color.red, 2.0f);
    }

    public static void blueHdRectangle(int nX, int nY, int nWidth, int nHeight)
    {
        hdRectangle(nX, nY, nWidth, nHeight, Color.blue, 2.0f);
    }

    public static void yellowHdRectangle(int nX, int nY, int nWidth, int nHeight)
    {
        hdRectangle(nX, nY, nWidth, nHeight, Color.yellow, 2.0f);
    }

    public static void orangeHdRectangle(int nX, int nY, int nWidth, int nHeight)
    {
        hdRectangle(nX, nY, nWidth, nHeight, new Color(1.0f, 0.7f, 0.1f), 2.0f);
    }

    public static void point(Vector2 kPosition, Color kColor)
    {
        // An 8x8 square centered on the position, running from x-4 to x+4 and from y+4 down to
        // y-4; only its two diagonals are drawn, forming an X.
        Rect kRectangle = new Rect(kPosition.x - 4, kPosition.y + 4, 8, 8);
        Vector3 kUpperLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y));
        Vector3 kUpperRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y));
        Vector3 kLowerRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y - kRectangle.height));
        Vector3 kLowerLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y - kRectangle.height));

        Debug.DrawLine(kUpperLeft, kLowerRight, kColor);
        Debug.DrawLine(kUpperRight, kLowerLeft, kColor);
    }

    public static void point(Vector2 kPosition, Color kColor, float fDuration)
    {
        Rect kRectangle = new Rect(kPosition.x - 4, kPosition.y + 4, 8, 8);
        Vector3 kUpperLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y));
        Vector3 kUpperRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y));
        Vector3 kLowerRight = pixelToUnity(new Vector2(kRectangle.x + kRectangle.width, kRectangle.y - kRectangle.height));
        Vector3 kLowerLeft = pixelToUnity(new Vector2(kRectangle.x, kRectangle.y - kRectangle.height));

        Debug.DrawLine(kUpperLeft, kLowerRight, kColor, fDuration);
        Debug.DrawLine(kUpperRight, kLowerLeft, kColor, fDuration);
    }

    public static void line(Vector2 kStartPosition, Vector2 kEndPosition, Color kColor)
    {
		Debug.DrawLine(pixelToUnity(kStartPosition), pixelToUnity(kEndPosition), kColor);
    }

	public static void line(Vector2 kStartPosition, Vector2 kEndPosition, Color kColor, float fDuration)
	{
		Debug.DrawLine(pixelToUnity(kStartPosition), pixelToUnity(kEndPosition), kColor, fDuration);
	}

	private static Vector3 pixelToUnity(Vector2 kPixelVector)
	{
		// The origin is the lower-left corner of a plane 10 units times PlaneScale in size,
		// centered on zero; for PlaneScale.x 2, that corner lies at x = -10.
		float fUnityWidth = -10.0f * Defines.PlaneScale.x * 0.5f;
		float fUnityHeight = -10.0f * Defines.PlaneScale.y * 0.5f;
		// Vertical pixels per unit come from the screen height. For example, a height of 270 and
		// PlaneScale.y 1 give 27, so pixel y 135 maps to -5 + 135/27 = 0.
		float fPixelPerUnitY = Defines.AspectScreenHeight / (Defines.PlaneScale.y * 10.0f);
		// Horizontal scaling uses Defines.PixelPerUnitX directly, while the vertical factor is
		// computed above; z is always 0.
		return new Vector3(fUnityWidth + kPixelVector.x / Defines.PixelPerUnitX, fUnityHeight + kPixelVector.y / fPixelPerUnitY, 0.0f);
	}
}
