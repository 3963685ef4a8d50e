/*
 * Runs the ladder shaft between two rooms. Awake activates a ladder with no stop rectangles and
 * sets the Scene150 condition, and Update leaves through the blue exit when the player reaches
 * ChangeBlueSceneRect. Dropping the pick pauses the ladder while its message shows and sets
 * PickIn148 for Scene148. The spawn and walking checks return true unconditionally, and
 * moveToSceneEnd does nothing.
 */
using System.Collections;
using UnityEngine;

public class Scene150 : Scene
{
    Ladder m_kLadder;
    Jerrod m_kJerrod;

    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.Sound.playSfx("Cave", true, .25f);
        m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
        m_kLadder.initialize(Defines.Scene150.LadderStartTopRect, Defines.Scene150.LadderStartBottomRect, new Rect(), new Rect(), false);
        m_kLadder.IsActive = true;
        m_kJerrod = m_kGameManager.Jerrod;
        ParserValues.addCondition("Scene150");
    }

    protected override void Update()
    {
        base.Update();
        if (Defines.Scene150.ChangeBlueSceneRect.Contains(m_kJerrod.getHdPosition())) {
            m_kGameManager.changeScene(PixelCheck.Blue);
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "DropPick") {
            // Started before the item is dropped, so the ladder is already paused when the drop
            // message appears.
            StartCoroutine(pauseLadder());
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.dropItem(Defines.Items.PickId);
            // As a city condition this is read by Scene148.Awake to show the dropped pick there.
            ParserValues.addCityCondition("PickIn148");
        }
        else if (sEvent == "!Lit") {
            GameData.Lit = Lit.None;
            m_kGameManager.Sound.playSfx("UnlitLantern", false, 0.25f);
        }
    }

    private System.Collections.IEnumerator pauseLadder()
    {
        // The ladder stays paused until the message box is hidden, checked at the end of each
        // frame.
        m_kLadder.Pause = true;
	    while (m_kGameManager.MessageHandler.IsVisible) {
	        yield return new WaitForEndOfFrame();
	    }
        m_kLadder.Pause = false;
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    public override void change()
    {
        // Scene148.Awake removes AfterScene150 again; the conditions change before base.change,
        // and the player is stopped and set idle afterwards.
        ParserValues.addCityCondition("AfterScene150");
        ParserValues.removeCityCondition("AfterScene145");
        base.change();
        m_kJerrod.Animation.startIdleAnimation();
        m_kJerrod.stopMovement();
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Blue arrivals use BlueSpawnpoint; any other colour uses PinkSpawnpoint.
        if (PixelCheck.compare(PixelCheck.Blue, kColor)) {
            return Calculator.HdPixelToUnity(Defines.Scene150.BlueSpawnpoint);
        }
        else {
            return Calculator.HdPixelToUnity(Defines.Scene150.PinkSpawnpoint);
        }
    }

    public override System.Collections.IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        yield break;
    }

    public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
    {
        return true;
    }
}
