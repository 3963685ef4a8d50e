/*
 * Runs a one-ladder mine scene with a looping pickaxe sound and gold-picking events. As in the
 * two-ladder scene, m_eFloor blocks clicks while Jerrod is on the ladder, and Update returns him
 * to the ground once the ladder reports FinishedMoving. Crossing HD y 1090 leaves through blue,
 * and a blue spawn starts on the ladder. startEvent maps parser events to picking, taking gold and
 * clearing conditions.
 */
using UnityEngine;
using System.Collections;

public class Scene161 : MineScene {

    private Ladder m_kLadder;

    private Floor m_eFloor = Floor.None;

    private enum Floor {
        Ground,
        Ladder,
        None
    }

    protected override void Awake() {
        base.Awake();

        // Cleared again when the "StartMessage" event arrives in startEvent.
        ParserValues.addCondition("StartMessage");

        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);

        m_kPlayer = m_kGameManager.Jerrod;

        if(m_kLadder == null) {
            m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;

            m_eFloor = Floor.Ground;
        }

        m_kLadder.initialize(Defines.Scene161.LadderStartTopRect, Defines.Scene161.LadderStartBottomRect, new Rect(), Defines.Scene161.LadderStopBottomRect, false);

        // Started by name. In Unity, only coroutines started this way can be stopped with
        // StopCoroutine using that name.
        StartCoroutine("pickSound");
    }

    /// <summary>
    /// One cycle plays "Picking" twice, with waits of 0.6, 1.0 and 0.6 seconds, so at least 2.2
    /// seconds pass per cycle. After each wait it also waits for the game state to be running, then
    /// starts itself again by name.
    /// </summary>
    private IEnumerator pickSound() {
        yield return new WaitForSeconds(0.6f);

        yield return StartCoroutine(waitForGamestateRunning());

        m_kGameManager.Sound.playSfx("Picking", false, 0.15f);

        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(waitForGamestateRunning());

        m_kGameManager.Sound.playSfx("Picking", false, 0.15f);

        yield return new WaitForSeconds(0.6f);
        
        yield return StartCoroutine(waitForGamestateRunning());

        StartCoroutine("pickSound");
    }

    protected override void Update() {
        if(m_kLadder.FinishedMoving) {
            m_kLadder.FinishedMoving = false;
            m_kLadder.IsActive = false;
            m_eFloor = Floor.Ground;
        }

        // Only the upper edge is an exit here; it leads to blue.
        if(m_kPlayer.getHdPosition().y > 1090.0f) {
            m_kGameManager.changeScene(PixelCheck.Blue);
        }
    }

    public override IEnumerator walkTo(Vector2 kMousePosition) {
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);

        if(PixelCheck.compare(kColor, PixelCheck.LightRed)) {
            kColor = m_kPlayer.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }

        if(m_eFloor != Floor.Ground) {
            yield break;
        }

        // Dark gray or blue leads up the ladder, and red walks to the scene end. White or gray is
        // a plain walk; any other color does nothing.
        if(PixelCheck.compare(kColor, PixelCheck.DarkGray) || PixelCheck.compare(kColor, PixelCheck.Blue)) {
            StartCoroutine(goLadderUp());
        } else if(PixelCheck.compare(kColor, PixelCheck.Red)) {
            m_kPlayer.MovementMouse.startMoveToSceneEnd(kMousePosition);
        } else if(PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray)) {
            m_kPlayer.MovementMouse.start(kMousePosition);
        }

        yield return null;
    }

    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition) {
        StartCoroutine(walkTo(kMousePosition));

        yield return null;
    }

    /// <summary>
    /// If the mouse walk ends outside LadderStartBottomRect, a direct move to its center follows
    /// before the ladder is activated.
    /// </summary>
    private IEnumerator goLadderUp() {
        yield return StartCoroutine(m_kPlayer.MovementMouse.startHd(Defines.Scene161.LadderStartBottomRect.center));
        
        if(!Defines.Scene161.LadderStartBottomRect.Contains(m_kPlayer.getHdPosition())) {
            yield return StartCoroutine(m_kPlayer.Movement.moveToHd(Defines.Scene161.LadderStartBottomRect.center));
        }

        m_kLadder.IsActive = true;

        m_eFloor = Floor.Ladder;
    }

    /// <summary>
    /// Creates a new ladder every time. A blue spawn starts on the ladder and returns true; any
    /// other color starts on the ground and returns false.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor) {
        m_kLadder = new GameObject().AddComponent<Ladder>();

        if(PixelCheck.compare(kSpawnColor, PixelCheck.Blue)) {
            m_eFloor = Floor.Ladder;

            m_kLadder.IsActive = true;

            return true;
        } else {
            m_eFloor = Floor.Ground;
        }

        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent) {
        // Every spawn color gives BlueSpawnpoint.
        return Calculator.HdPixelToUnity(Defines.Scene161.BlueSpawnpoint);
    }
    
    public override void startEvent(string sEvent) {
        // The gold events pass the number from their name (16, 17 or 0) to pickForGold or
        // takeGold. "FoundNothing" clears the "Nothing" condition.
        if(sEvent == "PickGold16") {
            StartCoroutine(pickForGold(16));
        } else if(sEvent == "TakeGold16") {
            takeGold(16);
        } else if(sEvent == "PickGold17") {
            StartCoroutine(pickForGold(17));
        } else if(sEvent == "TakeGold17") {
            takeGold(17);
        } else if(sEvent == "PickGold0") {
            StartCoroutine(pickForGold(0));
        } else if(sEvent == "FoundNothing") {
            ParserValues.removeCondition("Nothing");
        } else if(sEvent == "StartMessage") {
            ParserValues.removeCondition("StartMessage");
        }
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition) {
        // Only blue is a fixed walk target, and the target position is left unchanged.
        if(PixelCheck.compare(kColor, PixelCheck.Blue)) {
            return true;
        }

        return false;
    }
}
