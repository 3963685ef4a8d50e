/*
 * Runs a mine room whose ladder leads down. Awake gives the player a torch if none is attached and
 * sets the ladder up for a downward climb, and Update leaves through the yellow exit once the
 * player's HD y falls below -200. A dark-gray click walks to the ladder top and starts the climb
 * and a white click walks, but both act only while Floor is Ground. isSpawnPositionFixed sets
 * Floor and builds a fresh ladder; the remaining overrides keep the base behaviour or do nothing.
 */
using System.Collections;
using UnityEngine;

public class Scene149 : Scene
{

    private enum Floor { Ground, Ladder, None }

    private Jerrod m_kJerrod;
    private Ladder m_kLadder;
    /// <summary>
    /// Stays None until isSpawnPositionFixed or a finished climb sets it, and while it is None
    /// every click is ignored.
    /// </summary>
    private Floor m_eFloor = Floor.None;
    private Vector2 m_kMousePointAtClick = Vector2.zero;

    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, .35f);
        m_kJerrod = m_kGameManager.Jerrod;
        if (m_kLadder == null) {
            m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
        }
        
        // A torch that already exists keeps its state; a new one is lit only under the Lit
        // condition.
        Torchlight kTorchlight = m_kJerrod.GetComponent<Torchlight>();
        if (kTorchlight == null) {
            kTorchlight = (Torchlight)m_kJerrod.gameObject.AddComponent(typeof(Torchlight));
            if (ParserValues.getCondition("Lit"))
                kTorchlight.IsActive = true;
        }
        // The third rectangle, the top stop, together with true sets this ladder up as the
        // descending kind, as in Scene152.
        m_kLadder.initialize(Defines.Scene149.LadderStartTopRect, Defines.Scene149.LadderStartBottomRect, Defines.Scene149.LadderStopTopRect, new Rect(), true);
    }

    protected override void Update() 
    {
        base.Update ();
        if (m_kLadder.FinishedMoving)
        {
            m_eFloor = Floor.Ground;
            m_kLadder.IsActive = false;
            m_kLadder.FinishedMoving = false;
        }
	if (m_kJerrod.getHdPosition().y < -200f) {
		// Yellow is stored as the spawn colour before the change, matching the colour passed to
		// changeScene.
		GameData.spawnColor(PixelCheck.Yellow);
		m_kGameManager.changeScene(PixelCheck.Yellow);
	}
    }

    public override System.Collections.IEnumerator walkTo(Vector2 kMousePosition)
    {
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        m_kMousePointAtClick = kMousePosition;

        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
        {
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }
        
        if (PixelCheck.compare(kColor, PixelCheck.DarkGray)) {
            clickedDarkGrayColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.White)) {
            clickedWhiteColor();
        }
        yield return null;
    }

    private void clickedDarkGrayColor()
    {
        if (m_eFloor == Floor.Ground)
        {
            StartCoroutine(goLadderDown());
        }
        else if (m_eFloor == Floor.Ladder)
        {

        }
    }

    private void clickedWhiteColor()
    {
        if (m_eFloor == Floor.Ground)
        {
            m_kJerrod.MovementMouse.start(m_kMousePointAtClick);
        }
        else if (m_eFloor == Floor.Ladder)
        {

        }
    }

    private System.Collections.IEnumerator goLadderDown()
    {
        // Mirrors Scene148's goLadderUp with the top rectangle: a mouse walk, a straight move if
        // still outside, then the ladder is switched on.
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene149.LadderStartTopRect.center));
        if (!Defines.Scene149.LadderStartTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene149.LadderStartTopRect.center));
        }
        m_kLadder.IsActive = true;
        m_eFloor = Floor.Ladder;
    }

    public override void startEvent(string sEvent)
    {

    }
    public override void useItemWith(string sItem, string sObject)
    {

    }
    public override void use(string sCommand)
    {

    }
    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        // A yellow colour counts as a fixed walk target, and kTargetPosition is left untouched.
        if (PixelCheck.compare(kColor, PixelCheck.Yellow)) {

            return true;
        }

        return false;
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Replaces m_kLadder with a new object on each call, whereas Awake creates one only when
        // the field is empty.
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

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Every spawn colour uses the yellow spawn point.
        return Calculator.HdPixelToUnity(Defines.Scene149.YellowSpawnpoint);
    }

}
