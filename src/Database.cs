/*
 * Looks up per-scene data for a collision color in the Scene_Color table through a dbAccess
 * component found by the name "Database". collisionColor maps the color to a scene color, converts
 * it to a numeric id with colorId, and selects the row matching the scene index and that id. The
 * other public methods read single columns from that result by positions in
 * Defines.Database.ColorScene. They turn "1" into true and scale height and width through
 * Calculator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Database
{
    //Private Attributes
    private dbAccess m_kDbAccess;
    
    //Public Methods
	public Database()
    {
        m_kDbAccess = Tools.findGameObject<dbAccess>("Database");
    }
    ~Database()
    {
    }

    public bool isChangeSceneColor(Color kColor)
    {
        List<String> akColorScene = collisionColor(kColor);
        // Requires a matching row: on an empty result this index throws
        // ArgumentOutOfRangeException. Only the exact text "1" counts as true.
        if (akColorScene[Defines.Database.ColorScene.OnCollisionChange] == "1")
        {
            return true;
        }
        return false;
    }
    public bool isLeftRightColor(Color kColor)
    {
        List<String> akColorScene = collisionColor(kColor);
        if (akColorScene[Defines.Database.ColorScene.LeftRight] == "1")
        {
            return true;
        }
        return false;
    }

    public float colorHeight(Color kColor)
    {
        List<String> akColorScene = collisionColor(kColor);
        // float.Parse uses the current culture, so the stored text must use that culture's decimal
        // separator; the collision-space value is then converted by Calculator.
        float fColorHeight = float.Parse(akColorScene[Defines.Database.ColorScene.Height]);
        return Calculator.CollisionHeightToHdHeight(fColorHeight);
    }
    public float colorWidth(Color kColor)
    {
        List<String> akColorScene = collisionColor(kColor);
        float fColorWidth = float.Parse(akColorScene[Defines.Database.ColorScene.Width]);
        return Calculator.CollisionWidthToHdWidth(fColorWidth);
    }

    public List<String> collisionColor(Color kColor)
    {
        // Uses the index of the currently loaded Unity scene.
        return collisionColor(kColor, Application.loadedLevel);
    }
    public List<String> collisionColor(Color kColor, int nScene)
    {
        Color kSceneColor = PixelCheck.GetSceneColor(kColor);
        Timer kTimer = new Timer();
        kTimer.start();
        
        List<String> akResults = new List<String>();
        String[] asColumns = { "sId", "cId" };
        int nColorId = colorId(kSceneColor);
        String[] asOperators = { "=", "=" };
        String[] asValues = { nScene.ToString(), nColorId.ToString() };
        // Any exception from opening or querying is swallowed and leaves the list empty, while
        // finally still closes the connection whether or not the query succeeded.
        try
        {
            m_kDbAccess.OpenDB("Goldrush.sqdb");
            akResults = m_kDbAccess.SelectWhereAnd("Scene_Color", asColumns, asOperators, asValues);
        }
        catch (Exception)
        {
        }
        finally
        {
            m_kDbAccess.CloseDB();
        }

        kTimer.stop();

        return akResults;
    }

    public int colorId(Color kColor)
    {
        Color kSceneColor = PixelCheck.GetSceneColor(kColor);
        
        // The scene color is compared in a fixed order against the PixelCheck palette; a color
        // matching none returns 0, which then goes into the query as cId.
        if (kSceneColor == PixelCheck.Red)
        {
            return Defines.Database.Color.Red;
        }
        if (kSceneColor == PixelCheck.Orange)
        {
            return Defines.Database.Color.Orange;
        }
        if (kSceneColor == PixelCheck.Yellow)
        {
            return Defines.Database.Color.Yellow;
        }
        if (kSceneColor == PixelCheck.LightGreen)
        {
            return Defines.Database.Color.LightGreen;
        }
        if (kSceneColor == PixelCheck.DarkGreen)
        {
            return Defines.Database.Color.DarkGreen;
        }
        if (kSceneColor == PixelCheck.LightBlue)
        {
            return Defines.Database.Color.LightBlue;
        }
        if (kSceneColor == PixelCheck.Blue)
        {
            return Defines.Database.Color.Blue;
        }
        if (kSceneColor == PixelCheck.DarkBlue)
        {
            return Defines.Database.Color.DarkBlue;
        }
        if (kSceneColor == PixelCheck.Purple)
        {
            return Defines.Database.Color.Purple;
        }
        if (kSceneColor == PixelCheck.Pink)
        {
            return Defines.Database.Color.Pink;
        }
        if (kSceneColor == PixelCheck.Brown)
        {
            return Defines.Database.Color.Brown;
        }
        
        return 0;
    }
}
