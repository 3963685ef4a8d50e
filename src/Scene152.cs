/*
 * Runs a mine room with a downward ladder and gold digging. Awake sets the ladder up like
 * Scene149's and switches it on when the stored spawn colour is yellow. Update leaves through the
 * yellow exit below HD y -200 and resets Floor when the climb ends. walkTo handles clicks inline:
 * none while on the ladder, walking on white or gray, and on dark gray or yellow a walk to the
 * ladder top followed by the climb. Gold events pass their index to MineScene's digging methods.
 */
using System.Collections;
using UnityEngine;
public class Scene152 : MineScene
{
    private enum Floor { Ground, Ladder, None }

    private Jerrod m_kJerrod;
    private Ladder m_kLadder;
    private Floor m_eFloor = Floor.None;
    
    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, .35f);
        m_kJerrod = m_kGameManager.Jerrod;
        if (m_kLadder == null) {
            m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
            // Only Awake creates the ladder in this class, so Floor starts as Ground here even
            // when a yellow arrival switches the ladder on below.
            m_eFloor = Floor.Ground;
        }
        m_kLadder.initialize(Defines.Scene152.LadderStartTopRect, Defines.Scene152.LadderStartBottomRect, Defines.Scene152.LadderStopTopRect, new Rect(), true);
        // Reads the spawn colour stored earlier, for example by Scene151's Update, so a yellow
        // arrival starts on the running ladder.
        if (PixelCheck.compare(GameData.spawnColor(), PixelCheck.Yellow)) {
            m_kLadder.IsActive = true;
        }
    }

    protected override void Update() 
    {
        if (m_kJerrod.getHdPosition().y < -200f) {
            m_kGameManager.changeScene(PixelCheck.Yellow);
        }
        if (m_kLadder.FinishedMoving) {
            m_kLadder.FinishedMoving = false;
            m_kLadder.IsActive = false;
            m_eFloor = Floor.Ground;
        }
    }

    public override System.Collections.IEnumerator walkTo(Vector2 kMousePosition)
    {
        // While on the ladder every click is dropped until the end-of-climb reset in Update sets
        // Ground.
        if (m_eFloor == Floor.Ladder) {
            yield break;
        }
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        if (PixelCheck.compare(kColor, PixelCheck.LightRed)) {
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }

        if (PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray)) {
            // Walks to kMousePosition as possibly adjusted by searchSceneColor, not to a
            // separately stored click point as Scene151 does.
            m_kJerrod.MovementMouse.start(kMousePosition);
        }
        else if (PixelCheck.compare(kColor, PixelCheck.DarkGray) || PixelCheck.compare(kColor, PixelCheck.Yellow)) {
            // Walks to the top rectangle's centre, moves straight there if still outside, and only
            // then turns the ladder on and sets Floor to Ladder.
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene152.LadderStartTopRect.center));
            if (!Defines.Scene152.LadderStartTopRect.Contains(m_kJerrod.getHdPosition())) {
                yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene152.LadderStartTopRect.center));
            }
            m_kLadder.IsActive = true;
            m_eFloor = Floor.Ladder;
        }
        yield return null;
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Only yellow fixes the spawn; Floor is left as Awake set it.
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow)) {
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene152.YellowSpawnpoint);
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Yellow)) {

            return true;
        }
        return false;
    }


    public override void startEvent(string sEvent)
    {
        // Indices 12 and 13 belong to this room; PickGold0 digs with index 0, and FoundNothing
        // clears the Nothing condition.
        if (sEvent == "PickGold12")
        {
            StartCoroutine(pickForGold(12));
        }
        else if (sEvent == "TakeGold12")
        {
            takeGold(12);
        }
        else if (sEvent == "PickGold13")
        {
            StartCoroutine(pickForGold(13));
        }
        else if (sEvent == "TakeGold13")
        {
            takeGold(13);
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
}
