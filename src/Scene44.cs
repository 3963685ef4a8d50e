/*
 * Runs a two-level scene in which the player character moves between a middle floor and a top
 * floor by a ladder. Clicks on the collision mask are routed by their color and the current floor,
 * either to a direct walk or to a ladder climb first. m_eFloor tracks the level, and Update polls
 * the Ladder component. Once the ladder reports FinishedMoving, Update resolves the new floor from
 * the stop rectangles and resumes the deferred action: taking the string, walking to the clicked
 * point, or reaching an NPC. startEvent handles the parser events for the bible, the string, the
 * storm autosave and the fly-away death sequence, and the floor is saved and restored as one
 * string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene44 : Scene
{
    /// <summary>
    /// Pickup that is registered in m_akUseObjects only while a storm condition holds and the
    /// string is not yet owned; it is destroyed once taken.
    /// </summary>
    public UseObject m_kString = null;

    /// <summary>
    /// Ladder marks the in-between state while a climb runs, and the click, speak and take handlers
    /// do nothing in it; None only lasts until Awake picks a default.
    /// </summary>
    private enum Floor
    {
        Top,
        Middle,
        Ladder,
        None
    };

    /// <summary>
    /// NPC to walk to once a climb ends; Update reads it after the ladder finishes, and walkTo
    /// resets it on every click.
    /// </summary>
    private enum SpeakToNpc
    {
        BibleMan,
        YoungMan3,
        YoungMan4,
        Sleeping,
        None
    };

    private Floor m_eFloor = Floor.None;
    private SpeakToNpc m_eSpeakToNpc = SpeakToNpc.None;
    private Ladder m_kLadder = null;
    /// <summary>
    /// Last click target, possibly moved by searchSceneColor; replayed through walkTo after a climb
    /// when m_bMoveAfterLadder is set.
    /// </summary>
    private Vector2 m_kMousePositionAtClick;
    private bool m_bMoveAfterLadder = false;
    private bool m_bTakeString = false;
    private Jerrod m_kJerrod = null;
    
	protected override void Awake () 
    {
        base.Awake();

        // A floor already set before Awake runs is kept; otherwise the scene starts on the middle
        // floor.
        if (m_eFloor == Floor.None) 
        {
            m_eFloor = Floor.Middle;
        }

        m_eSpeakToNpc = SpeakToNpc.None;
        m_kJerrod = m_kGameManager.Jerrod;

        if (ParserValues.getCondition("StartStorm")) 
        {
            Tools.lookDown(m_kGameManager.Jerrod.Transform);
            Timings.StormTimer.start();
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(Defines.Scene44.JerrodStormPosition));
            ParserValues.addCondition("StormMessage");

            ItemHandler kItemHandler = new ItemHandler();

            // Adding the negated balance zeroes it, e.g. 30 + (-30) = 0.
            GameData.addMoney(-GameData.money());

            // The two keep-lists differ only in item 8, which survives only when the flake and the
            // letter are not both held.
            if (kItemHandler.hasItem(Defines.Items.FlakeId) && kItemHandler.hasItem(Defines.Items.LetterId)) 
            {
                kItemHandler.removeAllExcept(new int[] {6, 4, 7, 9, 28});
            }
            else 
            {
                kItemHandler.removeAllExcept(new int[] {6, 4, 7, 8, 9, 28});
            }
        }

        // The ladder is created at runtime and initialized with the start and stop rectangles for
        // both ends; Update and checkFloor rely on the same rectangles.
        m_kLadder = new GameObject().AddComponent(typeof(Ladder)) as Ladder;
        m_kLadder.initialize(Defines.Scene44.LadderStartTopRect, Defines.Scene44.LadderStartBottomRect,
                             Defines.Scene44.LadderStopTopRect, Defines.Scene44.LadderStopBottomRect, true);

        // The string is offered only in Storm or AfterStorm and only if its name is not already in
        // the item list; otherwise its hint is hidden.
        if ((ParserValues.getCondition("Storm") || ParserValues.getCondition("AfterStorm")) &&
            !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StringId]))
        {
            m_akUseObjects.Add(m_kString);
        }
        else 
        {
            Tools.findGameObject<ItemHint>("String_Bed").IsVisible = false;
        }

        if (ParserValues.getCondition("Storm")) 
        {
            m_kGameManager.Sound.playMusic("StormWaves", 0.25f, true);
        }
        else 
        {
            m_kGameManager.Sound.playMusic("Wind_Harbor", 0.25f, true);
        }
	}
	
	protected override void Update () 
    {
        // After the burning-coal timer passes 5 minutes, the city condition is recorded and the
        // scene changes to 35.
        if (Timings.BurningCoalTimer.IsRunning && Timings.BurningCoalTimer.timeElapsedInMinutes() >= 5)
        {
            ParserValues.addCityCondition("AfterBurningCoal");
            StartCoroutine(changeScene(35));
        }

        // IsActive and FinishedMoving are reset so that this block runs once per finished climb.
        if (m_kLadder.FinishedMoving)
        {
            checkFloor();
            m_kLadder.IsActive = false;
            m_kLadder.FinishedMoving = false;

            // With keyboard movement, no follow-up action is started, and the pending flags are
            // left as they are.
            if (GameData.keyboardMovement())
            {
                return;
            }

            // Priority is: take the string first, then walk to the click, then approach an NPC.
            if (m_bTakeString)
            {
                m_bTakeString = false;
                m_kGameManager.ParserInput.parse("acquire string");
            }
            else if (m_bMoveAfterLadder)
            {
                StartCoroutine(walkTo(m_kMousePositionAtClick));
            }
            else if (m_eSpeakToNpc == SpeakToNpc.BibleMan)
            {
                StartCoroutine(moveToBibleMan());
            }
            else if (m_eSpeakToNpc == SpeakToNpc.YoungMan3)
            {
                StartCoroutine(moveToYoungMan3());
            }
            else if (m_eSpeakToNpc == SpeakToNpc.YoungMan4)
            {
                StartCoroutine(moveToYoungMan4());
            }
            else if (m_eSpeakToNpc == SpeakToNpc.Sleeping)
            {
                StartCoroutine(moveToSleepingNpc());
            }
        }
	}
    
    public override void startEvent(string sEvent) 
    {
        if (sEvent == "TakeBible")
        {
            StartCoroutine(takeBible());
        }
        else if (sEvent == "ReceivedBible")
        {
            // The bible only leads to scene 37 (with SecondMap) when TalkedToEric is already set.
            ParserValues.removeCondition("ReceivedBible");

            if (ParserValues.getCondition("TalkedToEric"))
            {
                ParserValues.addCityCondition("SecondMap");
                ParserValues.removeCityCondition("TalkedToEric");
                StartCoroutine(changeScene(37));
            }
        }
        else if (sEvent == "TakeString")
        {
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.StringId);

            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeGround"));

            // m_kString is the only object this scene adds to the list, so clearing the list
            // removes exactly that pickup.
            m_akUseObjects.Clear();
            Destroy(m_kString.gameObject);
            Tools.findGameObject<ItemHint>("String_Bed").IsVisible = false;

            checkChangeMapWhileStorm();
        }
        else if (sEvent == "StartStorm")
        {
            // Clears the StartStorm condition that Awake's storm setup checks, and drops the
            // message flag, before autosaving.
            ParserValues.removeCityCondition("StartStorm");
            ParserValues.removeCondition("StormMessage");
            m_kGameManager.autosave();
        }
        else if (sEvent == "JerrodFlyAway") 
        {
            ParserValues.addCondition("JerrodFlyAway");
            ParserValues.addCondition("JerrodDead");
            StartCoroutine(flyAway());
        }
    }

    /// <summary>
    /// Waits until no message is shown, then locks interaction for the hand-over. The giver's
    /// animation and giveBible are separated by 0.15 s, followed by two 1.75 s waits around the
    /// take animation, before ReceivedBible is set.
    /// </summary>
    private IEnumerator takeBible()
    {
        while (m_kGameManager.MessageHandler.IsVisible)
        {
            yield return new WaitForEndOfFrame();
        }

        GameData.preventInteraction(true);

        ItemHandler kItemHandler = new ItemHandler();
        kItemHandler.addItem(Defines.Items.BibleId);

        BibleMan kBibleMan = Tools.findGameObject<BibleMan>("BibleMan");
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(kBibleMan.getPosition()));

        if (kBibleMan != null)
        {
            kBibleMan.Animation.start("BibleMan_GiveBook", true);
            yield return new WaitForSeconds(0.15f);
            kBibleMan.giveBible();
        }

        yield return new WaitForSeconds(1.75f);
        StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
        yield return new WaitForSeconds(1.75f);

        GameData.preventInteraction(false);
        ParserValues.addCondition("ReceivedBible");
    }

    /// <summary>
    /// Only acts during Storm. Once items 32, 33 and 29 are all held, it switches to the post-storm
    /// conditions and scene 38; missing any of them leaves the storm running.
    /// </summary>
    private void checkChangeMapWhileStorm()
    {
        if (!ParserValues.getCondition("Storm"))
        {
            return;
        }

        if (ParserValues.Items.Contains(Tools.ItemName(32)) &&
            ParserValues.Items.Contains(Tools.ItemName(33)) &&
            ParserValues.Items.Contains(Tools.ItemName(29)))
        {
            ParserValues.addCityCondition("FifthsMap");
            ParserValues.addCityCondition("AfterStorm");
            ParserValues.removeCityCondition("Storm");
            StartCoroutine(changeScene(38));
        }
    }

    public override void useItemWith(string sItem, string sObject)
    {
    }

    public override void use(string sCommand) 
    {
        // The flag is set before takeString runs, so that a climb it starts ends in "acquire
        // string" through Update.
        if (sCommand == "String") 
        {
            m_bTakeString = true;
            StartCoroutine(takeString());
        }
    }

    /// <summary>
    /// On the top floor this first climbs down, and Update parses the command afterwards. On the
    /// middle floor it parses at once. While on the ladder nothing happens here, but the flag stays
    /// set, so the next finished climb takes the string.
    /// </summary>
    private IEnumerator takeString() 
    {
        if (m_eFloor == Floor.Top)
        {
            yield return StartCoroutine(goLadderDown(false));
        }
        else if (m_eFloor == Floor.Middle)
        {
            m_bTakeString = false;
            m_kGameManager.ParserInput.parse("acquire string");
        }
    }

    public override string speak(string sNpc) 
    {
        // No NPC can be spoken to while climbing.
        if (m_eFloor == Floor.Ladder) 
        {
            return string.Empty;
        }

        // During the storm every speak request, whatever sNpc is, walks to the sleeping point and
        // is rewritten to "speak boy".
        if (ParserValues.getCondition("Storm"))
        {
            StartCoroutine(moveToSleepingNpc());
            return "speak boy";
        }

        if (sNpc == "BibleMan") 
        {
            StartCoroutine(moveToBibleMan());
        }
        else if (sNpc == "YoungMan3") 
        {
            StartCoroutine(moveToYoungMan3());
        }
        else if (sNpc == "YoungMan4") 
        {
            StartCoroutine(moveToYoungMan4());
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Only walks to the sleeping NPCs' point; the conversation comes from the "speak boy" command
    /// that speak returns.
    /// </summary>
    private IEnumerator moveToSleepingNpc()
    {
        yield return m_kJerrod.MovementMouse.startHd(Defines.Scene44.SleepingNpcsPoint);
        yield return null;
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    /// <summary>
    /// Only uses the spawn color to set the floor (blue is top, yellow is middle; any other color
    /// keeps the current floor), and always returns false.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Blue))
        {
            m_eFloor = Floor.Top;
        }
        else if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow))
        {
            m_eFloor = Floor.Middle;
        }

        return false; // Player should stay in his usual position
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }

    /// <summary>
    /// Clicks on light red are moved to the nearest scene color, which also updates kMousePosition
    /// through the ref. Colors not matched below are ignored.
    /// </summary>
    public override IEnumerator walkTo(Vector2 kMousePosition) 
    {
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
        {
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }

        m_kMousePositionAtClick = kMousePosition;
        m_eSpeakToNpc = SpeakToNpc.None;

        if (PixelCheck.IsWhite(kColor))
        {
            clickedWhiteColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Gray))
        {
            clickedGrayColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.DarkGray))
        {
            clickedDarkGrayColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            clickedYellowSceneEnd();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Blue))
        {
            clickedBlueSceneEnd();
        }

        yield return null;
    }

    /// <summary>
    /// Dark gray is the ladder itself: a climb toward the other floor with no walk afterwards.
    /// </summary>
    private void clickedDarkGrayColor()
    {
        if (m_eFloor == Floor.Middle)
        {
            StartCoroutine(goLadderUp(false));
        }
        else if (m_eFloor == Floor.Top)
        {
            StartCoroutine(goLadderDown(false));
        }
    }

    /// <summary>
    /// White is the top-floor area: from the middle it triggers a climb up and then a walk to the
    /// click.
    /// </summary>
    private void clickedWhiteColor() 
    {
        if (m_eFloor == Floor.Middle) 
        {
            StartCoroutine(goLadderUp(true));
        }
        else if (m_eFloor == Floor.Top) 
        {
            m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
        }
    }

    /// <summary>
    /// Gray is the middle-floor area: from the top it triggers a climb down and then a walk.
    /// </summary>
    private void clickedGrayColor() 
    {
        if (m_eFloor == Floor.Middle) 
        {
            m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
        }
        else if (m_eFloor == Floor.Top) 
        {
            StartCoroutine(goLadderDown(true));
        }
    }

    /// <summary>
    /// From the top, the climb down ends in walkTo with the same click, which now finds the floor
    /// is Middle and heads for the yellow exit.
    /// </summary>
    private void clickedYellowSceneEnd()
    {
        if (m_eFloor == Floor.Middle) 
        {
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        }
        else if (m_eFloor == Floor.Top) 
        {
            StartCoroutine(goLadderDown(true));
        }
    }

    private void clickedBlueSceneEnd()
    {
        if (m_eFloor == Floor.Top) 
        {
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        }
        else if (m_eFloor == Floor.Middle) 
        {
            StartCoroutine(goLadderUp(true));
        }
    }

    /// <summary>
    /// Exits go through walkTo so that the floor and ladder logic applies to them too.
    /// </summary>
    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition) 
    {
        StartCoroutine(walkTo(kMousePosition));
        yield return null;
    }

    /// <summary>
    /// Walks to the ladder foot and forces a direct move if the path ended outside the start
    /// rectangle. It then hands control to the Ladder and marks the floor as Ladder until
    /// checkFloor resolves it.
    /// </summary>
    private IEnumerator goLadderUp(bool bMoveAfterLadder) 
    {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.GoLadderUpPoint));

        if (!Defines.Scene44.LadderStartBottomRect.Contains(m_kJerrod.getHdPosition()))
        {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene44.GoLadderUpPoint));
        }

        m_kLadder.IsActive = true;
        m_bMoveAfterLadder = bMoveAfterLadder;
        m_eFloor = Floor.Ladder;
    }

    /// <summary>
    /// Mirror of goLadderUp, starting from the top rectangle.
    /// </summary>
    private IEnumerator goLadderDown(bool bMoveAfterLadder) 
    {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.GoLadderDownPoint));
        
        if (!Defines.Scene44.LadderStartTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene44.GoLadderDownPoint));
        }

        m_kLadder.IsActive = true;
        m_bMoveAfterLadder = bMoveAfterLadder;
        m_eFloor = Floor.Ladder;
    }

    /// <summary>
    /// On the top floor it walks up and opens the conversation. On the middle floor it starts a
    /// climb and records the target, so that Update calls this again once the floor is Top. On the
    /// ladder it does nothing.
    /// </summary>
    private IEnumerator moveToBibleMan() 
    {
        if (m_eFloor == Floor.Top) 
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.BibleManSpeakPoint));
            Conversation.startWith(new string[]{ "BibleMan" });
        }
        else if (m_eFloor == Floor.Middle) 
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.GoLadderUpPoint));
            StartCoroutine(goLadderUp(false));
            m_eSpeakToNpc = SpeakToNpc.BibleMan;
        }

        yield return null;
    }

    private IEnumerator moveToYoungMan3() 
    {
        if (m_eFloor == Floor.Top) 
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.YoungMan3SpeakPoint));
            // Both young men open the same two-person conversation; the two routines differ only
            // in the approach point.
            Conversation.startWith(new string[]{ "YoungMan4", "YoungMan3"});
        }
        else if (m_eFloor == Floor.Middle) 
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.GoLadderUpPoint));
            StartCoroutine(goLadderUp(false));
            m_eSpeakToNpc = SpeakToNpc.YoungMan3;
        }

        yield return null;
    }

    private IEnumerator moveToYoungMan4() 
    {
        if (m_eFloor == Floor.Top) 
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.YoungMan4SpeakPoint));
            Conversation.startWith(new string[]{ "YoungMan4", "YoungMan3"});
        }
        else if (m_eFloor == Floor.Middle) 
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene44.GoLadderUpPoint));
            StartCoroutine(goLadderUp(false));
            m_eSpeakToNpc = SpeakToNpc.YoungMan4;
        }

        yield return null;
    }

    /// <summary>
    /// If Jerrod's HD position is in neither stop rectangle, the floor stays Ladder.
    /// </summary>
    private void checkFloor() 
    {
        if (Defines.Scene44.LadderStopTopRect.Contains(m_kJerrod.getHdPosition())) 
        {
            m_eFloor = Floor.Top;
        }
        else if (Defines.Scene44.LadderStopBottomRect.Contains(m_kJerrod.getHdPosition())) 
        {
            m_eFloor = Floor.Middle;
        }
    }

    public override string debugState()
    {
        return "Floor: " + m_eFloor;
    }

    /// <summary>
    /// Reads only the first value, ignoring case. "Top" written by saveValues loads as Top, while
    /// "Ladder", "None" or anything else leaves the floor unchanged.
    /// </summary>
    public override void load(List<string> asValues)
    {
        if (asValues == null || asValues.Count == 0)
        {
            return;
        }

        if (asValues[0].ToLower() == "middle")
        {
            m_eFloor = Floor.Middle;
        }
        else if (asValues[0].ToLower() == "top")
        {
            m_eFloor = Floor.Top;
        }
    }

    /// <summary>
    /// Locks interaction, starts the paddling animation and turns Jerrod to face right. He rises
    /// 2.75 units along z at 2.45 units per second (about 1.1 s), then drifts 7 units toward
    /// negative x at 2 units per second (about 3.5 s), rotating every frame. After that the offset
    /// is reset, interaction is restored, the ladder is stopped and the death routine starts.
    /// </summary>
    private IEnumerator flyAway()
    {
        GameData.preventInteraction(true);
        m_kJerrod.stopMovement();
        
        m_kJerrod.Animation.start("Paddling", true);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.right));
        m_kJerrod.forceLooked(true);

        float fMoved = 0;
        float fMoving = 0;

        yield return new WaitForSeconds(0.25f);

        while (fMoved < 11 / 4.0f)
        {
            fMoving = 2.45f * Time.smoothDeltaTime;
            fMoved += fMoving;

            Vector3 kJerrodPosition = m_kJerrod.getRealPosition();
            kJerrodPosition.z += fMoving;
            m_kJerrod.setPosition(kJerrodPosition);
            m_kJerrod.Transform.Rotate(new Vector3(-1, 0, -0.25f));
            yield return null;
        }

        fMoved = 0;
        while (fMoved < 7)
        {
            fMoving = 2f * Time.smoothDeltaTime;
            fMoved += fMoving;

            Vector3 kJerrodPosition = m_kJerrod.getRealPosition();
            kJerrodPosition.x -= fMoving;
            m_kJerrod.setPosition(kJerrodPosition);
            m_kJerrod.Transform.Rotate(new Vector3(-1, 0, -0.25f));
            yield return null;
        }

        m_kJerrod.DynamicObjects.offsetZ(0);
        GameData.preventInteraction(false);
        m_kLadder.stopMoving();
        StartCoroutine(m_kGameManager.jerrodDies());
    }

    /// <summary>
    /// Saves the floor name as its single value; load reads it back.
    /// </summary>
    public override List<string> saveValues()
    {
        List<string> kValues = new List<string>();
        kValues.Add(m_eFloor.ToString());
        return kValues;
    }
}
