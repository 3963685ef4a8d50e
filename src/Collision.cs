/*
 * Answers walkability and scene-transition queries by sampling colors in a collision texture,
 * after converting Unity or screen positions to texture pixels through Calculator. Movement and
 * NPC checks probe three points ahead of the character, placed by the per-direction offset table
 * and scaled by the character's depth scale. Movement also tests the rectangles of blockades that
 * are both blocking and active. Scene lookups test single pixels or expand outward in a square
 * spiral. The light-red helpers scan along rows and shift the search row by row to reach a scene
 * color from inside a light-red area. The texture passed to the constructor is the only state that
 * every query shares.
 */
using UnityEngine;
using System.Collections.Generic;

public class Collision
{
    #region Attributes
    /// <summary>
    /// bitmap containing the collision information
    /// </summary>
    private Texture2D m_kCollisionTexture;

    private Jerrod m_kCharacter;

    /// <summary>
    /// List of vector. each vector contains offset values. 
    /// For adding these values to the rect position of jerrod
    /// </summary>
    private int m_nAdjustmentPoints = 3;


    /// <summary>
    /// Indexed by walk-direction number 0 to 7, with three offsets per row to match
    /// m_nAdjustmentPoints. Each offset is a fraction of the probe size, so (-0.25, 0) sits a
    /// quarter of the size to the left of the point ahead.
    /// </summary>
    private Vector2[][] m_akCollisionPointAdjustment = new Vector2[][]
    {
        new Vector2[]   //0 == WALK N
        {
            new Vector2(0.0f, 0.0f),
            new Vector2(-0.25f, 0.0f),
            new Vector2(0.25f, 0f)
        },
        new Vector2[]   //1 == WALK NE
        {
            new Vector2(0.0f, 0.0f),
            new Vector2(-0.25f, 0.0f),
            new Vector2(0.25f, 0f)
        },
        new Vector2[]   //2 == WALK SW
        {
            new Vector2(0.0f, 0.2f),
            new Vector2(0.0f, 0f),
            new Vector2(0.0f, -0.2f)
        },
        new Vector2[]   //3 == WALK SW
        {
            new Vector2(0.0f, 0.2f),
            new Vector2(0.0f, 0f),
            new Vector2(0.0f, -0.2f)
        },
        new Vector2[]   //4 == WALK NW
        {
            new Vector2(0.0f, 0.0f),
            new Vector2(0.5f, 0f),
            new Vector2(0.0f, -0.5f)
        },
        new Vector2[]   //5 == WALK NW
        {
            new Vector2(0.0f, 0.0f),
            new Vector2(-0.5f, 0f),
            new Vector2(0.0f, -0.5f)
        },
        new Vector2[]   //6 == WALK SE
        {
            new Vector2(0.0f, 0.0f),
            new Vector2(0.0f, 0.5f),
            new Vector2(0.5f, 0.0f)
        },
        new Vector2[]   //7 == WALK SE
        {
            new Vector2(0.0f, 0.0f),
            new Vector2(-0.5f, 0.0f),
            new Vector2(0.0f, 0.5f)
        }
    };

    
    #endregion

    #region Constructors
    /// <summary>
    /// Only the reference to the texture is stored; every later query reads it with GetPixel.
    /// </summary>
    public Collision(Texture2D kTexture)
    {
        m_kCollisionTexture = kTexture;
    }
    #endregion


    #region Public Functions

    /// <summary>
    /// Checks if jerrod is colliding in the direction he wants to walk
    /// </summary>
    /// <param name="kPosition">Jerrods current position</param>
    /// <param name="kWalkDirection">Direction in which jerrods wants to walk</param>
    /// <param name="nWalkDirection">A value defining for which walk direction we need to check collision</param>
    /// <returns></returns>
    public bool isMovementCollision(Vector3 kPosition, Vector3 kWalkDirection, int nWalkDirection, List<Blockade> akBlockades)
    {
        // Direction numbers beyond the table count as no collision, so such directions never block
        // movement.
        if (nWalkDirection >= m_akCollisionPointAdjustment.Length)
        {
            return false;
        }

        Vector2 kAdjustmentValue = Vector2.zero;
        Vector2 kTargetPosition = Calculator.UnityToPixel(kPosition);
        DynamicObjects kStorage = Tools.jerrodDynamic();

        // Probe size is a quarter of one scaled unit in pixels. For example, a scale giving 40
        // pixels per unit makes it 10, so the point ahead moves 5 pixels per unit of walk
        // direction.
        Vector2 kJerrodSize = new Vector2(
            Calculator.ScaleValue(kPosition.z) * Defines.PixelPerUnitX,
            Calculator.ScaleValue(kPosition.z) * Defines.PixelPerUnitY) * 0.25f;

        
        // The walk direction's z component, not its y, moves the pixel y coordinate.
        kTargetPosition.x += (kWalkDirection.x * (kJerrodSize.x * 0.5f));
        kTargetPosition.y += (kWalkDirection.z * (kJerrodSize.y * 0.5f));


        //---------------Testing Part-------------
        for (int i = 0; i < m_nAdjustmentPoints; i++)
        {
            // Offsets scale with the probe size; with size 10, the offset -0.25 places this probe
            // 2.5 pixels left of the point ahead.
            kAdjustmentValue = m_akCollisionPointAdjustment[nWalkDirection][i];

            Vector2 kCollidePosition = new Vector2(
                kTargetPosition.x + (kAdjustmentValue.x * kJerrodSize.x),
                kTargetPosition.y + (kAdjustmentValue.y * kJerrodSize.y)
                );

            // Probes past the screen are pulled back to between 2 and width-3 (or height-3), so
            // the sample is taken near the edge rather than outside it.
            if (reachedScreenEnd((int)kCollidePosition.x, (int)kCollidePosition.y))
            {
                kCollidePosition.x = Mathf.Clamp(kCollidePosition.x, 2f, Defines.AspectScreenWidth - 3f);
                kCollidePosition.y = Mathf.Clamp(kCollidePosition.y, 2f, Defines.AspectScreenHeight - 3f);
            }

            DebugDraw.point(kCollidePosition, Color.yellow, 0.1f);

            Vector2 kTexturePosition = Calculator.ScreenToCollision(kCollidePosition);
            Color kTextureColor = m_kCollisionTexture.GetPixel((int)kTexturePosition.x, (int)kTexturePosition.y);

            // Black, dark gray, light gray and light red all block; any other color lets this
            // probe go on to the blockade test.
            if (PixelCheck.compare(kTextureColor, Color.black) ||
               PixelCheck.compare(kTextureColor, PixelCheck.DarkGray) ||
               PixelCheck.compare(kTextureColor, PixelCheck.LightGray) ||
               PixelCheck.compare(kTextureColor, PixelCheck.LightRed)
                )
			{
				Debug.Log("COLLISION TRUE");

				return true;
            }

            // A null blockade list skips only the blockade test; the remaining probes still check
            // the texture.
            if (akBlockades == null)
            {
                continue;
            }

            for (int nCounter = 0; nCounter < akBlockades.Count; nCounter++)
            {
                // Blockades count only when they are both blocking and active, and their
                // rectangles are compared in the same pixel space as the probes.
                if (!akBlockades[nCounter].IsBlocking || 
                    !akBlockades[nCounter].IsActive)
                {
                    continue;
                }

                if (akBlockades[nCounter].BlockingRect.Contains(kCollidePosition))
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Reads the single pixel under the position; kSceneColor is written only on a hit and keeps
    /// its input value otherwise.
    /// </summary>
    public bool isSceneCollision(Vector3 kPosition, ref Color kSceneColor)
    {
        Vector2 kScreenPosition = Calculator.UnityToPixel(kPosition);
        Vector2 kCollisionPosition = Calculator.ScreenToCollision(kScreenPosition);
        Color kColor = m_kCollisionTexture.GetPixel(
            (int)kCollisionPosition.x, (int)kCollisionPosition.y);

        if (PixelCheck.IsSceneColor(kColor))
        {
            kSceneColor = PixelCheck.GetSceneColor(kColor);
            return true;
        }

        return false;
    }

    public bool isSpawningCollision(Vector3 kPosition, Color kSceneColor)
    {
        bool bCollision = false;

        Vector2 kScreenPosition = Calculator.UnityToPixel(kPosition);
        Vector2 kCollisionPosition = Calculator.ScreenToCollision(kScreenPosition);
        Color kColor = m_kCollisionTexture.GetPixel(
            (int)kCollisionPosition.x, (int)kCollisionPosition.y);

        DebugDraw.point(Calculator.CollisionToScreen(kCollisionPosition), Color.white, 5.0f);
        if (PixelCheck.IsSceneColor(kColor))
        {
            bCollision = true;
        }

        // Besides the center, samples four pixels 8 texture pixels away: i = 0 gives x+8, i = 1
        // gives x-8, i = 2 gives y+8 and i = 3 gives y-8. The loop never exits early, so all five
        // points are drawn, and any scene color among them yields true.
        for (int i = 0; i < 4; i++)
        {
            int nAdjustmentPointValue = ((i % 2) == 0) ? 8 : -8;

            int nAdjustmentPointCollisionX = (i < 2) ? (int)kCollisionPosition.x + nAdjustmentPointValue : (int)kCollisionPosition.x;
            int nAdjustmentPointCollisionY = (i >= 2) ? (int)kCollisionPosition.y + nAdjustmentPointValue : (int)kCollisionPosition.y;

            DebugDraw.point(Calculator.CollisionToScreen(
                    new Vector2(nAdjustmentPointCollisionX, nAdjustmentPointCollisionY)), Color.white, 5.0f);

            kColor = m_kCollisionTexture.GetPixel(nAdjustmentPointCollisionX, nAdjustmentPointCollisionY);

            if (PixelCheck.IsSceneColor(kColor))
            {
                bCollision = true;
            }
        }

        return bCollision;
    }

    /// <summary>
    /// Same single-pixel test as the ref overload, but without handing back the color.
    /// </summary>
    public bool isSceneCollision(Vector3 kPosition)
    {
        Vector2 kScreenPosition = Calculator.UnityToPixel(kPosition);
        Vector2 kCollisionPosition = Calculator.ScreenToCollision(kScreenPosition);
        Color kColor = m_kCollisionTexture.GetPixel(
            (int)kCollisionPosition.x, (int)kCollisionPosition.y);

        if (PixelCheck.IsSceneColor(kColor))
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Any pixel that is not white counts, so this is stricter than the four blocking colors used
	/// for movement.
	/// </summary>
	public bool isCollision(Vector3 kPosition)
	{
        Vector2 nScreenPosition = Calculator.UnityToPixel(kPosition);
        nScreenPosition = Calculator.ScreenToCollision(nScreenPosition);
        Color nColor = m_kCollisionTexture.GetPixel((int)nScreenPosition.x, (int)nScreenPosition.y);

        if (!PixelCheck.IsWhite(nColor))
        {
            return true;
        }
		return false;
	}
 
    /// <summary>
    /// Checks for collision between the npc and jerrod
    /// </summary>
    /// <param name="kNpcPosition">Position of the npc</param>
    /// <param name="kPlayerPosition">position of jerrod</param>
    /// <param name="kWalkDirection"></param>
    /// <param name="kNpcRect"></param>
    /// <param name="nWalkDirection"></param>
    /// <returns></returns>
    public bool isNpcCollision(Vector3 kNpcPosition, Vector3 kPlayerPosition, Vector3 kWalkDirection, Rect kNpcRect, int nWalkDirection)
    {
        if (nWalkDirection >= m_akCollisionPointAdjustment.Length)
        {
            return false;
        }

        // Unlike the movement check, one averaged scale serves both axes, and the point ahead lies
        // a full probe size away, not half of it.
        Vector2 kTargetPosition = Calculator.UnityToPixel(kPlayerPosition);
        Vector2 kAdjustmentValue = Vector2.zero;
        float fCollisionScale = 0.25f * Calculator.ScaleValue(kPlayerPosition.z) * ((Defines.PixelPerUnitX + Defines.PixelPerUnitY) * 0.5f);

        kTargetPosition.x += kWalkDirection.x * fCollisionScale;
        kTargetPosition.y += kWalkDirection.z * fCollisionScale;

        for (int i = 0; i < m_nAdjustmentPoints; i++)
        {
            kAdjustmentValue = m_akCollisionPointAdjustment[nWalkDirection][i];

            Vector2 kPosition = new Vector2(
                kTargetPosition.x + (kAdjustmentValue.x * fCollisionScale),
                kTargetPosition.y + (kAdjustmentValue.y * fCollisionScale)
                );

			// kNpcRect must be in the pixel space returned by UnityToPixel for this test to match.
			if (kNpcRect.Contains(kPosition))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks if jerrod has reached the target waypoint
    /// </summary>
    /// <param name="kTargetCharacterRect"></param>
    /// <param name="kTargetRect"></param>
    /// <returns></returns>
    public bool isWaypointCollision(Rect kTargetCharacterRect, Rect kTargetRect)
    {
        // True when the two rectangles overlap at all; no scaling is applied.
        return kTargetCharacterRect.Overlaps(kTargetRect);
    }

    public bool isWaypointCollision(Rect kTargetCharacterRect, Vector2 kTargetPosition, float fScaleValue)
    {
        DebugDraw.rectangle(kTargetCharacterRect, Color.green);

 		// Check points lie 0.15 of a scaled unit from the target; with scale 1 and 40 pixels per
 		// unit, that is 6 pixels.
 		float fX = fScaleValue * Defines.PixelPerUnitX * 0.15f;
		float fY = fScaleValue * Defines.PixelPerUnitY * 0.15f;

        Vector2[] akCheckPoints = new Vector2[5];

        for (int i = 0; i < akCheckPoints.Length; i++)
        {
            akCheckPoints[i] = kTargetPosition;
            
        }

        // Index 0 stays on the target, 1 and 2 shift by -fX and +fX, and 3 and 4 shift by -fY and
        // +fY.
        akCheckPoints[1].x -= fX;
        akCheckPoints[2].x += fX;

        akCheckPoints[3].y -= fY;
        akCheckPoints[4].y += fY;

        for (int i = 0; i < akCheckPoints.Length; i++)
        {
            DebugDraw.point(akCheckPoints[i], Color.yellow);
            if (kTargetCharacterRect.Contains(akCheckPoints[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first founded target position of the color definded in the scene
    /// </summary>
    /// <param name="kScreenPosition">source position</param>
    /// <returns></returns>
    public Vector2 changeSceneImmediatePosition(Vector2 kScreenPosition)
    {
        // Converts the screen position to Unity space so the Vector3 overload does the search.
        return changeSceneImmediatePosition(Calculator.PixelToUnity(kScreenPosition));
    }


    /// <summary>
    /// Returns the first founded target position of the color definded in the scene
    /// </summary>
    /// <param name="kPosition">source position</param>
    /// <returns></returns>
    public Vector2 changeSceneImmediatePosition(Vector3 kPosition)
    {
        Vector2 kCollisionPosition = Calculator.UnityToCollision(kPosition);
        int nX = (int)kCollisionPosition.x;
        int nY = (int)kCollisionPosition.y;

        // Square spiral state: the walk alternates x on even tiers and y on odd tiers, and every
        // third value of nRight flips the direction and lengthens the leg. Traced from the start,
        // the legs are +1 x, +1 y, -2 x, -2 y, +3 x, +3 y, and so on.
        int nRange = 1;
        int nRight = 1;
        int nTier = 0;

        int nDirection = 1;
        Color kColor = new Color();

        // Up to 1001 legs are walked; leg length on tier 2k is k+1, so the final leg is 501
        // pixels.
        while(nTier <= 1000)
        {
            // nRight hits 3, 6 and 9 on tiers 2, 4 and 6; the extra increment here keeps the flips
            // two tiers apart.
            if (nRight % 3 == 0)
            {
                nDirection *= -1;

                nRange++;
                nRight++;
            }

            for (int nCounter = 0; nCounter < nRange; nCounter++)
            {
                if (nTier % 2 == 0)
                {
                    nX += nDirection;
                }
                else
                {
                    nY += nDirection;
                }

                // The first pixel along the spiral with the immediate-change color is returned,
                // converted to screen coordinates.
                kColor = m_kCollisionTexture.GetPixel(nX, nY);
                if (PixelCheck.IsChangeSceneImmediateColor(kColor))
                {
                    return Calculator.CollisionToScreen(new Vector2(nX, nY));
                }

            }

            nTier++;
            nRight++;
        }

        // With no match, the error is logged and the start position is returned converted to
        // pixels.
        Debug.LogError("Collision::changeScenePosition: No Color Found!!");
        return Calculator.UnityToPixel(kPosition);
    }

    /// <summary>
    /// Targets the nearest color in the collision texture
    /// </summary>
    /// <param name="kPosition">Source position</param>
    /// <returns></returns>
    public Color searchSceneColor(ref Vector2 kPosition)
    {
        Vector2 kCollisionPosition = Calculator.ScreenToCollision(kPosition);
        int nX = (int)kCollisionPosition.x;
        int nY = (int)kCollisionPosition.y;

        // Starting on light red hands the whole search to the row-scanning helpers instead of the
        // spiral.
        if (PixelCheck.compare(m_kCollisionTexture.GetPixel(nX, nY), PixelCheck.LightRed))
        {
            return lightRedSceneColor(ref kPosition);
        }

        int nRange = 1;
        int nRight = 1;
        int nTier = 0;

        int nDirection = 1;

        bool bColorFound = false;
        Color kColor = new Color();

        kColor = m_kCollisionTexture.GetPixel(nX, nY);

		// A scene color under the start is returned directly, and kPosition stays unchanged.
		if (PixelCheck.IsSceneColor(kColor))
		{
			return kColor;
		}

        // Same spiral as changeSceneImmediatePosition, stopped by the found flag as well as by the
        // tier limit.
        while (!bColorFound && nTier <= 1000)
        {
            if (nRight % 3 == 0)
            {
                nDirection *= -1;

                nRange++;
                nRight++;
            }

            for (int i = 0; i < nRange; i++)
            {
                if (nTier % 2 == 0)
                {
                    nX += nDirection;
                }
                else
                {
                    nY += nDirection;
                }

                DebugDraw.point(Calculator.CollisionToScreen(new Vector2(nX, nY)), Color.black, 10);

                kColor = m_kCollisionTexture.GetPixel(nX, nY);

				if (PixelCheck.IsSceneColor(kColor))
                {
                    // The break leaves the leg and the flag ends the outer loop, so kPosition
                    // holds the first hit in screen coordinates.
                    bColorFound = true;
                    kPosition = Calculator.CollisionToScreen(new Vector2(nX, nY));
                    break;
                }
            }

            nTier++;
            nRight++;
        }
        
        // If nothing matched within the limit, this is the color of the last pixel sampled, and
        // kPosition keeps its input.
        return kColor;
    }


    #endregion

    #region PrivateFunctions
    /// <summary>
    /// Just a shortcut
    /// </summary>
    /// <param name="nX">Pixel X Position</param>
    /// <param name="nY">Pixel Y Position</param>
    /// <returns></returns>
    private Color getCollisionColor(int nX, int nY)
    {
        // Clamps to 0-480 and 0-270 before sampling, so the straight rays can run past the edges
        // and still sample inside these bounds.
        nX = Mathf.Clamp(nX, 0, 480);
        nY = Mathf.Clamp(nY, 0, 270);
        return m_kCollisionTexture.GetPixel(nX, nY);
    }

    /// <summary>
    /// Finds a valid color into 4 directions
    /// </summary>
    /// <param name="nStartPointX"></param>
    /// <param name="nStartPointY"></param>
    /// <param name="kPosition"></param>
    /// <returns></returns>
    private bool findStraightColor(int nStartPointX, int nStartPointY, ref Vector2 kPosition)
    {
        Color kColor = new Color();
        bool bHasValidColor = false;

        // One flag per ray, in the order right, left, +y, -y. A ray is disabled once it meets
        // black or white, so scene colors beyond such a pixel are ignored.
        List<bool> abFoundValidColors = new List<bool>();
        for (int i = 0; i < 4; i++)
        {
            abFoundValidColors.Add(true);
        }

        // Steps are 0, 3, 6 and so on up to 48, giving seventeen samples per ray; at step 0 all
        // four rays read the start pixel.
        for (int nStep = 0; nStep < 50; nStep += 3)
        {
            // Go right
            int nRightX = nStartPointX + nStep;
            int nRightY = nStartPointY;
            kColor = getCollisionColor(nRightX, nRightY);

            DebugDraw.point(Calculator.CollisionToScreen(new Vector2(nRightX, nRightY)), kColor, 5f);
            // Within one step the rays are tried right, left, +y, -y, so at equal distance the
            // right ray wins.
            if (PixelCheck.IsSceneColor(kColor) && abFoundValidColors[0])
            { 
                kPosition = Calculator.CollisionToScreen(new Vector2(nRightX, nRightY));
                return true;
            }
            // The disabling test follows the success test, so a disabled ray is still sampled and
            // drawn but can no longer succeed.
            if (PixelCheck.IsBlack(kColor) || PixelCheck.IsWhite(kColor))
            {
                abFoundValidColors[0] = false;
            }


            // Go left
            nRightX = nStartPointX - nStep;
            kColor = getCollisionColor(nRightX, nRightY);

            DebugDraw.point(Calculator.CollisionToScreen(new Vector2(nRightX, nRightY)), kColor, 5f);
            if (PixelCheck.IsSceneColor(kColor) && abFoundValidColors[1])
            {
                kPosition = Calculator.CollisionToScreen(new Vector2(nRightX, nRightY));
                return true;
            }
            if (PixelCheck.IsBlack(kColor) || PixelCheck.IsWhite(kColor))
            {
                abFoundValidColors[1] = false;
            }


            // Go down
            nRightX = nStartPointX;
            nRightY = nStartPointY + nStep;
            kColor = getCollisionColor(nRightX, nRightY);

            DebugDraw.point(Calculator.CollisionToScreen(new Vector2(nRightX, nRightY)), kColor, 5f);
            if (PixelCheck.IsSceneColor(kColor) && abFoundValidColors[2])
            {
                kPosition = Calculator.CollisionToScreen(new Vector2(nRightX, nRightY));
                return true;
            }
            if (PixelCheck.IsBlack(kColor) || PixelCheck.IsWhite(kColor))
            {
                abFoundValidColors[2] = false;
            }

            // Go up
            nRightY = nStartPointY - nStep;
            kColor = getCollisionColor(nRightX, nRightY);

            DebugDraw.point(Calculator.CollisionToScreen(new Vector2(nRightX, nRightY)), kColor, 5f);

            if (PixelCheck.IsSceneColor(kColor) && abFoundValidColors[3])
            {
                kPosition = Calculator.CollisionToScreen(new Vector2(nRightX, nRightY));
                return true;
            }
            if (PixelCheck.IsBlack(kColor) || PixelCheck.IsWhite(kColor))
            {
                abFoundValidColors[3] = false;
            }
        }

        return false;
    }
    
#region LightRedFindFunctions

    /// <summary>
    /// Search the scene color for light red colored positions
    /// </summary>
    /// <param name="kPosition"></param>
    /// <returns></returns>
    private Color lightRedSceneColor(ref Vector2 kPosition)
    {
        Vector2 kCollisionPosition = Calculator.ScreenToCollision(kPosition);
        int nX = (int)kCollisionPosition.x;
        int nY = (int)kCollisionPosition.y;

        int nCounterX = nX;
        Color kColor = new Color();


        int nWhileCounter = 0;
        
        if (findStraightColor(nX, nY, ref kPosition))
        { 
            // The color is read again at the found spot after its screen position is converted
            // back to texture space.
            kCollisionPosition = Calculator.ScreenToCollision(kPosition);
            return m_kCollisionTexture.GetPixel((int)kCollisionPosition.x, (int)kCollisionPosition.y);
        }
        

        // First method:
        //              check one pixel left if its not unvalid color then go back to position B and
        //              start second method

        //              Method == check one pixel left
        while (nCounterX > 0)
        {
            nCounterX--;
            kColor = m_kCollisionTexture.GetPixel(nCounterX, nY);

            if (PixelCheck.IsSceneColor(kColor))
            {
                kPosition = Calculator.CollisionToScreen(new Vector2(nCounterX, nY));
                return kColor;
            }
            else if (!PixelCheck.compare(kColor, PixelCheck.LightRed) &&
                     !PixelCheck.compare(kColor, PixelCheck.Brown))
            {
                // Stepping back leaves nCounterX on the leftmost light red or brown pixel of the
                // row; if the walk reaches x = 0 instead, the loop ends with nCounterX at 0.
                nCounterX++;
                break;
            }                        
        }
        
        // Rows in the -y direction are searched first; +y is tried only when that finds no scene
        // color.
        kColor = searchInDirectionY(-1, nCounterX, nY, ref kPosition);
        if (PixelCheck.IsSceneColor(kColor))
        {
            return kColor;
        }

        kColor = searchInDirectionY(+1, nCounterX, nY, ref kPosition);
        if (PixelCheck.IsSceneColor(kColor))
        {
            return kColor;
        }


        // Transparent black signals failure, and kPosition keeps its input because every helper
        // writes it only on success.
        return new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// Searches row by row in one y direction for a scene color, starting at the left border of the light red area
    /// </summary>
    /// <param name="nItteration">Step in y direction (-1 or +1)</param>
    /// <param name="nLeftX">Left border of the light red area</param>
    /// <param name="nY">Start row</param>
    /// <param name="kPosition">Receives the found position</param>
    /// <returns></returns>
    private Color searchInDirectionY(int nItteration, int nLeftX, int nY, ref Vector2 kPosition)
    {
        int nCounterX = nLeftX;
        

        // Second method:
        //          check for y up and down:
        //          up/down          
        //                      check one pixel up or down. If its a valid color check if one pixel left is valid
        //                          go back to position B

        bool bRunStepsInDirectionX = false;
        while (!bRunStepsInDirectionX)
        {
            // Each pass restarts the row scan just right of the current left border and moves
            // right until black, white or x 479.
            nCounterX = nLeftX;
            while (nCounterX < 479f)
            {
                nCounterX++;

                Color kColor = m_kCollisionTexture.GetPixel(nCounterX, nY);

                DebugDraw.point(Calculator.CollisionToScreen(new Vector2(nCounterX, nY)), Color.black, 5.0f);

                // Black or white ends this row's scan, while a scene color ends the whole search.
                if (PixelCheck.IsBlack(kColor) || PixelCheck.IsWhite(kColor))
                {
                    break;
                }
                else if (PixelCheck.IsSceneColor(kColor))
                {
                    kPosition = Calculator.CollisionToScreen(new Vector2(nCounterX, nY));
                    return kColor;
                }
            }

            nY += nItteration;

            // Leaving rows 1 to 268 marks this as the last pass; the border walk below still runs
            // on the new row before the loop ends.
            if (nY >= 269f || nY < 1)
            {
                bRunStepsInDirectionX = true;
            }


            // Third method:
            //          go one pixel right and left and check if its still valid. If its not valid. go back one pixel before B and run the second methode
            Color kColorFound = m_kCollisionTexture.GetPixel(nLeftX, nY);
            int nDirection = 0;

            // Re-aligns the left border on the new row. On light red or brown it walks left to the
            // area's edge; on any other non-scene color it walks right until it meets light red or
            // brown.
            if (PixelCheck.compare(kColorFound, PixelCheck.LightRed) ||
                PixelCheck.compare(kColorFound, PixelCheck.Brown))
            {
                nDirection = -1;
            }
            else if (PixelCheck.IsSceneColor(kColorFound))
            {
                kPosition = Calculator.CollisionToScreen(new Vector2(nLeftX, nY));
                return kColorFound;
            }
            else
            {
                nDirection = 1;
            }

            // Each border walk is capped: the counter starts at 50 and ends the search once it
            // drops below zero, after 51 steps.
            int nPixelRange = 50;
            while (nLeftX >= 0 && nLeftX <= 479f)
            {
                nLeftX += nDirection;

                if (nLeftX < 0 || nLeftX >= 480f)
                {
                    break;
                }

                kColorFound = m_kCollisionTexture.GetPixel(nLeftX, nY);

                if (PixelCheck.IsSceneColor(kColorFound))
                {
                    kPosition = Calculator.CollisionToScreen(new Vector2(nLeftX, nY));
                    return kColorFound;
                }

                if (nDirection > 0)
                {
                    if (PixelCheck.compare(kColorFound, PixelCheck.LightRed) ||
                        PixelCheck.compare(kColorFound, PixelCheck.Brown))
                    {
                        break;
                    }
                }
                else
                {
                    if (!PixelCheck.compare(kColorFound, PixelCheck.LightRed) &&
                        !PixelCheck.compare(kColorFound, PixelCheck.Brown))
                    {
                        // The walk left overshoots by one pixel, so this puts nLeftX back on the
                        // last light red or brown pixel.
                        nLeftX++;
                        break;
                    }
                }

                nPixelRange--;
                if (nPixelRange < 0)
                {
                    bRunStepsInDirectionX = true;
                    break;
                }
            }
        }

        return new Color(0, 0, 0, 0);
    }

#endregion


    private bool reachedScreenEnd(int nPositionX, int nPositionY)
    {
        // Valid pixels run from 0 to width-1 and from 0 to height-1; anything else counts as past
        // the screen end.
        if (nPositionX < 0 || nPositionX > Defines.AspectScreenWidth - 1 ||
            nPositionY < 0 || nPositionY > Defines.AspectScreenHeight - 1)
        {
            return true;
        }

        return false;
    }

#endregion
}
