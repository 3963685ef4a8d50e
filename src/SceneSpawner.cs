using UnityEngine;
using System.Collections.Generic;

public class SceneSpawner
{
    private Database m_kDatabase;

    public SceneSpawner()
    {
        m_kDatabase = new Database();
    }

    ~SceneSpawner()
    {
        m_kDatabase = null;
    }

    /// <summary>
    /// Calculates the position in a given new scene which can be used for spawning or walking to a scene.
    /// In the previousScene color and it belonging values are manipulated (e.g. 210, 0, 210; PositionX: 1.0; PositionY 2.0; Width 4.0; Height 3.0)
    /// The collision in the current scene should lead to a scene which has a given color too (PositionX: 300.0; PositionY 650.0; Width 600.0; Height 700.0)
    /// This method will look for the percentage X and Y the character has walked in the previous scene and applies it to the current values.
    /// </summary>
    public Vector3 spawnPosition(Color kColor, Vector3 kPosition)
    {
        return spawnPosition(kColor, kColor, kPosition);
    }

    /// <summary>
    /// Looks up the target area by kColor in the current scene and the source area by
    /// kPreviousColor in GameData.PreviousScene. Vector3.zero means either lookup returned null or
    /// no values.
    /// </summary>
    public Vector3 spawnPosition(Color kColor, Color kPreviousColor, Vector3 kPosition)
    {
        Vector3 kSpawnPosition = Vector3.zero;
        List<string> kCollisionColor = m_kDatabase.collisionColor(kColor);
        List<string> kPreviousCollisionColor = 
            m_kDatabase.collisionColor(kPreviousColor, GameData.PreviousScene);  

        if(kCollisionColor == null || kCollisionColor.Count <= 0 || 
           kPreviousCollisionColor == null || kPreviousCollisionColor.Count <= 0)
        {
            return Vector3.zero;
        }

        Vector2 kInterpolationPercent = colorPercent(kPreviousCollisionColor, kPosition);

        // X is added and Y is subtracted. With area 300/650/600/700 and 50%/50%, X = 300 + 600 *
        // 0.5 = 600 and Y = 650 - 700 * 0.5 = 300.
        float fPositionX = float.Parse(kCollisionColor[Defines.Database.ColorScene.PositionX]) +
                           float.Parse(kCollisionColor[Defines.Database.ColorScene.Width]) * (kInterpolationPercent.x / 100.0f);
        float fPositionY = float.Parse(kCollisionColor[Defines.Database.ColorScene.PositionY]) -
                           float.Parse(kCollisionColor[Defines.Database.ColorScene.Height]) * (kInterpolationPercent.y / 100.0f);
        Vector2 kPositionHD = new Vector2(fPositionX,fPositionY);
        kSpawnPosition = Calculator.CollisionToUnity(kPositionHD);

        // Create the spawnPosition a little in the screen if needed
        if (kCollisionColor[Defines.Database.ColorScene.OnCollisionChange] == "0")
        {
            bool bRightLeft = false;
            if (kCollisionColor[Defines.Database.ColorScene.LeftRight] == "1")
            {
                bRightLeft = true;
            }
            
            kSpawnPosition = Tools.outOfScreenSpawnPosition(kSpawnPosition, bRightLeft);
        }              

        return kSpawnPosition;
    }

    /// <summary>
    /// Returns the colorpercentage based on the position for the 
    /// scene which is the gamemanagers target scene.
    /// </summary>
    /// <returns>The percent.</returns>
    /// <param name="kPosition">Position.</param>
    public Vector2 colorPercent(Color kColor, Vector3 kPosition)
    {        
        List<string> kCollisionColor = m_kDatabase.collisionColor(kColor, GameData.PreviousScene);  

        // An empty lookup gives a fixed 5%/95%, which lies outside the 10–90 range the private
        // overload clamps to.
        if (kCollisionColor.Count < 1) // Safety
        {            
            return new Vector2(5.0f, 95.0f);
        }        

        return colorPercent(kCollisionColor, kPosition);
    }

    /// <summary>
    /// The list must hold values float.Parse accepts at the ColorScene indices. Absolute distance
    /// keeps a point before the corner positive. With x 1.0, width 4.0 and a point at 3.0, the
    /// result is 2 * 100 / 4 = 50.
    /// </summary>
    private Vector2 colorPercent(List<string> asSceneColorValues, Vector3 kPosition)
    {     
        float fPercentX = 0.0f;
        float fPercentY = 0.0f;       

        // Make a rect from the previous Scene Values        
        Rect kColorRect = new Rect(float.Parse(asSceneColorValues[Defines.Database.ColorScene.PositionX]),
                                   float.Parse(asSceneColorValues[Defines.Database.ColorScene.PositionY]),
                                   float.Parse(asSceneColorValues[Defines.Database.ColorScene.Width]),
                                   float.Parse(asSceneColorValues[Defines.Database.ColorScene.Height]));

        // Transorms the 3D Position into a 2D Point
        Vector2 kPositionHD = Calculator.UnityToCollision(kPosition);      

        // Calculate the Percentages
        fPercentX = Mathf.Abs(kPositionHD.x - kColorRect.x)* 100 / kColorRect.width;
        fPercentY = Mathf.Abs(kPositionHD.y - kColorRect.y) * 100 / kColorRect.height;

        // Limitate Percentage from 10-90 to prevent that no percentage causes a
        // spawning onto an invalid position
        fPercentX = Mathf.Clamp(fPercentX, 10, 90);
        fPercentY = Mathf.Clamp(fPercentY, 10, 90);

        return new Vector2(fPercentX,fPercentY);
    }
    
    
}
