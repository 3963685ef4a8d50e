/*
 * Runs a mine scene with two ladders: a top one linking the Bottom and Top floors and a bottom one
 * leading off-screen below. walkTo reads the collision color under a click, stores the click, and
 * routes it by color and m_eFloor to a direct walk, a scene-end walk or a ladder coroutine. Each
 * ladder coroutine brings Jerrod to a start rect, activates a Ladder and sets a ladder floor.
 * Update waits for FinishedMoving, derives the new floor from Jerrod's position, resets both
 * ladders and can replay the stored click, while falling below HD y -150 switches the scene via
 * Pink.
 */
using System.Collections;
using UnityEngine;

public class Scene154 : MineScene 
{
    private Jerrod m_kJerrod = null;
    private Ladder m_kLadderTop = null;
    private Ladder m_kLadderBottom = null;
    /// <summary>
    /// Bottom and Top allow walking; on LadderTop, LadderBottom or None every color handler does
    /// nothing, so clicks during a climb are ignored.
    /// </summary>
    private Floor m_eFloor = Floor.None;
    
    /// <summary>
    /// Raw screen point of the last click, kept so the handlers and Update's replay of walkTo use
    /// the same target.
    /// </summary>
    private Vector2 m_kMousePointAtClick = Vector2.zero;
    /// <summary>
    /// Written only by the top-ladder coroutines; Update reads it to decide whether to replay the
    /// stored click once a climb ends.
    /// </summary>
    private bool m_bMoveAfterLadder = false;
    
    #region Unity messages
    protected override void Awake()
    {
        base.Awake();        
        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);

        m_kJerrod = m_kGameManager.Jerrod;
        // Both ladders are created together, so testing the top one is enough; if
        // isSpawnPositionFixed has already built them, the floor it chose is kept.
        if (null == m_kLadderTop)
        {
            m_kLadderTop = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
            m_kLadderBottom = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
            m_eFloor = Floor.Bottom;
        }
        
        // The top ladder gets start and stop rects at both ends, so it can be climbed either way;
        // the bottom ladder has no bottom stop rect, and an empty Rect fills that slot.
        m_kLadderTop.initialize(Defines.Scene154.LadderTopStartTopRect, Defines.Scene154.LadderTopStartBottomRect, 
                                 Defines.Scene154.LadderTopStopTopRect, Defines.Scene154.LadderTopStopBottomRect, false);
        m_kLadderBottom.initialize(Defines.Scene154.LadderBottomStartTopRect, Defines.Scene154.LadderBottomStartBottomRect, 
                                    Defines.Scene154.LadderBottomStopTopRect, new Rect(),
                                    true);        
    }  
     
    protected override void Update()
    {
        // Whichever ladder finished, both are reset; checkFloor must run first, while Jerrod is
        // still where the climb left him.
        if(m_kLadderTop.FinishedMoving || m_kLadderBottom.FinishedMoving)
        {          
            checkFloor();
            m_kLadderTop.IsActive = false;
            m_kLadderTop.FinishedMoving = false;
            m_kLadderBottom.IsActive = false;
            m_kLadderBottom.FinishedMoving = false;

            // With keyboard movement, no queued mouse walk follows the climb.
            if (GameData.keyboardMovement())
            {
                return;
            }
            if (m_bMoveAfterLadder)
            {
                // Example: a White click at HD y 450 from Bottom climbs the top ladder with the
                // flag set; once checkFloor finds Top, this replay sends the click to
                // clickedWhiteTopColor, which now walks straight to the point.
                StartCoroutine(walkTo(m_kMousePointAtClick)); 
            }
        }               
        
        // Below HD y -150 requests the Pink transition, on every frame while the condition holds.
        if(m_kJerrod.getHdPosition().y < -150f)
        {
            m_kGameManager.changeScene(PixelCheck.Pink);
        }
    }
    
    /// <summary>
    /// The top ladder's top stop rect means Top, and its bottom stop rect or the bottom ladder's
    /// top stop rect mean Bottom; outside all three the floor keeps its value, for example
    /// LadderTop.
    /// </summary>
    private void checkFloor()
    {
        if (Defines.Scene154.LadderTopStopTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            m_eFloor = Floor.Top;
        }
        else if (Defines.Scene154.LadderTopStopBottomRect.Contains(m_kJerrod.getHdPosition()) || 
                  Defines.Scene154.LadderBottomStopTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            m_eFloor = Floor.Bottom;
        }
    }
    #endregion

    #region walk functions
    public override void startEvent(string sEvent)
    {
        if (sEvent == "PickGold8")
        {
            StartCoroutine(pickForGold(8));
        }
        else if (sEvent == "TakeGold8")
        {
            takeGold(8);
        }
        else if (sEvent == "PickGold9")
        {
            StartCoroutine(pickForGold(9));
        }
        else if (sEvent == "TakeGold9")
        {
            takeGold(9);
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
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        // Stored before the LightRed correction, so the handlers use the raw click, not the
        // searched point.
        m_kMousePointAtClick = kMousePosition;
        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
        {
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);            
        }
        
        // Colors not listed here match no branch, and the click does nothing.
        if (PixelCheck.compare(kColor, PixelCheck.DarkGray))
        {
            clickedDarkGrayColor();             
        }
        else if (PixelCheck.compare(kColor, PixelCheck.LightGray))
        {           
            clickeLightGrayColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray))
        {            
            clickedWhiteColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Red))
        {
            clickedRedColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.LightBlue))
        {
            clickedLightBlueColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            clickedPinkColor();
        }
        
        yield return null;
    }

    /// <summary>
    /// Starts walkTo without waiting on it, so this coroutine finishes next frame while the routing
    /// runs on its own.
    /// </summary>
    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        StartCoroutine(walkTo(kMousePosition));       
        yield return null;
    }
    #endregion
    
    #region colored correums
    private void clickedDarkGrayColor()
    {
        // DarkGray uses the top ladder in whichever direction leaves the current floor, and no
        // follow-up walk is queued.
        if (m_eFloor == Floor.Top)
        {
            StartCoroutine(goTopLadderDown(false));             
        }
        else if (m_eFloor == Floor.Bottom)
        {
            StartCoroutine(goTopLadderUp(false));             
        }
    }
    
    private void clickeLightGrayColor()
    {
        // From Top, LightGray goes down the top ladder and then replays the click; from Bottom it
        // takes the bottom ladder instead.
        if (m_eFloor == Floor.Top)
        {
            StartCoroutine(goTopLadderDown(true));                                    
        }
        else if (m_eFloor == Floor.Bottom)
        {
            StartCoroutine(goBottomLadderDown());                                    
        }        
    }

    private void clickedWhiteColor()
    {
        // HD y 300 splits the White area between the floors: a click at y 450 counts as top, one
        // at y 200 as bottom.
        if (Calculator.ScreenToHd(m_kMousePointAtClick).y > 300f)
        {
            clickedWhiteTopColor();
        }
        else
        {
            clickedWhiteBottomColor();
        }
    }
    
    private void clickedWhiteTopColor()
    {
        // On the clicked floor Jerrod walks directly; from the other floor he takes the top ladder
        // first and the replayed click then reaches this branch.
        if (m_eFloor == Floor.Top)
        {
            m_kJerrod.MovementMouse.start(m_kMousePointAtClick);            
        }
        else if (m_eFloor == Floor.Bottom)
        {
            StartCoroutine(goTopLadderUp(true));                                                
        }
    }
    
    private void clickedWhiteBottomColor()
    {
        if (m_eFloor == Floor.Top)
        {
            StartCoroutine(goTopLadderDown(true));            
        }
        else if (m_eFloor == Floor.Bottom)
        {
            m_kJerrod.MovementMouse.start(m_kMousePointAtClick);                        
        }
    }
    
    private void clickedRedColor()
    {
        if (m_eFloor == Floor.Top)
        {
            // Red is reached from Top by a scene-end walk; from Bottom the top ladder comes first,
            // and the replay then takes this branch.
            m_kJerrod.MovementMouse.startMoveToSceneEnd(m_kMousePointAtClick);            
        }
        else if (m_eFloor == Floor.Bottom)
        {
            StartCoroutine(goTopLadderUp(true));            
        }        
    }

    private void clickedLightBlueColor()
    {
        // LightBlue mirrors Red: it leaves by a scene-end walk from Bottom and needs the top
        // ladder down from Top.
        if (m_eFloor == Floor.Top)
        {
            StartCoroutine(goTopLadderDown(true));            
        }
        else if (m_eFloor == Floor.Bottom)
        {
            m_kJerrod.MovementMouse.startMoveToSceneEnd(m_kMousePointAtClick);            
        }                
    }
    
    private void clickedPinkColor()
    {
        if (m_eFloor == Floor.Top)
        {
            StartCoroutine(goTopLadderDown(true));            
        }
        else if (m_eFloor == Floor.Bottom)
        {
            // From Bottom, Pink takes the bottom ladder, as LightGray does.
            StartCoroutine(goBottomLadderDown());            
        }        
    }
    #endregion

    #region ladder stuff
    private IEnumerator goTopLadderUp(bool bMoveAfterLadder)
    {    
        // Path walk to the top ladder's bottom start rect; a direct moveToHd covers the case where
        // it ends outside the rect.
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene154.LadderTopStartBottomRect.center)); 
        if (!Defines.Scene154.LadderTopStartBottomRect.Contains(m_kJerrod.getHdPosition()))
        {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene154.LadderTopStartBottomRect.center));
        } 
        
        // Written only once Jerrod stands in the start rect, and activating the ladder afterwards
        // hands control to it.
        m_bMoveAfterLadder = bMoveAfterLadder;
        m_kLadderTop.IsActive = true;
        // LadderTop turns every further click into a no-op until Update derives a floor again.
        m_eFloor = Floor.LadderTop;        
    }
    
    private IEnumerator goTopLadderDown(bool bMoveAfterLadder)
    {
        // Same steps as goTopLadderUp, but it approaches the top ladder's top start rect to climb
        // down.
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene154.LadderTopStartTopRect.center));
        if (!Defines.Scene154.LadderTopStartTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene154.LadderTopStartTopRect.center));
        }          

        m_bMoveAfterLadder = bMoveAfterLadder;
        m_kLadderTop.IsActive = true;
        m_eFloor = Floor.LadderTop;
    }

    private IEnumerator goBottomLadderDown()
    {                   
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene154.LadderBottomStartTopRect.center));
        if (!Defines.Scene154.LadderBottomStartTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene154.LadderBottomStartTopRect.center));
        }

        // m_bMoveAfterLadder is not written here, so Update uses the value the last top-ladder
        // coroutine left.
        m_kLadderBottom.IsActive = true;
        m_eFloor = Floor.LadderBottom;
    }
    #endregion
        
    #region special scene switch
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Builds both ladders on each call, replacing any references already held.
        m_kLadderBottom = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
        m_kLadderTop = new GameObject().AddComponent(typeof(Ladder)) as Ladder;

        // A Pink spawn starts on the active bottom ladder and is fixed; LightBlue and Red only
        // choose the floor and return false.
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Pink))
        {            
            m_eFloor = Floor.LadderBottom;
            m_kLadderBottom.IsActive = true;
            return true;
        }
        else if (PixelCheck.compare(kSpawnColor, PixelCheck.LightBlue))
        {
            m_eFloor = Floor.Bottom;
        }
        else if (PixelCheck.compare(kSpawnColor, PixelCheck.Red))
        {
            m_eFloor = Floor.Top;
        }

        return false;
    }
    
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        // Only a Pink spawn walks to a fixed position.
        if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            return true;
        }

        return false;
    }
    #endregion
    
    #region debug
    public override string debugState()
    {
        // Exposes the current floor for debug display.
        return "Floor: " + m_eFloor;
    }
    #endregion

    #region GameScene
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Ignores its arguments and always returns the Pink spawn point.
        return Calculator.HdPixelToUnity(Defines.Scene154.PinkSpawnpoint);
    }
    #endregion
    
    #region helper functions
    private enum Floor
    {
        Bottom,
        Top,
        LadderTop,
        LadderBottom,
        None
    }
    #endregion
}
