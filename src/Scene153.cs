/*
 * Runs a mine scene with one ladder. Clicks on White or Gray move Jerrod directly, while DarkGray
 * or Yellow clicks walk him to the ladder's bottom start rect and hand control to the Ladder.
 * m_eFloor is shared by walkTo, Update and isSpawnPositionFixed: while it is Ladder, walks are
 * blocked, and Update returns it to Ground once the ladder reports FinishedMoving. Climbing above
 * HD y 1080 switches the scene via Yellow, and gold events go to the MineScene pick and take
 * helpers.
 */
using System.Collections;
using UnityEngine;

public class Scene153 : MineScene 
{
    private Jerrod m_kJerrod = null;
    private Ladder m_kLadder = null;
    /// <summary>
    /// Starts as None, and walkTo tests only for Ladder, so None and Ground both let clicks
    /// through.
    /// </summary>
    private Floor m_eFloor = Floor.None;

    #region Unity messages
    protected override void Awake()
    {
        base.Awake();

        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);
        m_kJerrod = m_kGameManager.Jerrod;
        // Skipped when isSpawnPositionFixed has already built the ladder for a Yellow spawn, so
        // the Floor.Ladder it set there is kept.
        if (null == m_kLadder)
        {
            m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
            m_eFloor = Floor.Ground;
        }
        // Runs on every Awake, whichever path created the ladder; only a bottom stop rect is
        // given, and an empty Rect fills the top stop slot.
        m_kLadder.initialize(Defines.Scene153.LadderStartTopRect, Defines.Scene153.LadderStartBottomRect, new Rect(), 
                                                Defines.Scene153.LadderStopBottomRect, true);
    }

    protected override void Update()
    {
        // Above HD y 1080 requests the Yellow transition, on every frame while the condition
        // holds.
        if(m_kJerrod.getHdPosition().y > 1080f)
        {
            m_kGameManager.changeScene(PixelCheck.Yellow);
        }

        // FinishedMoving is a one-shot flag consumed here; clearing it, deactivating the ladder
        // and restoring Ground re-enables walkTo.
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
        if (sEvent == "PickGold14")
        {
            StartCoroutine(pickForGold(14));
        }
        else if (sEvent == "TakeGold14")
        {
            takeGold(14);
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
        // Clicks are dropped during a climb, since the Ladder moves Jerrod then.
        if (m_eFloor == Floor.Ladder)
        {
            yield break;           
        }
        
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        // A LightRed hit is swapped for a nearby scene color, and the ref argument also moves
        // kMousePosition, so the later start uses the corrected point.
        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
        {
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);            
        }
        
        if (PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray))
        {
            m_kJerrod.MovementMouse.start(kMousePosition);   
        }
        else if (PixelCheck.compare(kColor, PixelCheck.DarkGray) || PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            // Path walk toward the bottom start rect's center; if it stops outside the rect, a
            // direct moveToHd completes the approach before the ladder takes over.
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene153.LadderStartBottomRect.center)); 
            if (!Defines.Scene153.LadderStartBottomRect.Contains(m_kJerrod.getHdPosition()))
            {
                yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene153.LadderStartBottomRect.center));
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
        // Only a Yellow spawn is fixed, and it places Jerrod on an active ladder.
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow))
        {
            if (null == m_kLadder)
            {
                m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
                m_eFloor = Floor.Ladder;
            }
            m_kLadder.IsActive = true;
            return true;
        }

        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Ignores both arguments; the Yellow spawn point is the only fixed one here.
        return Calculator.HdPixelToUnity(Defines.Scene153.YellowSpawnpoint);
    }
    
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return true;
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
