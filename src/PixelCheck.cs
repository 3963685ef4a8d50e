using UnityEngine;

/// <summary>
/// The colours of the collision masks and the tests on them. White is free floor, black and the
/// greys and light red are walls, Gray also marks grass and pickable rock, Brown is the strip in
/// front of an exit and the ten exit colours Red to Pink lead to other levels.
/// Every channel is a whole byte value (n/255), so a PNG mask pixel and a row of the Color table in
/// Goldrush.sqdb give exactly the same colour. The byte values (R, G, B), with their database ids:
///     Red         255,   0,   0   id 1
///     Orange      255, 128,   0   id 2
///     Yellow      255, 255,   0   id 3
///     LightGreen    0, 255,   0   id 4
///     DarkGreen     0, 128,   0   id 5
///     LightBlue     0, 255, 255   id 6
///     Blue          0,   0, 255   id 7
///     DarkBlue      0,   0, 128   id 8
///     Purple      128,   0, 128   id 9
///     Pink        255,   0, 255   id 10
///     Brown       128,  64,   0   id 11
///     LightRed    255, 128, 128
///     Gray        128, 128, 128
///     DarkGray     64,  64,  64
///     LightGray   192, 192, 192
///     White       255, 255, 255
///     black         0,   0,   0
/// Any two of them differ by at least 64 in one channel.
/// </summary>
public static class PixelCheck
{
    /// <summary>
    /// Largest difference per channel (0..1) at which two colours still count as the same, about
    /// 25 of 255. It absorbs slightly blurred mask pixels and stays far below the 64 steps between
    /// two mask colours.
    /// </summary>
    private const float ms_fTolerance = 0.1f;

    /// <summary>
    /// Half a byte step; RealBlack allows no more than this.
    /// </summary>
    private const float ms_fExactTolerance = 0.5f / 255.0f;

    public static readonly Color Red        = new Color(255 / 255f, 0 / 255f, 0 / 255f);
    public static readonly Color Orange     = new Color(255 / 255f, 128 / 255f, 0 / 255f);
    public static readonly Color Yellow     = new Color(255 / 255f, 255 / 255f, 0 / 255f);
    public static readonly Color LightGreen = new Color(0 / 255f, 255 / 255f, 0 / 255f);
    public static readonly Color DarkGreen  = new Color(0 / 255f, 128 / 255f, 0 / 255f);
    public static readonly Color LightBlue  = new Color(0 / 255f, 255 / 255f, 255 / 255f);
    public static readonly Color Blue       = new Color(0 / 255f, 0 / 255f, 255 / 255f);
    public static readonly Color DarkBlue   = new Color(0 / 255f, 0 / 255f, 128 / 255f);
    public static readonly Color Purple     = new Color(128 / 255f, 0 / 255f, 128 / 255f);
    public static readonly Color Pink       = new Color(255 / 255f, 0 / 255f, 255 / 255f);
    public static readonly Color Brown      = new Color(128 / 255f, 64 / 255f, 0 / 255f);

    public static readonly Color LightRed   = new Color(255 / 255f, 128 / 255f, 128 / 255f);
    public static readonly Color Gray       = new Color(128 / 255f, 128 / 255f, 128 / 255f);
    public static readonly Color DarkGray   = new Color(64 / 255f, 64 / 255f, 64 / 255f);
    public static readonly Color LightGray  = new Color(192 / 255f, 192 / 255f, 192 / 255f);
    public static readonly Color White      = new Color(255 / 255f, 255 / 255f, 255 / 255f);

    private static readonly Color ms_kBlack = new Color(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// The ten colours that lead to another level. Brown is not one of them: it is the strip in
    /// front of an exit, and the callers test it on its own.
    /// </summary>
    private static readonly Color[] ms_akSceneColors =
    {
        Red, Orange, Yellow, LightGreen, DarkGreen, LightBlue, Blue, DarkBlue, Purple, Pink
    };

    /// <summary>
    /// The colours with an id in the database (Defines.Database.Color), in id order 1 to 11.
    /// </summary>
    private static readonly Color[] ms_akDatabaseColors =
    {
        Red, Orange, Yellow, LightGreen, DarkGreen, LightBlue, Blue, DarkBlue, Purple, Pink, Brown
    };

    /// <summary>
    /// True when the red, green and blue channels differ by at most ms_fTolerance each; alpha is not
    /// compared, so an opaque mask pixel matches an opaque constant.
    /// </summary>
    public static bool compare(Color kFirst, Color kSecond)
    {
        return compare(kFirst, kSecond, ms_fTolerance);
    }

    /// <summary>
    /// Maps a raw mask pixel to the exact colour constant it stands for, so that lookups can use
    /// exact equality. A pixel close to none of the database colours is returned unchanged, and
    /// IsSceneColor is false for it.
    /// </summary>
    public static Color GetSceneColor(Color kPixel)
    {
        for (int i = 0; i < ms_akDatabaseColors.Length; i++)
        {
            if (compare(kPixel, ms_akDatabaseColors[i]))
            {
                return ms_akDatabaseColors[i];
            }
        }

        return kPixel;
    }

    /// <summary>
    /// A pixel of one of the ten exit colours.
    /// </summary>
    public static bool IsSceneColor(Color kPixel)
    {
        for (int i = 0; i < ms_akSceneColors.Length; i++)
        {
            if (compare(kPixel, ms_akSceneColors[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A pixel of the brown strip in front of an exit: the hero standing on it while heading for
    /// an exit leaves the level at once (MovementMouse), so a click on an exit that changes the
    /// level on collision walks him to the nearest of these pixels.
    /// </summary>
    public static bool IsChangeSceneImmediateColor(Color kPixel)
    {
        return compare(kPixel, Brown);
    }

    /// <summary>
    /// A wall pixel: black within the tolerance.
    /// </summary>
    public static bool IsBlack(Color kPixel)
    {
        return compare(kPixel, ms_kBlack);
    }

    /// <summary>
    /// Black without tolerance (at most half a byte step per channel), used where a dark grey must
    /// not count as black.
    /// </summary>
    public static bool RealBlack(Color kPixel)
    {
        return compare(kPixel, ms_kBlack, ms_fExactTolerance);
    }

    /// <summary>
    /// A free floor pixel.
    /// </summary>
    public static bool IsWhite(Color kPixel)
    {
        return compare(kPixel, White);
    }

    private static bool compare(Color kFirst, Color kSecond, float fTolerance)
    {
        return System.Math.Abs(kFirst.r - kSecond.r) <= fTolerance &&
               System.Math.Abs(kFirst.g - kSecond.g) <= fTolerance &&
               System.Math.Abs(kFirst.b - kSecond.b) <= fTolerance;
    }
}
