/*
 * Runs a ship scene with three decks (top, middle, bottom), where a ladder joins only the middle
 * and bottom decks, and tracks which deck the player character Jerrod is on. Clicks on the
 * collision mask become walks, ladder climbs or scene exits, depending on the colour clicked and
 * the current deck. Pickups and conversations that need another deck start a climb and leave a
 * request in the take flags, m_bMoveAfterLadder or m_eSpeakToNpc. Update picks that request up
 * once the ladder reports FinishedMoving. Awake sets up items, layers, timers and music from
 * parser conditions, and startEvent handles scripted outcomes such as the storm map change and the
 * fly-away death. The current deck is written by saveValues and read back by load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Script for Scene43
/// </summary>
public class Scene43 : Scene
{
    #region Members
    /// <summary>
    /// Ladder is set while a climb is running and blocks speak until checkFloor resolves the new
    /// deck. None is the field's initial value, and Awake replaces it with Top only if nothing has
    /// set a deck yet.
    /// </summary>
    private enum Floor
    {
        Top,
        Middle,
        Bottom,
        Ladder,
        None,
    }

    /// <summary>
    /// The conversation queued behind a ladder climb. Coal and Coal2 are spoken to on the bottom
    /// deck, YoungMan and YoungMan2 on the top deck, and the rest on the middle deck.
    /// </summary>
    private enum SpeakToNpc
    {
        Coal,
        Coal2,
        MachineMan,
        Cook,
        YoungMan,
        YoungMan2,
        ManAtTable,

        None,
    }

    public UseObject m_kScrap;
    public UseObject m_kStick;

    public Pig m_kPig;
    public GameObject m_kRoastedPig;

    /// <summary>
    /// Nearly every click, look, use and speak handler branches on this value, so it must be
    /// correct before input is handled.
    /// </summary>
    private Floor m_eFloor = Floor.None;
    private SpeakToNpc m_eSpeakToNpc;

    private Ladder m_kLadder;
    private Jerrod m_kJerrod;

    /// <summary>
    /// The last click position, possibly adjusted by searchSceneColor. Scene-end moves use it, and
    /// Update replays it after a climb when m_bMoveAfterLadder is set.
    /// </summary>
    private Vector2 m_kMousePositionAtClick;

    /// <summary>
    /// When true, Update calls walkTo again with the saved click once the ladder stops, so one
    /// click can mean climb first, then walk.
    /// </summary>
    private bool m_bMoveAfterLadder;
    /// <summary>
    /// The take flags are set by use and cleared by the take coroutines when the item can be
    /// handled on the current deck. One that is still set when a climb ends makes Update issue the
    /// acquire command.
    /// </summary>
    private bool m_bTakeScrap;
    private bool m_bTakeStick;
    private bool m_bTakeHam;
    #endregion
	
	#region Methods
	#region Awake, Update
	/// <see cref="Scene.Awake"/>
    protected override void Awake()
    {
        base.Awake();

        GameData.cutScene(false);

        m_kJerrod = m_kGameManager.Jerrod;
        // Places Jerrod on the top deck only when no deck is known yet, so a deck set earlier
        // keeps its position.
        if (Floor.None == m_eFloor)
        {
            m_eFloor = Floor.Top;
            m_kJerrod.setPosition( Calculator.HdPixelToUnity( Defines.Scene43.JerrodTopDeckPosition));
        }
        m_eSpeakToNpc = SpeakToNpc.None;

        // The ladder is created at runtime. Its start rects are where goLadderUp and goLadderDown
        // expect Jerrod to be, and its stop rects are what checkFloor tests to decide the deck
        // after a climb.
        m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
            m_kLadder.initialize(Defines.Scene43.LadderStartTopRect,
                                    Defines.Scene43.LadderStartBottomRect,
                                    Defines.Scene43.LadderStopTopRect,
                                    Defines.Scene43.LadderStopBottomRect,
                                    true);


        // Scraps are only usable while not yet owned; otherwise the desk hint is hidden.
        if (false == ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.ScrapId]))
        {
            m_akUseObjects.Add(m_kScrap);
        }
        else
        {
            Tools.findGameObject<ItemHint>("Scraps_Desk").IsVisible = false;
        }
        // After the storm, the shovel layer is always removed, and the stick is removed if owned
        // or made usable if not. Before the storm, the stick layer is always removed.
        if (true == ParserValues.getCondition("AfterStorm"))
        {
            if (true == ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StickId]))
            {
                destroyLayer("stick");
            }
            destroyLayer("shovel");

            if (false == ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StickId]))
            {
                m_akUseObjects.Add(m_kStick);
            }
        }
        else
        {
            destroyLayer("stick");
        }

        // The timer is started only if it is not already running, so re-entering the scene does
        // not reset the countdown Update checks.
        if (true == ParserValues.getCondition("BurningCoal"))
        {
            if ( false == Timings.BurningCoalTimer.IsRunning)
            {
                Timings.BurningCoalTimer.start();
            }
        }
        // On LowOnFood the pig is killed and the roasted pig kept; otherwise the ham layer and the
        // roasted pig are removed.
        if (true == ParserValues.getCondition("LowOnFood"))
        {
            m_kPig.die();
        }
        else
        {
            destroyLayer("ham");
            Destroy(m_kRoastedPig);
        }

        if (ParserValues.getCondition("Storm"))
        {
            m_kGameManager.Sound.playMusic("StormWaves", 0.25f, true);
        }
        else
        {
            m_kGameManager.Sound.playMusic("Wind_Harbor", 0.25f, true);
        }

        m_kGameManager.Sound.playSfx("Shipengine", true, 0.15f);
    }

    /// <see cref="Scene.Update"/>
    protected override void Update()
    {
        // 0.2 minutes is 12 seconds after the timer started. The condition is swapped to
        // AfterBurningCoal and the timer stopped so this block fires once, then scene 39 is
        // loaded.
        if (Timings.BurningCoalTimer.IsRunning
            && Timings.BurningCoalTimer.timeElapsedInMinutes() >= 0.2f)
        {
            ParserValues.addCityCondition(ParserValues.AfterBurningCoal);
            ParserValues.removeCityCondition(ParserValues.BurningCoal);
            Timings.BurningCoalTimer.stop();
            StartCoroutine(changeScene(39));
        }

        // checkFloor runs first so that the queued action below sees the deck Jerrod arrived on.
        // Clearing FinishedMoving makes this block run once per climb.
        if (m_kLadder.FinishedMoving)
        {
            checkFloor();

            m_kLadder.IsActive = false;
            m_kLadder.FinishedMoving = false;

            // With keyboard movement, queued click actions are dropped.
            if ( true == GameData.keyboardMovement())
                return;

            // Only one queued action runs, in this priority: take scrap, stick, ham, then the
            // replayed click, then the queued conversation.
            if (true == m_bTakeScrap)
            {
                m_kGameManager.ParserInput.parse( "acquire scrap");
            }
            else if (true == m_bTakeStick)
            {
                m_kGameManager.ParserInput.parse( "acquire stick");
            }
            else if (true == m_bTakeHam)
            {
                m_kGameManager.ParserInput.parse("acquire meat");
            }
            else if (true == m_bMoveAfterLadder)
            {
                StartCoroutine(walkTo(m_kMousePositionAtClick));
            }
            else if (SpeakToNpc.Coal == m_eSpeakToNpc)
            {
                StartCoroutine(moveToCoal());
            }
            else if (SpeakToNpc.Coal2 == m_eSpeakToNpc)
            {
                StartCoroutine(moveToCoal2());
            }
            else if (SpeakToNpc.MachineMan == m_eSpeakToNpc)
            {
                StartCoroutine(moveToMachineMan());
            }
            else if (SpeakToNpc.Cook == m_eSpeakToNpc)
            {
                StartCoroutine(moveToCook());
            }
            else if (SpeakToNpc.ManAtTable == m_eSpeakToNpc)
            {
                StartCoroutine(moveToManAtTable());
            }
            else if (SpeakToNpc.YoungMan == m_eSpeakToNpc)
            {
                StartCoroutine(moveToYoungMan1());
            }
            else if (SpeakToNpc.YoungMan2 == m_eSpeakToNpc)
            {
                StartCoroutine(moveToYoungMan2());
            }
        }
    }

    /// <summary>
    /// Jerrod's HD position inside the top stop rect means the middle deck, and inside the bottom
    /// stop rect the bottom deck. In neither, m_eFloor keeps its previous value, which after a
    /// climb is Ladder.
    /// </summary>
    private void checkFloor()
    {
        if (Defines.Scene43.LadderStopTopRect.Contains(m_kJerrod.getHdPosition()))
        {
            m_eFloor = Floor.Middle;
        }
        else if (Defines.Scene43.LadderStopBottomRect.Contains(m_kJerrod.getHdPosition()))
        {
            m_eFloor = Floor.Bottom;
        }
    }
    #endregion


    #region walkTo & friends
    /// <summary>
    /// A light red click is moved by searchSceneColor to a usable point and colour. Any pending
    /// conversation is dropped. Dark gray means ladder, white means walk, and purple, yellow, blue
    /// or dark blue mean scene exits; any other colour does nothing.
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

        if (PixelCheck.compare(kColor, PixelCheck.DarkGray))
        {
            clickedDarkGrayColor();
        }
        else if (PixelCheck.IsWhite( kColor))
        {
            clickedWhiteColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Purple))
        {
            clickedPurpleSceneEnd();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            clickedYellowSceneEnd();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Blue))
        {
            clickedBlueSceneEnd();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.DarkBlue))
        {
            clickedBlueSceneEnd();
        }
        yield return null;
    }

    /// <summary>
    /// Scene-end moves go through walkTo so the exit still gets the deck checks below.
    /// </summary>
    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        StartCoroutine(walkTo(kMousePosition));
        yield return null;
    }

    
    /// <summary>
    /// The purple exit is walked to from the middle deck. From the bottom deck Jerrod climbs up
    /// with the click replayed, so the second pass through walkTo finds the middle deck and walks
    /// out. From the top deck the click is ignored.
    /// </summary>
    private void clickedPurpleSceneEnd()
    {
        if (Floor.Middle == m_eFloor)
        {
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        }
        else if (Floor.Bottom == m_eFloor)
        {
            //Bottom = Right Corridor
            StartCoroutine(goLadderUp(true));
        }
    }
    /// <summary>
    /// Same rule as the purple exit: walk out from the middle deck, climb up and replay from the
    /// bottom deck, ignore from the top deck.
    /// </summary>
    private void clickedYellowSceneEnd()
    {
        if (Floor.Middle == m_eFloor)
        {
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        }
        else if (Floor.Bottom == m_eFloor)
        {
            //Bottom = Right Corridor
            StartCoroutine(goLadderUp(true));
        }
    }
    /// <summary>
    /// Blue and dark blue exits are left only from the top deck; from the other decks the click
    /// does nothing.
    /// </summary>
    private void clickedBlueSceneEnd()
    {
        if (Floor.Top == m_eFloor)
        {
            //Top = Left Corridor
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        }
    }

    /// <summary>
    /// A click on the ladder climbs it without replaying the click, so Jerrod only changes deck.
    /// </summary>
    private void clickedDarkGrayColor()
    {
        if (Floor.Middle == m_eFloor)
        {
            //Midle = Right Corridor
            StartCoroutine(goLadderDown(false));
        }
        else if (Floor.Bottom== m_eFloor)
        {
            StartCoroutine(goLadderUp(false));
        }
        
    }

    /// <summary>
    /// HD y below 340 is the bottom deck area, 340 to 699 the middle deck area, and 700 or more the
    /// top deck area. For example, a click at y 500 from the bottom deck climbs up, and the replay
    /// then walks there on the middle deck. From the top deck, clicks below 700 do nothing.
    /// </summary>
    private void clickedWhiteColor()
    {
        Vector2 kMouseHdPosition = Calculator.ScreenToHd(m_kMousePositionAtClick);
        if (kMouseHdPosition.y < 340 ) // Lower
        {
            if (Floor.Middle == m_eFloor)
            {
                StartCoroutine(goLadderDown(true));
            }
            else if (Floor.Bottom == m_eFloor)
            {
                //Walk to closest point on Bottom!
                m_kGameManager.Jerrod.MovementMouse.start(m_kMousePositionAtClick);
            }
        }
        else if (kMouseHdPosition.y < 700) // Higher
        {
            if (Floor.Middle == m_eFloor)
            {
                //Walk to on Middle!
                m_kGameManager.Jerrod.MovementMouse.start(m_kMousePositionAtClick);
            }
            else if (Floor.Bottom == m_eFloor)
            {
                StartCoroutine(goLadderUp(true));
            }
        }
        else // Top
        {
            if (Floor.Top == m_eFloor)
            {
                //Walk to closest point on Top!
                m_kGameManager.Jerrod.MovementMouse.start(m_kMousePositionAtClick);
            }
        }
    }
    
    /// <summary>
    /// Jerrod first walks toward GoLadderUpPoint with mouse movement. If that ends outside the
    /// bottom start rect, he is moved directly to the point. Only then is the ladder activated and
    /// the deck set to Ladder, which Update later resolves through FinishedMoving.
    /// </summary>
    private IEnumerator goLadderUp(bool bMoveAfterLadder)
    {
        yield return StartCoroutine( m_kJerrod.MovementMouse.startHd(Defines.Scene43.GoLadderUpPoint));

        // did not clicked on the ladder
        if( false == Defines.Scene43.LadderStartBottomRect.Contains( m_kJerrod.getHdPosition()))
            yield return StartCoroutine( m_kJerrod.Movement.moveToHd(Defines.Scene43.GoLadderUpPoint));
        
        m_kLadder.IsActive = true;
        m_bMoveAfterLadder = bMoveAfterLadder;

        m_eFloor = Floor.Ladder;
    }

    /// <summary>
    /// The downward version of goLadderUp: it checks the top start rect and moves to
    /// GoLadderDownPoint before activating the ladder.
    /// </summary>
    private IEnumerator goLadderDown(bool bMoveAfterLadder)
    {
        yield return StartCoroutine( m_kJerrod.MovementMouse.startHd( Defines.Scene43.GoLadderDownPoint));

        // did not clicked on the ladder
        if( false == Defines.Scene43.LadderStartTopRect.Contains( m_kJerrod.getHdPosition()))
            yield return StartCoroutine( m_kJerrod.Movement.moveToHd( Defines.Scene43.GoLadderDownPoint));
           
        m_kLadder.IsActive = true;
        m_bMoveAfterLadder = bMoveAfterLadder;

        m_eFloor = Floor.Ladder;
    }


    /// <summary>
    /// On the bottom deck Jerrod walks to the speak point and the talk starts. On the middle deck
    /// he climbs down and Coal is queued for Update. The queue is set after goLadderDown has
    /// started, and it runs once the climb ends. On the top deck the man is too far away.
    /// </summary>
    private IEnumerator moveToCoal()
    {
        if ( Floor.Bottom == m_eFloor)
        {
            yield return StartCoroutine( m_kJerrod.MovementMouse.startHd( Defines.Scene43.CoalSpeakPoint));
            Conversation.startWith(new string[] { "Coal1" });            
        }
        else if (Floor.Middle == m_eFloor)
        {
            yield return StartCoroutine( m_kJerrod.MovementMouse.startHd( Defines.Scene43.GoLadderDownPoint));
            StartCoroutine(goLadderDown(false));
            m_eSpeakToNpc = SpeakToNpc.Coal;
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }

    /// <summary>
    /// Same pattern as moveToCoal, for the second coal conversation at its own speak point.
    /// </summary>
    private IEnumerator moveToCoal2()
    {
        if (Floor.Bottom == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.Coal2SpeakPoint));
            Conversation.startWith(new string[] { "Coal2" });
        }
        else if (Floor.Middle == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.GoLadderDownPoint));
            StartCoroutine(goLadderDown(false));
            m_eSpeakToNpc = SpeakToNpc.Coal2;
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }

    /// <summary>
    /// The engine man is on the middle deck. From the bottom deck Jerrod climbs up and queues the
    /// talk, and from the top deck he is too far away.
    /// </summary>
    private IEnumerator moveToMachineMan()
    {
        if (Floor.Middle == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.MachineManSpeakPoint));
            Conversation.startWith(new string[] { "EngineMan" });
        }
        else if (Floor.Bottom == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.GoLadderUpPoint));
            StartCoroutine(goLadderUp(false));
            m_eSpeakToNpc = SpeakToNpc.MachineMan;
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }

    /// <summary>
    /// Middle-deck conversation with the same climb-and-queue handling as moveToMachineMan.
    /// </summary>
    private IEnumerator moveToCook()
    {
        if (Floor.Middle == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.CookSpeakPoint));
            Conversation.startWith(new string[] { "Cook" });
        }
        else if (Floor.Bottom == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.GoLadderUpPoint));
            StartCoroutine(goLadderUp(false));
            m_eSpeakToNpc = SpeakToNpc.Cook;
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }

    /// <summary>
    /// Middle-deck conversation with the same climb-and-queue handling as moveToMachineMan.
    /// </summary>
    private IEnumerator moveToManAtTable()
    {
        if (Floor.Middle == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.ManAtTableSpeakPoint));
            Conversation.startWith(new string[] { "ManAtTable" });
        }
        else if (Floor.Bottom == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.GoLadderUpPoint));
            StartCoroutine(goLadderUp(false));
            m_eSpeakToNpc = SpeakToNpc.ManAtTable;
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }

    /// <summary>
    /// The top deck has no ladder link here, so from any other deck the young man is reported as
    /// too far away rather than reached.
    /// </summary>
    private IEnumerator moveToYoungMan1()
    {
        if (Floor.Top == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.YoungManSpeakPoint));
            Conversation.startWith(new string[] { "YoungMan1" });
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }

    private IEnumerator moveToYoungMan2()
    {
        if (Floor.Top == m_eFloor)
        {
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(Defines.Scene43.YoungManSpeakPoint));
            Conversation.startWith(new string[] { "YoungMan2" });
        }
        else
        {
            m_kGameManager.MessageHandler.manFarAway();
        }
        yield return null;
    }
    #endregion

    #region Get/Set
    /// <summary>
    /// Infers the deck from the spawn colour: blue or dark blue means top, and purple or yellow
    /// means middle. Returning false leaves the spawn position itself unfixed.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if( PixelCheck.compare( kSpawnColor, PixelCheck.Blue) || PixelCheck.compare( kSpawnColor, PixelCheck.DarkBlue))
        {
            m_eFloor = Floor.Top;
        }
        else if( PixelCheck.compare( kSpawnColor, PixelCheck.Purple)
                || PixelCheck.compare( kSpawnColor, PixelCheck.Yellow))
        {
            m_eFloor = Floor.Middle;
        }

        return false;
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
    #endregion

    #region Item and Object Methods

    public override void useItemWith(string sItem, string sObject)
    {
    }

    /// <summary>
    /// Each take flag is set before its coroutine starts, so a coroutine that starts a climb leaves
    /// the flag for Update to act on. The pig can only be acquired from the top deck.
    /// </summary>
    public override void use(string sCommand)
    {
        if (sCommand == "Scraps")
        {
            m_bTakeScrap = true;
            StartCoroutine( takeScrap());
        }
        else if (sCommand == "stick" || sCommand == "Stick")
        {
            m_bTakeStick = true;
            StartCoroutine(takeStick());
        }
        else if (sCommand == "ham")
        {
            m_bTakeHam = true;
            StartCoroutine(takeHam());
        }
        else if (sCommand == "Pig")
        {
            if (Floor.Top != m_eFloor)
            {
                m_kGameManager.MessageHandler.itemFarAway();
            }
            else
            {
                m_kGameManager.ParserInput.parse("acquire ham");
            }
        }
    }

    /// <summary>
    /// The ham is taken on the middle deck. From the bottom deck Jerrod climbs up with the flag
    /// still set, so Update sends "acquire meat" after the climb.
    /// </summary>
    private IEnumerator takeHam()
    {
        if (Floor.Top == m_eFloor)
        {
            m_bTakeHam = false;
            m_kGameManager.MessageHandler.itemFarAway();
        }
        else if (Floor.Middle == m_eFloor)
        {
            m_bTakeHam = false;
            m_kGameManager.ParserInput.parse("acquire meat");
        }
        else
        {
            yield return StartCoroutine(goLadderUp(false));
        }
    }

    /// <summary>
    /// Scraps are taken on the middle deck. From the bottom deck Jerrod climbs up, and Update then
    /// sends "acquire scrap" because m_bTakeScrap is still set.
    /// </summary>
    private IEnumerator takeScrap()
    {
        if (Floor.Top == m_eFloor)
        {
            m_bTakeScrap = false;
            m_kGameManager.MessageHandler.itemFarAway();
        }
        else if (Floor.Bottom == m_eFloor)
        {
            yield return StartCoroutine(goLadderUp(false));
        }
        else
        {
            m_bTakeScrap = false;
            m_kGameManager.ParserInput.parse("acquire scraps");
        }
    }

    /// <summary>
    /// The stick is on the bottom deck. From the middle deck Jerrod climbs down and Update issues
    /// the acquire command afterward.
    /// </summary>
    private IEnumerator takeStick()
    {
        if (Floor.Top == m_eFloor)
        {
            m_bTakeStick = false;
            m_kGameManager.MessageHandler.itemFarAway();
        }
        else if (Floor.Middle == m_eFloor)
        {
            yield return StartCoroutine(goLadderDown(false));
        }
        else
        {
            m_bTakeStick = false;
            m_kGameManager.ParserInput.parse("acquire stick");
        }
    }

    /// <summary>
    /// The shovel can be looked at only from the bottom deck and the scraps only from the middle
    /// deck. Other objects, or the allowed decks, fall through to the base look.
    /// </summary>
    public override void look(string sObject)
    {
        if (sObject == "shovel")
        {
            if (Floor.Top == m_eFloor || Floor.Middle == m_eFloor)
            {
                m_kGameManager.MessageHandler.lookFarAway();
                return;
            }
        }
        else if (sObject == "Scraps")
        {
            if (Floor.Top == m_eFloor || Floor.Bottom == m_eFloor)
            {
                m_kGameManager.MessageHandler.lookFarAway();
                return;
            }
        }

        base.look(sObject);
    }

    /// <summary>
    /// Speaking during a climb is ignored. The result is always an empty string, and any
    /// conversation starts from the move coroutines.
    /// </summary>
    public override string speak(string sNpc)
    {
        if (Floor.Ladder == m_eFloor)
            return string.Empty;

        if (sNpc == "Coal1")
        {
            StartCoroutine(moveToCoal());
        }
        else if (sNpc == "Coal2")
        {
            StartCoroutine(moveToCoal2());
        }
        else if (sNpc == "EngineMan")
        {
            StartCoroutine(moveToMachineMan());
        }
        else if (sNpc == "Cook")
        {
            StartCoroutine(moveToCook());
        }
        else if (sNpc == "YoungMan1")
        {
            StartCoroutine(moveToYoungMan1());
        }
        else if (sNpc == "YoungMan2")
        {
            StartCoroutine(moveToYoungMan2());
        }
        else if (sNpc == "ManAtTable")
        {
            StartCoroutine(moveToManAtTable());
        }
        return string.Empty;
    }
    #endregion

    #region Events
    /// <summary>
    /// Handles named events; unknown names are ignored.
    /// </summary>
    public override void startEvent(string sEvent)
    {
        if (sEvent == "EngineManStartSpeaking")
        {
            ParserValues.addCondition("EngineManStartSpeaking", true);
        }
        else if (sEvent == "EngineManSpeaked")
        {
            ParserValues.removeCondition("EngineManStartSpeaking");
        }
        else if (sEvent == "TakeStick")
        {
            // The stick is added to the inventory at once, while its layer is removed only after
            // the take animation in animateTakeStick.
            new ItemHandler().addItem( Defines.Items.StickId, 1);
            StartCoroutine(animateTakeStick());
        }
        else if (sEvent == "TakeMeat")
        {
            new ItemHandler().addItem( Defines.Items.HamId, 1);
            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
        }
        else if (sEvent == "TakeScraps")
        {
            // The scraps are removed from play and the hint hidden before the storm check, since
            // collecting them can complete the item set needed for the map.
            new ItemHandler().addItem(Defines.Items.ScrapId, 1);
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeGround"));
            m_kScrap.IsActive = false;
            Tools.findGameObject<ItemHint>("Scraps_Desk").IsVisible = false;

            checkChangeMapWhileStorm();
        }
        else if (sEvent == "LowOnFood")
        {
            ParserValues.addCityCondition(ParserValues.LowOnFoodMessage);
        }
        else if (sEvent == "JerrodFlyAway")
        {
            // to block
            ParserValues.addCondition(ParserValues.JerrodFlyAway);
            // to make the player die
            ParserValues.addCondition(ParserValues.JerrodDead);
            // Runs the death animation after both conditions are set.
            StartCoroutine(flyAway());
        }
        else if (sEvent == "PigSound")
        {
            m_kGameManager.Sound.playSfx("Pig", false, 0.5f);
        }
    }

    /// <summary>
    /// Jerrod turns, the take animation starts, and 1.25 seconds later the stick layer is removed
    /// and the stick made unusable.
    /// </summary>
    private IEnumerator animateTakeStick()
    {
        yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));
        StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeGround"));
        yield return new WaitForSeconds(1.25f);
        destroyLayer("stick");
        m_kStick.IsActive = false;
    }

    /// <summary>
    /// Interaction is blocked for the whole sequence. The swing moves along z at 2.45 units per
    /// second until 2.75 units, about 1.1 seconds, rotating each frame. After a z offset of 7, the
    /// fall moves along negative x at 2 units per second until 7 units, about 3.5 seconds. The
    /// offset is then reset, interaction restored and the death sequence started.
    /// </summary>
    private IEnumerator flyAway()
    {
        GameData.preventInteraction(true);
        m_kJerrod.stopMovement();

        m_kJerrod.Animation.start("Paddling", true);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.right));
        m_kJerrod.forceLooked(true);

        float fMoved = 0.0f;
        float fMoving = 0.0f;
        yield return new WaitForSeconds(0.25f);

        // swing
        while (fMoved < 2.75f)
        {
            fMoving = 2.45f * Time.smoothDeltaTime;
            fMoved += fMoving;
            Vector3 kJerrodPosition = m_kJerrod.getRealPosition();
            kJerrodPosition.z += fMoving;
            m_kJerrod.setPosition(kJerrodPosition);
            m_kJerrod.Transform.Rotate(new Vector3(-1, 0, -0.25f));
            yield return null;
        }
        m_kJerrod.DynamicObjects.offsetZ(7.0f);
        fMoved = 0.0f;

        // go down
        while (fMoved < 7.0f)
        {
            fMoving = 2 * Time.smoothDeltaTime;
            fMoved += fMoving;
            Vector3 kJerrodPosition = m_kJerrod.getRealPosition();
            kJerrodPosition.x -= fMoving;
            m_kJerrod.setPosition(kJerrodPosition);
            m_kJerrod.Transform.Rotate(new Vector3(-1, 0, -0.25f));
            yield return null;
        }
        m_kJerrod.DynamicObjects.offsetZ(0);
        GameData.preventInteraction(false);
        StartCoroutine(m_kGameManager.jerrodDies());
    }

    /// <summary>
    /// Acts only during the storm and only when scrap, string and clip are all held. It then sets
    /// the map and after-storm conditions, clears Storm and loads scene 38.
    /// </summary>
    private void checkChangeMapWhileStorm()
    {
        if ( false == ParserValues.getCondition( ParserValues.Storm))
        {
            return;
        }

        if (true == ParserValues.Items.Contains(Tools.ItemName(Defines.Items.ScrapId))
            && true == ParserValues.Items.Contains(Tools.ItemName(Defines.Items.StringId))
            && true == ParserValues.Items.Contains(Tools.ItemName(Defines.Items.ClipId)))
        {
            ParserValues.addCityCondition(ParserValues.FifthsMap);
            ParserValues.addCityCondition(ParserValues.AfterStorm);

            ParserValues.removeCityCondition(ParserValues.Storm);

            StartCoroutine(changeScene(38));
        }
    }
    #endregion

    #region Debug
    public override string debugState()
    {
        return "Floor: " + m_eFloor;
    }
    #endregion

    #region LoadingSaving
    /// <summary>
    /// Only the first value is read, without regard to case. An unknown value, or a saved "Ladder"
    /// or "None", leaves the current deck unchanged.
    /// </summary>
    public override void load(List<string> asValues)
    {
        if (null == asValues || 0 == asValues.Count)
        {
            return;
        }

        if( asValues[0].ToLower() == "middle")
        {
            m_eFloor = Floor.Middle;
        }
        else if( asValues[0].ToLower() == "top")
        {
            m_eFloor = Floor.Top;
        }
        else if( asValues[0].ToLower() == "bottom")
        {
            m_eFloor = Floor.Bottom;
        }
    }

    public override List<string> saveValues()
    {
        List<string> akValues = new List<string>();
        // Stores the enum name, such as "Top", which load matches again after lowering its case.
        akValues.Add(m_eFloor.ToString());

        return akValues;
    }
    #endregion
	#endregion // Methods
}
