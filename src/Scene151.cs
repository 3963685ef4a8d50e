/*
 * Runs a mine room with an upward ladder and gold digging. The ladder is set up as in Scene148:
 * dark-gray clicks start the climb and white or gray clicks walk, both only from the ground.
 * Update leaves through the yellow exit once HD y exceeds 1090. Gold events hand an index to
 * pickForGold or takeGold from MineScene. When isSpawnPositionFixed runs before Awake it creates
 * the ladder and sets Floor, and Awake then keeps both.
 */
using UnityEngine;
using System.Collections;

public class Scene151 : MineScene
{
    private enum Floor { Ground, Ladder, None }

    private Ladder m_kLadder;
    private Floor m_eFloor = Floor.None;
    private Vector2 m_kMousePointAtClick = Vector2.zero;


    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, .35f);
        if (m_kLadder == null) {
            m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
            // Floor is set to Ground only together with a new ladder, so a floor chosen by
            // isSpawnPositionFixed survives.
            m_eFloor = Floor.Ground;
        }
        m_kLadder.initialize(Defines.Scene151.LadderStartTopRect, Defines.Scene151.LadderStartBottomRect, new Rect(), Defines.Scene151.LadderStopBottomRect, false);
    }

    protected override void Update()
    {
        // Same end-of-climb reset as in Scene148.
        if (m_kLadder.FinishedMoving)
        {
            m_eFloor = Floor.Ground;
            m_kLadder.IsActive = false;
            m_kLadder.FinishedMoving = false;
        }
        // Checked every frame, so the exit needs no click; yellow is stored as the spawn colour
        // before the change, as in Scene149.
        if (m_kPlayer.getHdPosition().y > 1090f) {
		    GameData.spawnColor(PixelCheck.Yellow);
		    m_kGameManager.changeScene(PixelCheck.Yellow);
	    }
    }

    public override System.Collections.IEnumerator walkTo(Vector2 kMousePosition)
    {
        // Ends coroutines started earlier on this component, such as an unfinished goLadderUp walk
        // or a pickForGold, so the new click replaces them.
        StopAllCoroutines();
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        m_kMousePointAtClick = kMousePosition;

        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
        {
            kColor = m_kPlayer.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }
        if (PixelCheck.compare(kColor, PixelCheck.DarkGray)) {
            clickedDarkGrayColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray)) {
            clickedWhiteColor();
        }
        yield return null;
    }

    private void clickedDarkGrayColor()
    {
        if (m_eFloor == Floor.Ground)
        {
            StartCoroutine(goLadderUp());
        }
        else if (m_eFloor == Floor.Ladder)
        { 
               
        }
    }

    private void clickedWhiteColor()
    {
        if (m_eFloor == Floor.Ground)
        {
            m_kPlayer.MovementMouse.start(m_kMousePointAtClick);
        }
        else if (m_eFloor == Floor.Ladder)
        {

        }
    }

    private System.Collections.IEnumerator goLadderUp()
    {
        // Same steps as Scene148's goLadderUp, using this room's bottom rectangle.
        yield return StartCoroutine(m_kPlayer.MovementMouse.startHd(Defines.Scene151.LadderStartBottomRect.center));
        if (!Defines.Scene151.LadderStartBottomRect.Contains(m_kPlayer.getHdPosition()))
        {
            yield return StartCoroutine(m_kPlayer.Movement.moveToHd(Defines.Scene151.LadderStartBottomRect.center));
        }
        m_kLadder.IsActive = true;
        m_eFloor = Floor.Ladder;
    }

    public override void startEvent(string sEvent)
    {
        // The number in each event name is the gold index passed on; PickGold0 digs with index 0
        // and has no matching TakeGold event here.
        if (sEvent == "PickGold10") {
            StartCoroutine(pickForGold(10));
        }
        else if (sEvent == "TakeGold10") {
            takeGold(10);
        }
        else if (sEvent == "PickGold11") {
            StartCoroutine(pickForGold(11));
        }
        else if (sEvent == "TakeGold11") {
            takeGold(11);
        }
        else if (sEvent == "PickGold0") {            
            StartCoroutine(pickForGold(0));
        }
        else if (sEvent == "FoundNothing") {                  
            ParserValues.removeCondition("Nothing");					
	    }
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // A new ladder is created on every call; yellow puts the player on it, and every other
        // colour on the ground.
        m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow)) {
            m_eFloor = Floor.Ladder;
            m_kLadder.IsActive = true;
            return true;
        }
        else {
            m_eFloor = Floor.Ground;
            return false;
        }        
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        // Yellow counts as a fixed walk target, and kTargetPosition stays as passed.
        if (PixelCheck.compare(kColor, PixelCheck.Yellow)) {

            return true;
        }

        return false;
    }


    public override string debugState()
    {
        return "Floor: " + m_eFloor; 
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene151.YellowSpawnpoint);
    }
}
