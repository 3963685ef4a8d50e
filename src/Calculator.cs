/*
 * Converts positions between several coordinate spaces: Unity world space on the ground plane,
 * screen pixels inside the aspect-corrected area, a 1920x1080 "HD" space and a 480x270 collision
 * grid. Most conversions go through screen pixels, so chains such as UnityToPixel then ScreenToHd,
 * or HdPixelToScreenPixel then ScreenToCollision, are built from the same few steps. Converting
 * back to Unity rebuilds the height (y) from depth (z) using TopPosition, BottomPosition and
 * GravityPerStep. The rest of the class builds rectangles around characters and vehicles in pixel
 * space, measures GUI text and offers small numeric helpers.
 */
using UnityEngine;

public static class Calculator
{
    /// <summary> Transform Unity world coordinates to Unity screen pixel coordinates.
	/// </summary>
    /// <param name="kUnityVector"> A Unity world vector. </param>
    /// <returns>The Unity screen pixel coordinates.
    /// This is not the absolute screen pixel. The AspectRatioEnforcer needs to be
    /// applied. The screen is in Landscape mode.</returns>
    public static Vector2 UnityToPixel(Vector3 kUnityVector)
    {
        // World x and z become pixel x and y, and the world height (y) is dropped.
        Vector2 kSceenLocation = new Vector2(kUnityVector.x, kUnityVector.z);

        // Half the ground plane's width, since Unity's built-in plane mesh is 10 units wide before
        // scaling; adding it moves the origin from the plane's centre to its left edge.
        float fWidth = 10.0f * Defines.PlaneScale.x * 0.5f;

        // For example, with PlaneScale.x 2 (half width 10) and PixelPerUnitX 64, world x -10 maps
        // to pixel 0 and x 0 maps to pixel 640.
        kSceenLocation.x = (fWidth + kSceenLocation.x) * Defines.PixelPerUnitX;
        kSceenLocation.y *= Defines.PixelPerUnitY;

        return kSceenLocation;
    }

    public static Vector2 UnityToCollision(Vector3 kPosition)
    {
        // Goes through screen pixels, so the collision point is clamped to the grid bounds by
        // ScreenToCollision.
        Vector2 kScreenPixel = UnityToPixel(kPosition);
        return ScreenToCollision(kScreenPixel);
    }

    public static Vector3 CollisionToUnity(Vector2 kPosition)
    {
        // Collision to screen, then screen to Unity; the y of the result comes from PositionY, not
        // from the collision point.
        Vector2 kScreenPoint = CollisionToScreen(kPosition);
        Vector3 kUnityPoint = PixelToUnity(kScreenPoint);

        return kUnityPoint;
    }

    public static Vector2 UnityToHd(Vector3 kPosition)
    {
        Vector2 kScreenPixel = UnityToPixel(kPosition);
        return ScreenToHd(kScreenPixel);
    }

    public static float PixelYToUnityZ(float fPositionY)
    {
        // Uses the HD pixels-per-unit ratio, so the input must be an HD y, not a screen y.
        return fPositionY / Defines.HDPixelPerUnityY;
    }

    public static Vector3 PixelToUnity(Vector2 kPixelVector)
    {
        // Shifts pixel x back by half of PlaneSizeX so that pixel 0 lands on the plane's left
        // edge.
        float fWidth = -Defines.PlaneSizeX * 0.5f;
        float fPositionZ = kPixelVector.y / Defines.PixelPerUnitY;

        // Height is derived from depth so that points further back sit at the matching height on
        // the scene.
        float fPositionY = PositionY(fPositionZ);

        return new Vector3(fWidth + kPixelVector.x / Defines.PixelPerUnitX, fPositionY, fPositionZ);
    }

    public static float PositionY(float fPositionZ)
    {
        // Height changes linearly with depth: at z equal to BackgroundPosition the result is
        // exactly TopPosition, and each unit closer subtracts GravityPerStep.
        float fPosition = TopPosition() - (Defines.BackgroundPosition - fPositionZ) * GravityPerStep();

        return fPosition;
    }

    public static Vector2 ScreenToHd(Vector2 kScreenPixel)
    {
        // Scales by percentage of the aspect-corrected width and then onto 1920; for example, x
        // 480 on a 960-wide screen is 50 percent, giving HD x 960.
        float fPixelX = kScreenPixel.x * 100.0f / Defines.AspectScreenWidth;
        float fNewX = (fPixelX * 1920.0f) / 100.0f;

        float fPixelY = kScreenPixel.y * 100.0f / Defines.AspectScreenHeight;
        float fNewY = fPixelY * 1080.0f / 100.0f;

        return new Vector2(fNewX, fNewY);
    }

    public static Vector2 CollisionToScreen(Vector2 kCollisionPosition)
    {
        // The collision grid is 480 by 270 cells; its coordinates are turned into a percentage and
        // then onto the current screen size.
        float fPositionX = (kCollisionPosition.x * 100.0f) / 480.0f;
        float fPositionY = (kCollisionPosition.y * 100.0f) / 270.0f;

        float fNewX = (fPositionX * Defines.AspectScreenWidth) / 100.0f;
        float fNewY = (fPositionY * Defines.AspectScreenHeight) / 100.0f;

        return new Vector2(fNewX, fNewY);
    }

    public static Vector2 CollisionToHd(Vector2 kCollisionPosition)
    {
        return ScreenToHd(CollisionToScreen(kCollisionPosition));
    }

    public static float UnityXToHdX(float fPositionX)
    {
        float fResult = 0;

        // Same steps as UnityToPixel followed by ScreenToHd, for x only.
        float fWidth = 10.0f * Defines.PlaneScale.x * 0.5f;

        fResult = (fWidth + fPositionX) * Defines.PixelPerUnitX;
        float fPixelX = fResult * 100.0f / Defines.AspectScreenWidth;
        fResult = (fPixelX * 1920.0f) / 100.0f;

        return fResult;
    }

    public static float UnityYToHdY(float fPositionY)
    {
        float fResult = 0;

        // Same steps as UnityToPixel followed by ScreenToHd, for y only; no plane offset is added,
        // because pixel y starts at world z 0.
        fResult = fPositionY * Defines.PixelPerUnitY;
        float fPixelY = fResult * 100.0f / Defines.AspectScreenHeight;
        fResult = fPixelY * 1080.0f / 100.0f;

        return fResult;
    }

    public static float CollisionWidthToHdWidth(float fWidth)
    {
        float fResult = 0;

        // A width is a size with no origin, so only the 480-to-1920 ratio (times 4) applies.
        float fPositionX = (fWidth * 100.0f) / 480.0f;
        fResult = (fPositionX * 1920.0f) / 100.0f;

        return fResult;
    }
    public static float CollisionHeightToHdHeight(float fHeight)
    {
        float fResult = 0;

        float fPositionY = (fHeight * 100.0f) / 270.0f;
        // A height uses the 270-to-1080 ratio, which is also times 4.
        fResult = (fPositionY * 1080.0f) / 100.0f;

        return fResult;
    }

    public static Vector2 ScreenToCollision(Vector2 kScreenPosition)
    {
        float fPositionX = kScreenPosition.x * 100.0f / Defines.AspectScreenWidth;
        float fPositionY = kScreenPosition.y * 100.0f / Defines.AspectScreenHeight;

        // Maps the screen percentage onto the 480x270 grid; for example, x 1280 on a 1280-wide
        // screen gives 480, which the clamp below lowers to 479.
        float fNewX = (fPositionX * 480.0f) / 100.0f;
        float fNewY = (fPositionY * 270.0f) / 100.0f;

        // Clamps to the last valid cell so the result can be used directly as a grid index.
        fNewX = Mathf.Clamp(fNewX, 0, 479.0f);
        fNewY = Mathf.Clamp(fNewY, 0, 269.0f);

        return new Vector2(fNewX, fNewY);
    }

    public static Vector2 HdPixelToScreenPixel(Vector2 kHdPixel)
    {
        // Inverse of ScreenToHd: HD x is made a percentage of 1920 and then mapped onto the
        // aspect-corrected width.
        float fPixelX = kHdPixel.x * 100.0f / 1920.0f;
        float fNewX = (fPixelX * Defines.AspectScreenWidth) / 100.0f;

        float fPixelY = kHdPixel.y * 100.0f / 1080.0f;
        float fNewY = (fPixelY * Defines.AspectScreenHeight) / 100.0f;

        return new Vector2(fNewX, fNewY);
    }

    public static Vector3 HdPixelToUnity(Vector2 kHdPixel)
    {
        Vector2 kScreenPixel = HdPixelToScreenPixel(kHdPixel);
        return PixelToUnity(kScreenPixel);
    }

    public static Vector2 HdToCollision(Vector2 kJerrodHdPoint)
    {
        return ScreenToCollision(HdPixelToScreenPixel(kJerrodHdPoint));
    }

    public static Rect HdRectToScreenRect(Rect kHdRect)
    {
        Vector2 kHdStart = new Vector2(kHdRect.x, kHdRect.y);
        Vector2 kScreenStart = HdPixelToScreenPixel(kHdStart);

        // Width and height go through the same conversion as the start point; this is correct
        // because both spaces share an origin and only scale.
        Vector2 kHdEnd = new Vector2(kHdRect.width, kHdRect.height);
        Vector2 kScreenEnd = HdPixelToScreenPixel(kHdEnd);

        return new Rect(kScreenStart.x, kScreenStart.y,
                        kScreenEnd.x, kScreenEnd.y);
    }

    public static Rect ScreenRectToHdRect(Rect kScreenRect)
    {
        Vector2 kScreenStart = new Vector2(kScreenRect.x, kScreenRect.y);
        Vector2 kHdStart = ScreenToHd(kScreenStart);

        Vector2 kScreenEnd = new Vector2(kScreenRect.width, kScreenRect.height);
        // Width and height are scaled like a point, which works because ScreenToHd applies no
        // offset.
        Vector2 kHdEnd = ScreenToHd(kScreenEnd);

        return new Rect(kHdStart.x, kHdStart.y,
                        kHdEnd.x, kHdEnd.y);
    }

    public static Rect CharacterFootRect(Vector3 kCharacterPosition, float fScale)
    {
        // Foot rectangles are centred on the projected position on both axes; the 0.75 factor
        // makes the box three quarters of a unit per unit of scale.
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);
        float fNewScale = fScale;
        float fWidth = fNewScale * Defines.PixelPerUnitX * 0.75f;
        float fHeight = fNewScale * Defines.PixelPerUnitY * 0.75f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y - fHeight * 0.5f;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect CarriageFootRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);
        // A carriage footprint is 4 scaled units wide and 1.25 deep, centred on its position.
        float fWidth = fScale * Defines.PixelPerUnitX * 4.0f;
        float fHeight = fScale * Defines.PixelPerUnitY * 1.25f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y - fHeight * 0.5f;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect MuleFootRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);
        // A mule footprint is a square of 1.2 scaled units, centred on its position.
        float fWidth = fScale * Defines.PixelPerUnitX * 1.2f;
        float fHeight = fScale * Defines.PixelPerUnitY * 1.2f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y - fHeight * 0.5f;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect LargeCarriageFootRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);
        // Like CarriageFootRect but 5 scaled units wide.
        float fWidth = fScale * Defines.PixelPerUnitX * 5.0f;
        float fHeight = fScale * Defines.PixelPerUnitY * 1.25f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y - fHeight * 0.5f;

        return new Rect(fX, fY, fWidth, fHeight);
    }


    public static Rect StageCarriageFootRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);
        // The widest footprint, 6.2 by 1.5 scaled units.
        float fWidth = fScale * Defines.PixelPerUnitX * 6.2f;
        float fHeight = fScale * Defines.PixelPerUnitY * 1.5f;

        // adapt center if there is the carriage with only one horse (x * 0.55)
        float fX = kCenterPoint.x - fWidth * 0.53f;
        // Only x is off-centre; y stays centred on the position.
        float fY = kCenterPoint.y - fHeight * 0.5f;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect HorseRect(Vector3 kPosition, float fScale)
    {
        // Body rectangles centre only x; y starts at the position and the height runs in positive
        // pixel y from there.
        Vector2 kCenterPoint = UnityToPixel(kPosition);

        float fWidth = fScale * Defines.PixelPerUnitX * 3;
        float fHeight = fScale * Defines.PixelPerUnitY * 3.5f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect CharacterRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);

        // A character body is one scaled unit wide and four tall.
        float fWidth = fScale * Defines.PixelPerUnitX;
        float fHeight = fScale * Defines.PixelPerUnitY * 4.0f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect CarriageRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);
        // A carriage body is 4 by 3.8 scaled units.
        float fWidth = fScale * Defines.PixelPerUnitX * 4.0f;
        float fHeight = fScale * Defines.PixelPerUnitY * 3.8f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Rect LargeCarriageRect(Vector3 kCharacterPosition, float fScale)
    {
        Vector2 kCenterPoint = UnityToPixel(kCharacterPosition);

        // A large carriage body is 5 by 4 scaled units.
        float fWidth = fScale * Defines.PixelPerUnitX * 5.0f;
        float fHeight = fScale * Defines.PixelPerUnitY * 4.0f;

        float fX = kCenterPoint.x - fWidth * 0.5f;
        float fY = kCenterPoint.y;

        return new Rect(fX, fY, fWidth, fHeight);
    }

    public static Vector3 TexturePosition(Vector2 kPosition)
    {
        // Turns an HD point into a position on a textured plane: x is moved to the left edge, and
        // HD y is spread over the plane's full height, centred on 0.
        float fWidth = -(Defines.PlaneSizeX * 0.5f);

        float fHeight = Defines.PlaneScale.y * 10.0f;
        float fDepth = -fHeight * 0.5f;


        // HD y 0 gives the bottom edge (fDepth) and 1080 gives the top edge (fDepth + fHeight);
        // for example, 540 lands on 0.
        float percentage = (kPosition.y * 100) / 1080.0f;
        float fPositionZ = fHeight * (percentage / 100);

        // HD x is first scaled to screen pixels and then divided into world units.
        float fCurrentAspectFactorX = Defines.AspectScreenWidth / 1920.0f;

        float fPositionX = kPosition.x * fCurrentAspectFactorX / Defines.PixelPerUnitX;

        // The z component is always 1 regardless of input.
        return new Vector3(fWidth + fPositionX, fDepth + fPositionZ, 1.0f);
    }

    public static float ScaleValue(float fPositionZ)
    {
        // Scale falls linearly from JerrodMaxSize at z 0 to 0 at z equal to BackgroundPosition;
        // halfway back gives half size.
        float fScale = Defines.JerrodMaxSize - fPositionZ * (Defines.JerrodMaxSize / Defines.BackgroundPosition);
        return fScale;
    }

    /// <summary>
    /// Calculates how many times the text is be
    /// wrapped due to wordwarp property of label style
    /// </summary>
    /// <param name="kLabelStyle">affected label style</param>
    /// <param name="sString">string which is to display</param>
    /// <param name="fLabelWidth">the width of the label</param>
    public static int NumberOfLineWraps(GUIStyle kLabelStyle, string sString, float fLabelWidth)
    {
        // Divides the single-line text width by the label width and rounds; for example, 250 over
        // 100 is 2.5, and Mathf.RoundToInt rounds .5 to the even value, so the result is 2.
        return Mathf.RoundToInt(kLabelStyle.CalcSize(new GUIContent(sString)).x / fLabelWidth);
    }
	

    /// <summary>
    /// Calculates the height of a label style that contains a specific text.
    /// </summary>
    /// <param name="kLabelStyle">The GUIStyle to evaluate.</param>
    /// <param name="sString">The string to display in the GUIStyle.</param>
    public static float StringHeight(GUIStyle kLabelStyle, string sString)
    {
        // CalcSize measures the text as one unwrapped line, so wrapping is not reflected in this
        // height.
        return kLabelStyle.CalcSize(new GUIContent(sString)).y;
    }

    /// <summary>
    /// Calculates the width of a label style that contains a specific text.
    /// </summary>
    /// <param name="kLabelStyle">The GUIStyle to evaluate.</param>
    /// <param name="sString">The string to display in the GUIStyle.</param>
    public static float StringWidth(GUIStyle kLabelStyle, string sString)
    {
        return kLabelStyle.CalcSize(new GUIContent(sString)).x;
    }

    /// <summary>
    /// Calculates the average value of fValues.
    /// </summary>
    /// <param name="fValues">One or more values.</param>
    public static float AverageValue(params float[] fValues)
    {
        // An empty array gives 0 instead of dividing by zero.
        if (fValues.Length < 1) return 0;

        float fResult = 0;
        for (int i = 0; i < fValues.Length; i++)
            fResult += fValues[i];

        return fResult /= fValues.Length;
    }
    
    public static float Percent(float fValue, float fMaxValue)
    {
        // Gives a percentage, so a value equal to fMaxValue returns 100.
        return fValue * 100 / fMaxValue;
    }

    public static float TopPosition()
    {
        const float PLANE_SCALE = 0.12f;

        // For example, CharacterMinSize 0.1 makes the bracket 0, so the top position is 5.11.
        return (GameData.CharacterMinSize * 10.0f - 1.0f) * PLANE_SCALE + 5.11f;
    }

    public static float BottomPosition()
    {
        const float PLANE_SCALE = 0.12f;

        // For example, CharacterMaxSize 0.1 makes the bracket 0, giving -4.89.
        return (GameData.CharacterMaxSize * 10.0f - 1.0f) * PLANE_SCALE + (-4.89f);
    }

    private static float GravityPerStep()
    {
        // The full height span between bottom and top, divided into BackgroundPosition equal steps
        // of depth; PositionY multiplies by this.
        return (Mathf.Abs(BottomPosition()) + Mathf.Abs(TopPosition())) / Defines.BackgroundPosition;
    }
}
