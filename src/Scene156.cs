/*
 * Runs a mine scene with one ladder and a pick to collect. Jerrod arrives on the active ladder,
 * and Update returns the floor to Ground when the ladder reports FinishedMoving; walkTo then sends
 * DarkGray or Yellow clicks to the ladder's bottom start rect and reactivates it. The pick is
 * present only while the inventory lacks it: use forwards a parser command, and the TakePick event
 * adds the item and removes the pick layer after a delay. Above HD y 1090 the scene switches via
 * Yellow.
 */
using System.Collections;
using UnityEngine;

public class Scene156 : MineScene 
{
    /// <summary>
    /// Assigned outside this class, and registered as a use object in Awake only while the player
    /// lacks the pick.
    /// </summary>
    public UseObject m_kPick = null;        
    
    private Jerrod m_kJerrod = null;
    private Ladder m_kLadder = null;
    private Floor m_eFloor = Floor.None;
    
    #region Unity messages
    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);
        m_kJerrod = m_kGameManager.Jerrod;
        // Ground even though the ladder starts active, so walkTo accepts clicks during the arrival
        // climb.
        m_eFloor = Floor.Ground;
        m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
        m_kLadder.IsActive = true;
        m_kLadder.initialize(Defines.Scene156.LadderStartTopRect, Defines.Scene156.LadderStartBottomRect, 
                                                new Rect(), Defines.Scene156.LadderStopBottomRect,
                                                false);        
        
        // Inventory check by item name: if the pick is owned, its layer is removed and the object
        // is never registered.
        if(ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.PickId]))
        {
            destroyLayer("pick");
        }
        else
        {
            m_akUseObjects.Add(m_kPick);
        }
    }

    protected override void Update()
    {
        if(m_kJerrod.getHdPosition().y > 1090f)
        {
            m_kGameManager.changeScene(PixelCheck.Yellow);
        }
        
		
        if(m_kLadder.FinishedMoving)
        {
            m_kLadder.FinishedMoving = false;
            m_kLadder.IsActive = false;
            m_eFloor = Floor.Ground;
        }
    }  
    #endregion
    
    #region use
    public override void use(string sCommand)
    {        
        if (sCommand == "pick")
        {
            // The use is routed through the parser as a text command rather than handled here.
            m_kGameManager.ParserInput.parse("acquire pick");
        }
    }

    #endregion
		
    #region walk functions
    public override void startEvent(string sEvent)
    {
        if (sEvent == "PickGold15")
        {
            StartCoroutine(pickForGold(15));
        }
        else if (sEvent == "TakeGold15")
        {
            takeGold(15);
        }
        else if (sEvent == "PickGold0")
        {
            StartCoroutine(pickForGold(0));
        }
        else if (sEvent == "FoundNothing")
        {
            ParserValues.removeCondition("Nothing");
        }
        else if (sEvent == "TakePick")
        {
            // The item is added at once; takePick only handles the delayed sound and removal of
            // the pick.
            m_kJerrod.Animation.start("TakeGround", false);              
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.PickId, 1);
            StartCoroutine(takePick());
        }
    }
    
    private IEnumerator takePick()
    {
        // The pick stays visible for one second after the TakeGround animation starts.
        yield return new WaitForSeconds(1.0f);
        m_kGameManager.Sound.playSfx("TakeMinePick", false, 0.25f);            
        destroyLayer("pick");
        // Deactivated along with its layer, so the taken pick is not offered again.
        m_kPick.IsActive = false;   
    }
    
    public override IEnumerator walkTo(Vector2 kMousePosition)
    {
        // Clicks are dropped while the Ladder moves Jerrod.
        if (m_eFloor == Floor.Ladder)
        {
            yield break;           
        }
        
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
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
            // Approaches the bottom start rect, falling back to a direct moveToHd if the path walk
            // stops outside it, before activating the ladder.
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene156.LadderStartBottomRect.center)); 
            if (!Defines.Scene156.LadderStartBottomRect.Contains(m_kJerrod.getHdPosition()))
            {
                yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene156.LadderStartBottomRect.center));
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
        return true;
    }
    
    #endregion
    
    #region GameScene
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene156.YellowSpawnpoint);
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
