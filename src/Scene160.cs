/*
 * Runs a mine scene with two ladders joined by a ground floor. m_eFloor records whether Jerrod is
 * on the ground or on one of the ladders, and clicks are acted on only from the ground. A click on
 * a ladder color walks him to that ladder's start, activates it and sets the floor. Update sets
 * the floor back to Ground once either ladder reports FinishedMoving. Crossing the HD y limits
 * changes the scene; spawning from yellow or blue starts on the matching ladder.
 */
using UnityEngine;
using System.Collections;

public class Scene160 : MineScene {
    private Jerrod m_kJerrod;

    private Ladder m_kLadderTop;
    private Ladder m_kLadderBottom;

    /// <summary>
    /// Reset to Ground by Update when a ladder finishes. walkTo ignores clicks in every other
    /// state.
    /// </summary>
    private Floor m_eFloor = Floor.None;


    private Vector2 m_kMousePointAtClick = Vector2.zero;

    private enum Floor {
        Ground,
        LadderTop,
        LadderBottom,
        None
    }

    protected override void Awake() {
        base.Awake();

        m_kGameManager.Sound.playSfx("Cave", true, 0.35f);

        m_kJerrod = m_kGameManager.Jerrod;

        // Ladders are created here only if none exist yet; isSpawnPositionFixed also creates them.
        // Both are initialized with the rectangles in every case.
        if(m_kLadderTop == null) {
            m_kLadderTop = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
            m_kLadderBottom = new GameObject().AddComponent(typeof(Ladder)) as Ladder;

            m_eFloor = Floor.Ground;
        }

        // The top ladder gets an empty Rect as its third rectangle and the bottom ladder gets one
        // as its fourth. The last flag also differs between the two.
        m_kLadderTop.initialize(Defines.Scene160.LadderTopStartTopRect, Defines.Scene160.LadderTopStartBottomRect, new Rect(), Defines.Scene160.LadderTopStopBottomRect, false);
        m_kLadderBottom.initialize(Defines.Scene160.LadderBottomStartTopRect, Defines.Scene160.LadderBottomStartBottomRect, Defines.Scene160.LadderBottomStopTopRect, new Rect(), true);
    }

    protected override void Update() {
        // Either ladder finishing deactivates and resets both, and returns Jerrod to the ground.
        if(m_kLadderTop.FinishedMoving || m_kLadderBottom.FinishedMoving) {
            m_eFloor = Floor.Ground;

			m_kLadderTop.IsActive = false;
			m_kLadderTop.FinishedMoving = false;

			m_kLadderBottom.IsActive = false;
			m_kLadderBottom.FinishedMoving = false;
        }
        
        // HD y below -200 leaves through blue and above 1090 through yellow. These match the blue
        // and yellow spawns handled below.
        if(m_kJerrod.getHdPosition().y < -200.0f) {
			 m_kGameManager.changeScene(PixelCheck.Blue);		
		} else if(m_kJerrod.getHdPosition().y > 1090.0f) {
			m_kGameManager.changeScene(PixelCheck.Yellow);
		}
	}

    public override IEnumerator walkTo(Vector2 kMousePosition) {
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);

        // Stored before searchSceneColor can change kMousePosition through its ref parameter.
        m_kMousePointAtClick = kMousePosition;

        // On a light red collision pixel, a nearby scene color is searched for, and the click
        // point may move to it.
        if(PixelCheck.compare(kColor, PixelCheck.LightRed)) {
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }

        if(m_eFloor != Floor.Ground) {
            yield break;
        }

        // Dark gray or yellow leads up the top ladder, and light gray or blue down the bottom
        // ladder. White is a plain walk; any other color does nothing.
        if(PixelCheck.compare(kColor, PixelCheck.DarkGray) || PixelCheck.compare(kColor, PixelCheck.Yellow)) {
            StartCoroutine(goTopLadderUp());
        } else if(PixelCheck.compare(kColor, PixelCheck.LightGray) || PixelCheck.compare(kColor, PixelCheck.Blue)) {
            StartCoroutine(goBottomLadderDown());
        } else if(PixelCheck.compare(kColor, PixelCheck.White)) {
            m_kJerrod.MovementMouse.start(kMousePosition);
        }

        yield return null;
    }

    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition) {
        // Scene-end clicks are handled exactly like normal clicks.
        StartCoroutine(walkTo(kMousePosition));

        yield return null;
    }

    /// <summary>
    /// After the mouse walk, a direct move to the rectangle center follows only if Jerrod ended
    /// outside it. The ladder is activated only after that.
    /// </summary>
    private IEnumerator goTopLadderUp() {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene160.LadderTopStartBottomRect.center));
        
        if(!Defines.Scene160.LadderTopStartBottomRect.Contains(m_kJerrod.getHdPosition())) {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene160.LadderTopStartBottomRect.center));
        }
        
        m_kLadderTop.IsActive = true;

        m_eFloor = Floor.LadderTop;
    }

    private IEnumerator goBottomLadderDown() {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene160.LadderBottomStartTopRect.center));
        
        if(!Defines.Scene160.LadderBottomStartTopRect.Contains(m_kJerrod.getHdPosition())) {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene160.LadderBottomStartTopRect.center));
        }

        m_kLadderBottom.IsActive = true;

        m_eFloor = Floor.LadderBottom;
    }
    
    public override void startEvent(string sEvent) {
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition) {
        // Every color counts as a fixed walk target, and the target is never changed.
        return true;
    }

    /// <summary>
    /// Creates fresh ladders and, for yellow or blue, puts Jerrod on the matching ladder. Every
    /// other color leaves the floor unchanged. Always returns true.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor) {
        m_kLadderBottom = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
        m_kLadderTop = new GameObject().AddComponent(typeof(Ladder)) as Ladder;

        if(PixelCheck.compare(kSpawnColor, PixelCheck.Yellow)) {
            m_eFloor = Floor.LadderTop;
            
            m_kLadderTop.IsActive = true;
        } else if(PixelCheck.compare(kSpawnColor, PixelCheck.Blue)) {
            m_eFloor = Floor.LadderBottom;
            
            m_kLadderBottom.IsActive = true;
        }
        
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent) {
        // Yellow spawns at YellowSpawnpoint; every other color uses BlueSpawnpoint.
        if(PixelCheck.compare(kColor, PixelCheck.Yellow)) {
            return Calculator.HdPixelToUnity(Defines.Scene160.YellowSpawnpoint);
        }
        
        return Calculator.HdPixelToUnity(Defines.Scene160.BlueSpawnpoint);
    }
}
