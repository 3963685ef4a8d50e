/*
 * Runs a three-deck ship scene in which Jerrod moves between Top, Middle and Bottom over two
 * runtime-created stairs. A click is classified by its collision-mask colour, and the current
 * floor decides whether he walks straight there or first starts a stair coroutine that walks to
 * the stair entry and activates that Stair. Update polls the stairs for completion, then
 * stairsFinished recomputes the floor from his position and replays the pending intent. That
 * intent is the clip, fishing, the stored click, or an NPC conversation, so multi-deck trips are
 * done one stair per cycle. Story events (clip, fishing, captain talks, Eric) set parser
 * conditions and change scenes, and only the floor is saved.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Scene42 : Scene
{
    #region Enum Floor // Top und Bottom steht für Deck Oben und Unten
    /// <summary>
    /// TopStairs and BottomStairs mean Jerrod is currently riding that stair; speak ignores
    /// requests in these states, and checkFloor replaces them once the ride ends.
    /// </summary>
    enum Floor { Top, TopStairs, Middle, Bottom, BottomStairs };
    /// <summary>
    /// Pending conversation target, resumed by stairsFinished after a stair ride; walkTo resets it
    /// to None, so a plain click cancels it.
    /// </summary>
    enum SpeakToNpc { Captain, Eric, FirstMate, None };
    #endregion

    #region Class Member Variables

    /// <summary>
    /// Added to the scene's use objects in Awake only during Storm or AfterStorm while the clip is
    /// not yet held.
    /// </summary>
    public UseObject m_kClip;

    #region General Class Variables
    private Jerrod m_kJerrod;
    private SpeakToNpc m_eSpeakToNpc = SpeakToNpc.None;
    private Floor m_eFloor;
    #endregion

    #region Class Vectors
    /// <summary>
    /// Click position after any LightRed correction in walkTo, replayed by stairsFinished when
    /// m_bMoveAfterStair is set.
    /// </summary>
    private Vector2 m_kMousePositionAtClick;
    #endregion

    #region Class Booleans
    /// <summary>
    /// Set by each stair coroutine from its argument, and it has priority over the NPC intent in
    /// stairsFinished.
    /// </summary>
    private bool m_bMoveAfterStair;
    /// <summary>
    /// Set by use and cleared only by takeClip once Jerrod is on the Middle floor, so it survives
    /// the stair rides in between.
    /// </summary>
    private bool m_bTakeClip;
    private bool m_bGoFishing;
    #endregion

    #region Class Stair Pointer
    private Stair m_kTopStair;
    private Stair m_kBottomStair;
    #endregion
    
    #region Class Integer
    /// <summary>
    /// Counts captain conversations in this scene; it is not included in saveValues.
    /// </summary>
    private int m_nSpeakToCaptain;
    #endregion

    #region Class GameObjects
    public GameObject m_kFish;
    public GameObject m_kFishingRod;
    public GameObject m_kFishingMesh;
    #endregion


	#endregion

	#region Class Override Functions

	protected override void Awake()
	{
		base.Awake();

        // Fish and rod stay hidden until startFishing reveals them.
        if(m_kFish!=null)
             m_kFish.renderer.enabled = false;

        if(m_kFishingRod!=null)
            m_kFishingRod.renderer.enabled = false;

        m_kJerrod = m_kGameManager.Jerrod;

        // The two stairs are created as new GameObjects at runtime and are activated only by the
        // go*Stairs* coroutines.
        m_kTopStair = (Stair)(new GameObject().AddComponent(typeof(Stair)));
        m_kBottomStair = (Stair)(new GameObject().AddComponent(typeof(Stair)));

        m_kTopStair.initialize(14.55f, 9.5f, Defines.Scene42.TopStairsWidth, 1494.0f, Defines.Scene42.GoDownTopStairRect,
                               Defines.Scene42.GoUpTopStairRect, Defines.Scene42.ReachedTopStairTopRect, Defines.Scene42.ReachedTopStairBottomRect, true);
        m_kBottomStair.initialize(9.1f, 7.7f, Defines.Scene42.BottomStairsWidth, 1745.0f, Defines.Scene42.GoDownBottomStairRect,
                                  Defines.Scene42.GoUpBottomStairRect, Defines.Scene42.ReachedBottomStairTopRect, Defines.Scene42.ReachedBottomStairBottomRect, false);
        
        DebugDraw.hdRectangle(Defines.Scene42.GoUpBottomStairRect, PixelCheck.Orange, 3.0f);
        
        // The clip is offered only in storm-related states and only until it is collected;
        // otherwise its desk hint is hidden.
        if ((ParserValues.getCondition("Storm") || ParserValues.getCondition("AfterStorm")) &&
            !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.ClipId]))
            m_akUseObjects.Add(m_kClip);
        else
            Tools.findGameObject<ItemHint>("Clip_Desk").IsVisible = false;

        if(ParserValues.getCondition("LowOnFood"))
        {
            Debug.Log("ChangeName");
            Texture2D kTexture = null;
            kTexture = m_kGameManager.InputTouch.getTexture("water", "look");
            Debug.Log("NameBefore: " + (kTexture != null ? kTexture.name : "null"));
            
            // Regex.Replace swaps every "look" in the water texture's name for "use"; change()
            // performs the reverse swap.
            if(kTexture!=null)
                kTexture.name = Regex.Replace(kTexture.name, "look", "use");

            Debug.Log("NameAfter: " + (kTexture != null ? kTexture.name : "null"));
        }

        if (ParserValues.getCondition("Storm"))
            m_kGameManager.Sound.playMusic("StormWaves", 0.25f, true);
        else
            m_kGameManager.Sound.playMusic("Wind_Harbor", 0.25f, true);
	}

	protected override void Update()
    {
        // After five minutes on the burning-coal timer the scene sets AfterBurningCoal and
        // switches to scene 35.
        if(Timings.BurningCoalTimer.IsRunning && Timings.BurningCoalTimer.timeElapsedInMinutes()>=5.0f)
        {
            ParserValues.addCityCondition("AfterBurningCoal");
            StartCoroutine(changeScene(35));
        }

        // The else-if handles at most one finished stair per frame; FinishedMoving is reset before
        // stairsFinished so the same ride is not processed twice.
        if (m_kTopStair.FinishedMoving)
        {
            m_kTopStair.IsActive = false;
            m_kTopStair.FinishedMoving = false;
            stairsFinished();
        }
        else if (m_kBottomStair.FinishedMoving)
        {
            m_kBottomStair.IsActive = false;
            m_kBottomStair.FinishedMoving = false;
            stairsFinished();
        }
    }
    #endregion

    #region Class Private Functions

    /// <summary>
    /// Resumes whatever started the stair ride, in priority order: clip, fishing, stored click,
    /// then the NPC. Each resumed call re-evaluates the new floor and may start the next stair,
    /// which is how two-stair trips chain. Example, clip from Top: use sets m_bTakeClip, takeClip
    /// starts goTopStairsDown, and the ride ends on Middle. use("Clip") then runs again, and
    /// takeClip clears the flag and parses "take clip".
    /// </summary>
    private void stairsFinished()
    {
        checkFloor();

        // With keyboard movement active, no pending intent is resumed and the flags stay as they
        // were.
        if (GameData.keyboardMovement())
            return;

        if (m_bTakeClip)
            use("Clip");
        else if (m_bGoFishing)
            use("water");
        else if (m_bMoveAfterStair)
            StartCoroutine(walkTo(m_kMousePositionAtClick));
        else if (m_eSpeakToNpc == SpeakToNpc.Captain)
            StartCoroutine(moveToCaptain());
        else if (m_eSpeakToNpc == SpeakToNpc.Eric)
            StartCoroutine(moveToEric());
        else if (m_eSpeakToNpc == SpeakToNpc.FirstMate)
            StartCoroutine(moveToFirstMate());
    }

    /// <summary>
    /// Moves to the stored click, first detouring to a deck-specific waypoint. On Top the waypoint
    /// (1860,782) is used unless the target lies in the right-corner rect. On Middle the waypoint
    /// (1487,490) is used when the target's HD x is at least 1485. On any other floor nothing
    /// moves.
    /// </summary>
    private IEnumerator moveToMousePosition()
    {
        Vector2 kMousePositionHd = Calculator.ScreenToHd(m_kMousePositionAtClick);

        if (m_eFloor == Floor.Top)
        {
            if (Defines.Scene42.TopFloorRightCornerRect.Contains(kMousePositionHd))
                m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
            else
            {
                yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1860.0f, 782.0f)));
                m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
            }
        }
        else if (m_eFloor == Floor.Middle)
        {
            if (kMousePositionHd.x >= 1485)
            {
                yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1487, 490)));
                m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
            }
            else
                m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
        }

        yield return null;
    }

    /// <summary>
    /// Floor is derived from which stair-end rectangle contains Jerrod's HD position. Both the top
    /// stair's lower end and the bottom stair's upper end count as Middle. Any position outside all
    /// three rects becomes Bottom.
    /// </summary>
    private void checkFloor()
    {
        if (Defines.Scene42.ReachedTopStairBottomRect.Contains(m_kJerrod.getHdPosition()) || 
            Defines.Scene42.ReachedBottomStairTopRect.Contains(m_kJerrod.getHdPosition()))
            m_eFloor = Floor.Middle;
        else if (Defines.Scene42.ReachedTopStairTopRect.Contains(m_kJerrod.getHdPosition()))
            m_eFloor = Floor.Top;
        else
            m_eFloor = Floor.Bottom;
    }

    /// <summary>
    /// Each stair coroutine walks to the stair entry and checks that Jerrod stands inside the
    /// stair's start rect. If he does not, it logs an error and stops, leaving the stair inactive
    /// and the floor unchanged. On success it activates the stair, stores the resume flag and marks
    /// the floor as on-stairs.
    /// </summary>
    private IEnumerator goTopStairsUp(bool bMoveAfterStair)
    {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(1490.0f, 517.0f)));
        if (!Defines.Scene42.GoUpTopStairRect.Contains(m_kJerrod.getHdPosition()))
        {
            Debug.LogError("Didnt Reach StartBottomRect From TopStairs");
            yield break;
        }
        m_kTopStair.IsActive = true;
        m_bMoveAfterStair = bMoveAfterStair;
        m_eFloor = Floor.TopStairs;
    }

    private IEnumerator goTopStairsDown(bool bMoveAferStair)
    {
        // From anywhere outside the right-corner rect Jerrod first walks to (1860,782). He then
        // moves directly to (1825,786), which must fall inside GoDownTopStairRect.
        if (!Defines.Scene42.TopFloorRightCornerRect.Contains(m_kJerrod.getHdPosition()))
            yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(1860.0f, 782.0f)));

        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1825.0f, 786.0f)));

        if (!Defines.Scene42.GoDownTopStairRect.Contains(m_kJerrod.getHdPosition()))
        {
            Debug.LogError("Didnt Reach StartTopRect From TopStairs");
            yield break;
        }

        m_kTopStair.IsActive = true;
        m_bMoveAfterStair = bMoveAferStair;
        m_eFloor = Floor.TopStairs;

    }

    private IEnumerator goBottomStairsUp(bool bMoveAfterSTair)
    {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(1870.0f, 410.0f)));
        if (!Defines.Scene42.GoUpBottomStairRect.Contains(m_kJerrod.getHdPosition()))
        {
            Debug.LogError("Didnt Reach StartBottomRect From BottomStairs");
            yield break;
        }

        m_kBottomStair.IsActive = true;
        m_bMoveAfterStair = bMoveAfterSTair;
        m_eFloor = Floor.BottomStairs;
    }

    private IEnumerator goBottomStairsDown(bool bMoveAfterStair)
    {
        yield return StartCoroutine(m_kJerrod.MovementMouse.startHd(new Vector2(1745.0f, 495.0f)));
        if (!Defines.Scene42.GoDownBottomStairRect.Contains(m_kJerrod.getHdPosition()))
        {
            Debug.LogError("Didnt Reach StartTopRect From BottomStairs");
            yield break;
        }

        m_kBottomStair.IsActive = true;
        m_bMoveAfterStair = bMoveAfterStair;
        m_eFloor = Floor.BottomStairs;
    }

    #endregion

    #region Class Public Functions

    /// <summary>
    /// Resets the NPC intent, resolves the clicked colour and dispatches on it. A LightRed pixel is
    /// replaced by a nearby scene colour and position found by searchSceneColor, which adjusts
    /// kMousePosition through ref. Colours not listed here do nothing.
    /// </summary>
    public override IEnumerator walkTo(Vector2 kMousePosition)
    {
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        m_eSpeakToNpc = SpeakToNpc.None;

        if (PixelCheck.compare(kColor, PixelCheck.LightRed))
            kColor = m_kJerrod.MovementMouse.Collision.searchSceneColor(ref kMousePosition);

        m_kMousePositionAtClick = kMousePosition;
        if (PixelCheck.compare(kColor, PixelCheck.Gray))
            clickedGrayColor();
        else if (PixelCheck.IsWhite(kColor))
            clickedWhiteColor();
        else if (PixelCheck.compare(kColor, PixelCheck.DarkGray))
            clickedDarkGrayColor();
        else if (PixelCheck.compare(kColor, PixelCheck.LightGray))
            clickedLightGrayColor();
        else if (PixelCheck.compare(kColor, PixelCheck.Purple))
            clickedPurpleSceneEnd();
        else if (PixelCheck.compare(kColor, PixelCheck.DarkBlue))
            clickedBlueSceneEnd();

        yield return null;
    }

    /// <summary>
    /// Scene ends go through the same colour dispatch as normal clicks, so an exit on another deck
    /// is reached via the stairs.
    /// </summary>
    public override IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        StartCoroutine(walkTo(kMousePosition));

        yield return null;
    }

    /// <summary>
    /// Purple exits are left from Bottom. Example from Top: goTopStairsDown(true) ends on Middle,
    /// and stairsFinished replays walkTo. Purple on Middle then starts goBottomStairsDown(true),
    /// and on Bottom the replay calls startMoveToSceneEnd.
    /// </summary>
    private void clickedPurpleSceneEnd()
    {
        if (m_eFloor == Floor.Bottom)
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        else if (m_eFloor == Floor.Middle)
            StartCoroutine(goBottomStairsDown(true));
        else if (m_eFloor == Floor.Top)
            StartCoroutine(goTopStairsDown(true));
    }

    /// <summary>
    /// Blue exits mirror the purple ones and are left from Top, climbing one stair per replay.
    /// </summary>
    private void clickedBlueSceneEnd()
    {
        if (m_eFloor == Floor.Top)
            m_kGameManager.Jerrod.MovementMouse.startMoveToSceneEnd(m_kMousePositionAtClick);
        else if (m_eFloor == Floor.Middle)
            StartCoroutine(goTopStairsUp(true));
        else if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(true));
    }

    /// <summary>
    /// Routes by floor: from Top it descends and replays the click, while from Middle and Bottom it
    /// only rides the stair without moving further.
    /// </summary>
    private void clickedLightGrayColor()
    {
        if (m_eFloor == Floor.Top)
            StartCoroutine(goTopStairsDown(true));
        else if (m_eFloor == Floor.Middle)
            StartCoroutine(goBottomStairsDown(false));
        else if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(false));
    }

    /// <summary>
    /// Gray targets are walked to directly only from Middle; from the other decks a stair ride with
    /// replay comes first.
    /// </summary>
    private void clickedGrayColor()
    {
        if (m_eFloor == Floor.Top)
            StartCoroutine(goTopStairsDown(true));
        else if (m_eFloor == Floor.Middle)
            m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
        else if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(true));
    }

    /// <summary>
    /// Routes by floor: only the Bottom case replays the click after the ride; Top and Middle just
    /// change deck.
    /// </summary>
    private void clickedDarkGrayColor()
    {
        if (m_eFloor == Floor.Top)
            StartCoroutine(goTopStairsDown(false));
        else if (m_eFloor == Floor.Middle)
            StartCoroutine(goTopStairsUp(false));
        else if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(true));
    }

    /// <summary>
    /// White targets are walked to directly only from Top; Middle and Bottom climb and replay.
    /// </summary>
    private void clickedWhiteColor()
    {
        if (m_eFloor == Floor.Top)
            m_kJerrod.MovementMouse.start(m_kMousePositionAtClick);
        else if (m_eFloor == Floor.Middle)
            StartCoroutine(goTopStairsUp(true));
        else if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(true));
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    /// <summary>
    /// Pairs each queued NPC with a target position by enumeration index, so
    /// m_afQueueTargetPositions needs at least as many entries as m_akQueueNpcs has keys. The NPC
    /// timer is stopped after each spawn.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
        if (!m_bSpawnNpcs)
            return;

        
        int nIndex = 0;
        foreach (int nNpcId in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(nNpcId, m_akQueueNpcs[nNpcId], m_afQueueTargetPositions[nIndex]);
			m_kNpcTimer.stop();	
            nIndex++;
        }
    }

    /// <summary>
    /// Dispatches string events raised elsewhere; unknown event names are ignored.
    /// </summary>
    public override void startEvent(string sEvent)
    {
        if (sEvent == "SpeakWithCaptain")
            speakWithCaptain();
        else if (sEvent == "ShipCollideIceberg")
            StartCoroutine(collideWithIceberg());
        else if(sEvent == "TakeClip")
        {
            // Taking the clip adds it to the inventory, disables its use object and hint, and then
            // checks whether the storm item set is complete.
            new ItemHandler().addItem(Defines.Items.ClipId, 1);
            m_kClip.IsActive = false;
            Tools.findGameObject<ItemHint>("Clip_Desk").IsVisible = false;

            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeGround"));
            checkChangeMapWhileStorm();
        }
        else if(sEvent == "StartFishing")
            StartCoroutine(startFishing());
        else if(sEvent == "SpeakedEric")
        {
            // The Eric outcome runs only on the first talk. With the bible in the inventory,
            // TalkedToEric is set and immediately removed again, SecondMap is added, and the scene
            // changes to 37.
            if (!ParserValues.getCondition("TalkedToEric")) 
            {
                ParserValues.addCityCondition("TalkedToEric");

                if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.BibleId])) 
                {
                    ParserValues.addCityCondition("SecondMap");
                    ParserValues.removeCityCondition("TalkedToEric");
                    StartCoroutine(changeScene(37));
                }
            }
        }
        else if (sEvent == "JerrodDies")
        {
            // CrashWithIceberg is cleared before the death sequence starts.
            ParserValues.removeCondition("CrashWithIceberg");
            StartCoroutine(m_kGameManager.jerrodDies());
        }

        else if (sEvent == "TakeFish")
            takeFish();
    }
    
    /// <summary>
    /// Ends the food quest: clears LowOnFood and EndFishing, restores interaction, adds the
    /// follow-up conditions and switches to scene 39.
    /// </summary>
    private void takeFish()
    {
        ParserValues.removeCityCondition("LowOnFood");
        ParserValues.removeCondition("EndFishing");
        GameData.preventInteraction(false);
        ParserValues.addCityCondition("AfterLowOnFood");
        ParserValues.addCityCondition("AfterCape");

        StartCoroutine(changeScene(39));
    }

    /// <summary>
    /// Waits until no message is visible, then one more second, before the death sequence.
    /// </summary>
    private IEnumerator endGame()
    {
        while (m_kGameManager.MessageHandler.IsVisible)
            yield return new WaitForEndOfFrame();

        yield return new WaitForSeconds(1.0f);
        StartCoroutine(m_kGameManager.jerrodDies());
    }
    
    /// <summary>
    /// Active only during Storm. Once scrap, string and clip are all in the inventory, Storm is
    /// swapped for AfterStorm, FifthsMap is added and the scene changes to 38.
    /// </summary>
    private void checkChangeMapWhileStorm()
    {
        if (!ParserValues.getCondition("Storm"))
            return;

        if (ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.ScrapId]) && ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StringId]) &&
            ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.ClipId]))
        {
            ParserValues.addCityCondition("FifthsMap");
            ParserValues.addCityCondition("AfterStorm");
            ParserValues.removeCityCondition("Storm");

            StartCoroutine(changeScene(38));
        }
    }
    /// <summary>
    /// Reverts the water texture name from "use" to "look", undoing the LowOnFood rename in Awake;
    /// it returns early if no such texture is found.
    /// </summary>
    public override void change()
    {
        base.change();

        Texture2D kTexture = null;
        kTexture = m_kGameManager.InputTouch.getTexture("water", "use");
        
        if (kTexture == null)
            return;

        kTexture.name = Regex.Replace(kTexture.name, "use", "look");
    }

    /// <summary>
    /// Fixed timeline with interaction blocked. After the walk there are waits of 1, 1.23, 5.75,
    /// 0.15 and 3.5 seconds, about 11.6 s in total. The fishing mesh is placed 1.12 units below
    /// Jerrod with his rotation. The fish appears at the pull, then EndFishing is set, five items
    /// are dropped and Fishing is removed.
    /// </summary>
    private IEnumerator startFishing()
    {
        GameData.preventInteraction(true);
        yield return StartCoroutine(m_kJerrod.Movement.moveToHd(Defines.Scene42.FishingPoint));
        // The facing turn is not awaited; the one-second wait that follows covers it.
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition()+Vector3.left));
        yield return new WaitForSeconds(1.0f);

        ParserValues.addCondition("Fishing");
        m_kFishingMesh.transform.position = new Vector3(m_kJerrod.Transform.position.x, m_kJerrod.Transform.position.y - 1.12f, m_kJerrod.Transform.position.z);
        m_kFishingMesh.transform.eulerAngles = new Vector3(m_kJerrod.Transform.eulerAngles.x, m_kJerrod.Transform.eulerAngles.y, m_kJerrod.Transform.eulerAngles.z);
        m_kFishingRod.renderer.enabled = true;

        m_kFishingMesh.animation.CrossFade("FishingThrow");
        m_kJerrod.Animation.start("FishingThrow", false);
        yield return new WaitForSeconds(1.23f);

        m_kFishingMesh.animation.CrossFade("FishingIdle");
        m_kJerrod.Animation.start("FishingIdle", true);
        yield return new WaitForSeconds(5.75f);

        m_kFishingMesh.animation.CrossFade("FishingPull");
        yield return new WaitForSeconds(0.15f);
        m_kGameManager.Sound.playSfx("TakeFish", false, 0.25f);
        m_kFish.renderer.enabled = true;
        m_kJerrod.Animation.start("FishingPull", false);
        yield return new WaitForSeconds(3.5f);
        GameData.preventInteraction(false);

        ParserValues.addCondition("EndFishing");
        ItemHandler kItemhandler = new ItemHandler();
        kItemhandler.dropItem(Defines.Items.StickId);
        kItemhandler.dropItem(Defines.Items.HamId);
        kItemhandler.dropItem(Defines.Items.ScrapId);
        kItemhandler.dropItem(Defines.Items.StringId);
        kItemhandler.dropItem(Defines.Items.ClipId);
        ParserValues.removeCondition("Fishing");
    }

    /// <summary>
    /// Each talk replaces the previous TalkedCaptainN condition with the next, so the first three
    /// talks yield TalkedCaptain1, 2 and 3. From the third talk onward CrashWithIceberg is added
    /// and the iceberg sound plays on every further talk.
    /// </summary>
    private void speakWithCaptain()
    {
        m_nSpeakToCaptain++;
        ParserValues.addCondition("TalkedCaptain" + m_nSpeakToCaptain);
        ParserValues.removeCondition("TalkedCaptain" + (m_nSpeakToCaptain - 1));

        if (m_nSpeakToCaptain >= 3)
        {
            ParserValues.addCondition("CrashWithIceberg", true);
            m_kGameManager.Sound.playSfx("Iceberg", false, 0.45f);
        }
    }

    /// <summary>
    /// Only waits until no message is visible; the iceberg event has no further effect here.
    /// </summary>
    private IEnumerator collideWithIceberg()
    {
        while (m_kGameManager.MessageHandler.IsVisible)
            yield return new WaitForEndOfFrame();

        yield return null;
    }

    public override void useItemWith(string sItem, string sObject) { }

    /// <summary>
    /// The flag is set before the attempt so that, if a stair ride is needed, stairsFinished calls
    /// use again after arrival.
    /// </summary>
    public override void use(string sCommand)
    {
        if (sCommand=="Clip")
        {
            m_bTakeClip = true;
            takeClip();
        }
        else if (sCommand=="water")
        {
            m_bGoFishing = true;
            goToFishingSpot();
        }
    }

    /// <summary>
    /// The clip is taken from Middle. The else branch also covers the on-stairs states.
    /// </summary>
    private void takeClip()
    {
        if (m_eFloor == Floor.Top)
            StartCoroutine(goTopStairsDown(false));
        else if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(false));
        else
        {
            m_bTakeClip = false;
            m_kGameManager.ParserInput.parse("take clip");
        }
    }

    /// <summary>
    /// Fishing starts from Top, which takes up to two rides from Bottom. The else branch also
    /// covers the on-stairs states.
    /// </summary>
    private void goToFishingSpot()
    {
        if(m_eFloor==Floor.Bottom)
            StartCoroutine(goBottomStairsUp(false));
        else if(m_eFloor==Floor.Middle)
            StartCoroutine(goTopStairsUp(false));        
        else
		{
            m_bGoFishing = false;
            m_kGameManager.ParserInput.parse("go fishing");
		}
    }

    /// <summary>
    /// Requests made while riding a stair are ignored. The intent is stored after StartCoroutine;
    /// any stair ride finishes in a later frame, so it is in place before stairsFinished reads it.
    /// </summary>
    public override string speak(string sNpc)
    {
        if (m_eFloor == Floor.BottomStairs || m_eFloor == Floor.TopStairs)
            return string.Empty;

        if (sNpc == "Captain")
        {
            StartCoroutine(moveToCaptain());
            m_eSpeakToNpc = SpeakToNpc.Captain;
        }
        else if (sNpc == "Eric")
        {
            StartCoroutine(moveToEric());
            m_eSpeakToNpc = SpeakToNpc.Eric;
        }
        else if (sNpc == "FirstMate")
        {
            StartCoroutine(moveToFirstMate());
            m_eSpeakToNpc = SpeakToNpc.FirstMate;
        }

        return String.Empty;
    }

    /// <summary>
    /// Eric is reached on Top outside the storm and on Bottom during it. Each call moves at most
    /// one stair and relies on stairsFinished to call it again. Example without storm from Bottom:
    /// up the bottom stair to Middle, up the top stair to Top, then walk to him and start the
    /// conversation.
    /// </summary>
    private IEnumerator moveToEric()
    {
        if (!ParserValues.getCondition("Storm"))
        {
            if (m_eFloor == Floor.Bottom)
                StartCoroutine(goBottomStairsUp(false));
            else if (m_eFloor == Floor.Middle)
                StartCoroutine(goTopStairsUp(false));
            else
            {
                yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene42.EricSpeakPosition));
                Conversation.startWith("Eric");
            }
        }
        else
        {
            if (m_eFloor == Floor.Bottom)
                Conversation.startWith("Eric");
            else if (m_eFloor == Floor.Middle)
                StartCoroutine(goBottomStairsDown(false));
            else
                StartCoroutine(goTopStairsDown(false));
        }
        yield return null;
    }

    /// <summary>
    /// The first mate is always reached on Top, climbing one stair per call.
    /// </summary>
    private IEnumerator moveToFirstMate()
    {
        if (m_eFloor == Floor.Bottom)
            StartCoroutine(goBottomStairsUp(false));
        else if (m_eFloor == Floor.Middle)
            StartCoroutine(goTopStairsUp(false));
        else
        {
            yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene42.FirstMateSpeakPosition));
            Conversation.startWith("FirstMate");
        }
        yield return null;
    }

    /// <summary>
    /// The captain stands on Middle outside the storm and on Top, at a separate position, during
    /// it. Other floors move one stair toward him.
    /// </summary>
    private IEnumerator moveToCaptain()
    {
        if (!ParserValues.getCondition("Storm"))
        {
            if (m_eFloor == Floor.Top)
                StartCoroutine(goTopStairsDown(false));
            else if (m_eFloor == Floor.Bottom)
                StartCoroutine(goBottomStairsUp(false));
            else
            {
                yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene42.CaptainSpeakPosition));
                Conversation.startWith("Captain");
            }
        }
        else
        {
            if (m_eFloor == Floor.Top)
            {
                yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene42.CaptainStormSpeakPosition));
                Conversation.startWith("Captain");
            }
            else if (m_eFloor == Floor.Bottom)
                StartCoroutine(goBottomStairsUp(false));
            else
                StartCoroutine(goTopStairsUp(false));
        }
        yield return null;
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    /// <summary>
    /// The spawn colour fixes the starting floor: purple means Bottom and blue means Top. Any other
    /// colour keeps the current floor, and the spawn position is never reported as fixed.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Purple))
            m_eFloor = Floor.Bottom;
        else if (PixelCheck.compare(kSpawnColor, PixelCheck.Blue))
            m_eFloor = Floor.Top;

        return false;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }

    public override string debugState()
    {
        return "Floor: " + m_eFloor;
    }

    /// <summary>
    /// Only the first value is read, case-insensitively. Null, empty or unrecognised values,
    /// including the on-stairs names that saveValues can write, leave the floor unchanged.
    /// </summary>
    public override void load(System.Collections.Generic.List<string> asValues)
    {
        if (asValues == null || asValues.Count == 0)
            return;

        if (asValues[0].ToLower() == "middle")
            m_eFloor = Floor.Middle;
        else if (asValues[0].ToLower() == "top")
            m_eFloor = Floor.Top;
        else if (asValues[0].ToLower() == "bottom")
            m_eFloor = Floor.Bottom;
    }

    /// <summary>
    /// Saves only the floor name, so pending intents, flags and the captain counter are not
    /// persisted.
    /// </summary>
    public override List<string> saveValues()
    {
        List<string> asSaveValues = new List<string>();
        asSaveValues.Add(m_eFloor.ToString());
        return asSaveValues;
    }

	private void SetTopDeck(bool _back)
	{}
    #endregion
}
