/*
 * Runs a mine scene with one ladder leading down. Jerrod walks on the Ground floor, and DarkGray
 * or Yellow clicks take him to the ladder's top start rect and start the climb. Update restores
 * Ground when the Ladder reports FinishedMoving, and while m_eFloor is Ladder, walkTo ignores
 * clicks. With a Yellow spawn color he starts on the active ladder, and dropping below HD y -200
 * switches the scene via Yellow.
 */
using System.Collections;
using UnityEngine;

public class Scene158 : MineScene 
{
    private Jerrod m_kJerrod = null;
    private Ladder m_kLadder = null;
    private Floor m_eFloor = Floor.None;

    #region Unity messages
    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);
        m_kJerrod = m_kGameManager.Jerrod;
        // The ladder is built once, with Ground as the floor.
        if (null == m_kLadder)
        {
            m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
            m_eFloor = Floor.Ground;
        }
        // Only a top stop rect is given, and an empty Rect fills the bottom stop slot.
        m_kLadder.initialize(Defines.Scene158.LadderStartTopRect, Defines.Scene158.LadderStartBottomRect, Defines.Scene158.LadderStopTopRect, 
                                                new Rect(), true);
        // For a Yellow spawn, Jerrod starts on the active ladder while m_eFloor stays Ground, so
        // clicks are not blocked during that climb.
        if (PixelCheck.compare(PixelCheck.Yellow, GameData.spawnColor()))
        {
            m_kLadder.IsActive = true;
        }
    }

    protected override void Update()
    {
        // Below HD y -200 requests the Yellow transition, on every frame while the condition
        // holds.
        if(m_kJerrod.getHdPosition().y < -200f)
        {
            m_kGameManager.changeScene(PixelCheck.Yellow);
        }
        
        // Consumes the one-shot FinishedMoving flag and restores Ground, so walkTo accepts clicks
        // again.
        if(m_kLadder.FinishedMoving)
        {
            m_kLadder.FinishedMoving = false;
            m_kLadder.IsActive = false;
            m_eFloor = Floor.Ground;
        }
    }      
    #endregion
     
    #region walk functions
    public override void startEvent(string sEvent)
    {
        if (sEvent == "PickGold3")
        {
            StartCoroutine(pickForGold(3));
        }
        else if (sEvent == "TakeGold3")
        {
            takeGold(3);
        }
        else if (sEvent == "PickGold4")
        {
            StartCoroutine(pickForGold(4));
        }
        else if (sEvent == "TakeGold4")
        {
            takeGold(4);
        }
        else if (sEvent == "PickGold0")
        {
            StartCoroutine(pickForGold(0));
        }
        else if (sEvent == "FoundNothing")
        {
            ParserValues.removeCondition("Nothing");
        }
    }
    
    public override IEnumerator walkTo(Vector2 kMousePosition)
    {
        if (m_eFloor == Floor.Ladder)
        {
            // Clicks are dropped while the Ladder moves Jerrod.
            yield break;           
        }
        
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
        {
            // The ref argument moves kMousePosition to the searched point, which the later start
            // uses.
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);            
        }
        
        if (PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray))
        {
            m_kJerrod.MovementMouse.start(kMousePosition);   
        }
        else if (PixelCheck.compare(kColor, PixelCheck.DarkGray) || PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            // The approach targets the top start rect, so the climb goes downward from Ground.
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene158.LadderStartTopRect.center));  
            // If the path walk stops outside the rect, a direct moveToHd completes the approach.
            if (!Defines.Scene158.LadderStartTopRect.Contains(m_kJerrod.getHdPosition()))
            {
                yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene158.LadderStartTopRect.center));
            }             

            m_kLadder.IsActive = true;
            m_eFloor = Floor.Ladder;
        }
        
        yield return null;        
    }
    #endregion
 
    #region special scene switch
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Only Yellow spawns are fixed, matching the ladder activation in Awake.
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow))
        {
            return true;
        }

        return false;
    }
    
    #endregion
    
    #region GameScene
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Ignores its arguments and always returns the Yellow spawn point.
        return Calculator.HdPixelToUnity(Defines.Scene158.YellowSpawnpoint);
    }
    
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        // Only Yellow arrivals walk to a fixed position.
        if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            return true;
        }
        
        return false;
    }    
    #endregion   
    
    #region helper functions
    private enum Floor
    {
        Ground,
        Ladder,
        None
    }
    #endregion
}
