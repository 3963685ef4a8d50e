using UnityEngine;

/// <summary>
/// Keeps the game picture at 16:9 inside a window of any shape: the viewport is as large as fits,
/// centred, with black bars left and right (xOffset) or above and below (yOffset). Screen pixels
/// here are those of the viewport, as Calculator and Defines expect; positions read through this
/// class are relative to its lower left corner, with y growing upward like Input.mousePosition.
/// </summary>
public static class AspectRatioEnforcer
{
    private const float ms_fTargetAspect = 16.0f / 9.0f;

    private static int ms_nScreenWidth = 0;
    private static int ms_nScreenHeight = 0;
    private static int ms_nXOffset = 0;
    private static int ms_nYOffset = 0;

    /// <summary>
    /// Window size the viewport was last computed for; -1 until the first computation.
    /// </summary>
    private static int ms_nWindowWidth = -1;
    private static int ms_nWindowHeight = -1;

    /// <summary>
    /// Width of the black bar left (and right) of the viewport, in window pixels.
    /// </summary>
    public static int xOffset
    {
        get
        {
            update();
            return ms_nXOffset;
        }
    }

    /// <summary>
    /// Height of the black bar below (and above) the viewport, in window pixels.
    /// </summary>
    public static int yOffset
    {
        get
        {
            update();
            return ms_nYOffset;
        }
    }

    /// <summary>
    /// Width of the 16:9 viewport in pixels.
    /// </summary>
    public static int screenWidth
    {
        get
        {
            update();
            return ms_nScreenWidth;
        }
    }

    /// <summary>
    /// Height of the 16:9 viewport in pixels.
    /// </summary>
    public static int screenHeight
    {
        get
        {
            update();
            return ms_nScreenHeight;
        }
    }

    /// <summary>
    /// The mouse position relative to the viewport (may lie outside it over the bars).
    /// </summary>
    public static Vector2 mousePosition
    {
        get
        {
            Vector3 kMouse = Input.mousePosition;
            return new Vector2(kMouse.x - xOffset, kMouse.y - yOffset);
        }
    }

    /// <summary>
    /// The position of touch nIndex relative to the viewport.
    /// </summary>
    public static Vector2 getTouchPosition(int nIndex)
    {
        Vector2 kTouch = Input.GetTouch(nIndex).position;
        return new Vector2(kTouch.x - xOffset, kTouch.y - yOffset);
    }

    /// <summary>
    /// Fits the viewport to the current window size; call it after the resolution changed. (The
    /// values are also brought up to date whenever the window size has changed since the last
    /// computation, so reading them before this call is safe.)
    /// </summary>
    public static void SetCamera()
    {
        int nWindowWidth = Screen.width;
        int nWindowHeight = Screen.height;

        ms_nWindowWidth = nWindowWidth;
        ms_nWindowHeight = nWindowHeight;

        if (nWindowWidth <= 0 || nWindowHeight <= 0)
        {
            ms_nScreenWidth = 0;
            ms_nScreenHeight = 0;
            ms_nXOffset = 0;
            ms_nYOffset = 0;
            return;
        }

        float fWindowAspect = (float)nWindowWidth / nWindowHeight;

        if (fWindowAspect > ms_fTargetAspect)
        {
            // Wider than 16:9: full height, bars left and right.
            ms_nScreenHeight = nWindowHeight;
            ms_nScreenWidth = (int)System.Math.Round(nWindowHeight * ms_fTargetAspect);
        }
        else
        {
            // Narrower (or exactly 16:9): full width, bars above and below.
            ms_nScreenWidth = nWindowWidth;
            ms_nScreenHeight = (int)System.Math.Round(nWindowWidth / ms_fTargetAspect);
        }

        ms_nScreenWidth = System.Math.Min(ms_nScreenWidth, nWindowWidth);
        ms_nScreenHeight = System.Math.Min(ms_nScreenHeight, nWindowHeight);

        ms_nXOffset = (nWindowWidth - ms_nScreenWidth) / 2;
        ms_nYOffset = (nWindowHeight - ms_nScreenHeight) / 2;
    }

    private static void update()
    {
        if (Screen.width != ms_nWindowWidth || Screen.height != ms_nWindowHeight)
        {
            SetCamera();
        }
    }
}
