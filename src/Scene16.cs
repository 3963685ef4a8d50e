/*
 * Runs the street scene with the ticket seller, the coach and the livery horse. Talking to someone
 * or using the ticket on them first checks whether Jerrod stands in the matching rectangle. If he
 * does, a command goes straight to the parser; if not, a coroutine walks him there and then sends
 * it. The parser reports back through startEvent, which sets or clears ParserValues conditions and
 * starts animations and walks. The "EnterCarriage" event runs the boarding cutscene: it parents
 * Jerrod to the coach, keeps the coach across the load and loads level 15.
 */
using UnityEngine;
using System.Collections;

public class Scene16 : Scene  {

    // #######    public    #######

    public GameObject m_kShortmanObject;
    public GameObject m_kCoachmanObject;
    public GameObject m_kLiveryHorseObject;

    public Texture2D m_kPoster;

    // #######    //public    #######

    // #######    private   #######

    private Shortman m_kShortman;
    private Carriage3 m_kCoachman;
    private HorseInLivery m_kLiveryHorse;

    /// <summary>
    /// Started by the "HorseKicked" event. Update stops it and removes the "HorseKicked" condition
    /// once at least 24 seconds have passed, so a kick at 0 s is cleared on the first frame at or
    /// after 24 s.
    /// </summary>
    private Timer m_kKickedByHorseTimer = new Timer();

    // #######    //private   #######

    protected override void Awake() {
        base.Awake();

        // The poster is placed only when the "GoldRush" condition is set.
        if(ParserValues.getCondition("GoldRush")) {
            placePoster();
        }

        m_kShortman = m_kShortmanObject.GetComponent(typeof(Shortman)) as Shortman;

        m_kCoachman = m_kCoachmanObject.GetComponent(typeof(Carriage3)) as Carriage3;
        // The coach door is added as a usable object only when the coach object carries a
        // Carriage3 component.
        if(m_kCoachman != null) {
            UseObject kDoor = m_kCoachman.door();
            m_akUseObjects.Add(kDoor);
        }

        m_kLiveryHorse = m_kLiveryHorseObject.GetComponent(typeof(HorseInLivery)) as HorseInLivery;



        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
    }

    protected override void Update() {
        if(m_kKickedByHorseTimer.IsRunning && m_kKickedByHorseTimer.timeElapsedInSeconds() >= 24.0f) {
            m_kKickedByHorseTimer.stop();
            ParserValues.removeCondition("HorseKicked");
        }
    }

    protected override void spawnNpc() {
        base.spawnNpc();
    }

    /// <summary>
    /// Only "ShortMan" and "Coachman3" are handled here. Any other name gets the base scene's
    /// answer.
    /// </summary>
    public override string speak(string sNpc) {
        if(sNpc == "ShortMan") {

            return speakToShortman();

        } else if(sNpc == "Coachman3") {

            return speakToCoach();

        }

        return base.speak(sNpc);
    }

    /// <summary>
    /// If the carriage stands in front of the hutch, Jerrod is sent to board it and an empty string
    /// is returned. Otherwise the string "speak driver" is returned to the caller instead.
    /// </summary>
    private string speakToCoach() {
        if(ParserValues.getCondition("CarriageInFrontOfHutch")) {
            StartCoroutine(moveIntoCarriage());
        } else {
            return "speak driver";
        }

        return string.Empty;
    }

    /// <summary>
    /// The branch depends on two things: where the shortman is ("ShortManInHutch") and whether
    /// Jerrod's HD position lies in the matching rectangle. Every path returns an empty string,
    /// because the real response comes from a command sent to the parser, either at once or after a
    /// walk.
    /// </summary>
    private string speakToShortman() {
        if(ParserValues.getCondition("ShortManInHutch") == false) {
            if(Defines.Scene16.ShortmanOutsideRect.Contains(m_kGameManager.Jerrod.getHdPosition())) {
                // Holding the ticket turns the talk into showing it instead of buying one.
                if(ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StageTicketId])) {
                    m_kGameManager.ParserInput.parse("show ticket");
				} else {
					m_kGameManager.ParserInput.parse("buy ticket");
				}
            } else {
                // Passing false makes the walk end with "buy ticket" whether or not a ticket is
                // held.
                StartCoroutine(moveInFrontOfHutch(false));
            }
                   
        } else {
            if(Defines.Scene16.ShortmanInsideRect.Contains(m_kGameManager.Jerrod.getHdPosition())) {
                // Inside the hutch, talking always leads to a purchase, even if a ticket is held.
                // The walk-in path below shows the ticket instead when one is held.
                m_kGameManager.ParserInput.parse("buy ticket");
            } else {
                StartCoroutine(moveIntoHutch());
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Jerrod walks to EnterCoachPoint only if he is outside EnterCoachRectangle. "enter" is parsed
    /// after the walk finishes.
    /// </summary>
    private IEnumerator moveIntoCarriage() {
        Jerrod kJerrod = m_kGameManager.Jerrod;
        if(Defines.Scene16.EnterCoachRectangle.Contains(kJerrod.getHdPosition()) == false) {
            yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene16.EnterCoachPoint));
        }

        m_kGameManager.ParserInput.parse("enter");

        yield return null;
    }

    /// <summary>
    /// Using the ticket on the shortman mirrors speakToShortman, but with no walk needed, or with
    /// the walk in front of the hutch, it always shows the ticket. The walk into the hutch still
    /// picks show or buy from the inventory. Using the ticket on the coachman shows it at once
    /// inside ShowTicketToCoachRect; otherwise Jerrod walks to ShowTicketToCoachPoint first. Any
    /// other item or object is ignored.
    /// </summary>
    public override void useItemWith(string sItem, string sObject) {
        if(sItem == Defines.Items.Names[Defines.Items.StageTicketId] && sObject == "ShortMan") {
            if(ParserValues.getCondition("ShortManInHutch") == false) {
                if(Defines.Scene16.ShortmanOutsideRect.Contains(m_kGameManager.Jerrod.getHdPosition())) {
                    m_kGameManager.ParserInput.parse("show ticket");
                } else {
                    StartCoroutine(moveInFrontOfHutch(true));
                }
            } else {
                if(Defines.Scene16.ShortmanInsideRect.Contains(m_kGameManager.Jerrod.getHdPosition())) {
                    m_kGameManager.ParserInput.parse("show ticket");
                } else {
                    StartCoroutine(moveIntoHutch());
                }
            }
        } else if(sItem == Defines.Items.Names[Defines.Items.StageTicketId] && sObject == "Coachman3") {
            // Draws ShowTicketToCoachRect, converted from HD to screen coordinates, in gray.
            DebugDraw.rectangle(Calculator.HdRectToScreenRect(Defines.Scene16.ShowTicketToCoachRect), Color.gray, 10.0f);
            if(Defines.Scene16.ShowTicketToCoachRect.Contains(m_kGameManager.Jerrod.getHdPosition()) == false) {
                StartCoroutine(moveToCoach());
            } else {
                m_kGameManager.ParserInput.parse("show ticket");
            }
        }
    }

    /// <summary>
    /// Walks without checking the position first; useItemWith calls this only when Jerrod is
    /// outside the coach rectangle.
    /// </summary>
    private IEnumerator moveToCoach() {
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene16.ShowTicketToCoachPoint));

        m_kGameManager.ParserInput.parse("show ticket");
    }

    /// <summary>
    /// Whether to show or buy is decided after the walk, from the inventory at arrival time.
    /// </summary>
    private IEnumerator moveIntoHutch() {
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene16.InsideHutchPosition));

        if(ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.StageTicketId])) {
            m_kGameManager.ParserInput.parse("show ticket");
        } else {
            m_kGameManager.ParserInput.parse("buy ticket");
        }
    }

    /// <summary>
    /// The tiles under the shortman's foot rectangle are locked before the walk starts, so the
    /// pathfinding sees them as locked while choosing the route. The flag picks the command parsed
    /// on arrival.
    /// </summary>
    private IEnumerator moveInFrontOfHutch(bool bShowTicket) {
        m_kGameManager.AStarMouseMovement.lockTiles(m_kShortman.footRect(), true);
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene16.OutsideHutchPosition));
        if(bShowTicket) {
            m_kGameManager.ParserInput.parse("show ticket");
        } else {
            m_kGameManager.ParserInput.parse("buy ticket");
        }
    }

    /// <summary>
    /// Checks the message handler once per frame end and waits until no message is visible, so the
    /// walk starts only after the text closes. The look-at is started without waiting for it to
    /// finish.
    /// </summary>
    private IEnumerator moveOutsideHutch() {
        while(m_kGameManager.MessageHandler.IsVisible) {
            yield return new WaitForEndOfFrame();
        }

        yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(Defines.Scene16.OutsideHutchPosition));
        StartCoroutine(m_kGameManager.Jerrod.Movement.startLookAt(Calculator.HdPixelToUnity(Defines.Scene16.LookHutchPosition)));
    }

    /// <summary>
    /// A blue collision color shifts the target 385 units left in x; for example, 1900 becomes
    /// 1515. Every other color returns false and leaves the target unchanged.
    /// </summary>
    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition) {
        if(PixelCheck.compare(kColor, PixelCheck.Blue)) {
            kTargetPosition.x -= 385.0f;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the "Door" command is handled, and it is routed through the parser as "enter coach".
    /// </summary>
    public override void use(string sCommand) {
        if(sCommand == "Door") {
            m_kGameManager.ParserInput.parse("enter coach");
        }
    }

    public override void startEvent(string sEvent) {
        if(sEvent == "StartGoOutside") {

            // While "StartGoOutside" is set, the "HorseKicked" event is ignored. The "GoOutside"
            // event clears it again.
            ParserValues.addCondition(sEvent, true);
            StartCoroutine(moveOutsideHutch());

        } else if(sEvent == "GoOutside") {
            
            ParserValues.removeCondition("StartGoOutside");
            StartCoroutine(m_kShortman.moveInFrontOfLivery());

        } else if(sEvent == "ShortManArrivedOutside") {

            ParserValues.removeCondition("ShortManArrivedOutside");
            
        } else if(sEvent == "ShowedTicket") {

            // Stored as a city condition, unlike the scene conditions set elsewhere in this
            // method.
            ParserValues.addCityCondition("ShowTicket");

            StartCoroutine(m_kCoachman.moveInFrontOfLivery());

            m_kShortman.Animation.start("TakeStand", false);

            StartCoroutine(m_kGameManager.Jerrod.Animation.startTakeAnimation("TakeStand"));

            // The ticket is removed when it is handed over.
            m_kGameManager.Inventory.dropItem(Defines.Items.StageTicketId);

            StartCoroutine(shortmanSpeakToHarry());
            
        } else if(sEvent == "GoInside") {
            
            ParserValues.removeCondition("ShortManArrivedOutside");
            
            StartCoroutine(m_kShortman.moveIntoHutch());
            
        } else if(sEvent == "EnterCarriage") {
            
            StartCoroutine(enterCarriage());
            
        } else if(sEvent == "HorseKicked") {
            
            // No kick, point loss or timer while the shortman is being sent outside.
            if(ParserValues.getCondition("StartGoOutside")) {
                return;
            }

            ParserValues.addCondition(sEvent, true);
            
            // Each kick that gets past the check above costs one point and restarts the 24-second
            // timer.
            GameData.addPoints(-1);
            
            StartCoroutine(horseKick());
            
            m_kKickedByHorseTimer.start();
        }
    }

    /// <summary>
    /// After one second, the shortman turns toward HD point (1450, 350), but only if a message is
    /// still on screen.
    /// </summary>
    private IEnumerator shortmanSpeakToHarry() {
        yield return new WaitForSeconds(1.0f);
        
        if(m_kGameManager.MessageHandler.IsVisible) {
             StartCoroutine(m_kShortman.Movement.startLookAt(Calculator.HdPixelToUnity(new Vector2(1450, 350))));
        }
    }

    /// <summary>
    /// The message handler waits and interaction is blocked for the whole sequence. Jerrod faces
    /// right, the horse plays its kick once, and Jerrod's kicked sequence runs to its end before
    /// both are released.
    /// </summary>
    private IEnumerator horseKick() {
        m_kGameManager.MessageHandler.Wait = true;

        GameData.preventInteraction(true);

        yield return StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition() + Vector3.right));

        m_kLiveryHorse.Animation.start("Horse_Kick", false);

        yield return StartCoroutine(m_kGameManager.Jerrod.kickedByHorse());

        GameData.preventInteraction(false);

        m_kGameManager.MessageHandler.Wait = false;
    }

    /// <summary>
    /// The boarding steps run in a fixed order. Input is blocked and the cutscene flag is set.
    /// Jerrod walks to the coach point, faces up and starts climbing. The door opens, Jerrod is
    /// raised slowly and his shadow is hidden. The door closes, he is parented to the coach, and
    /// the coach drives off before level 15 loads.
    /// </summary>
    private IEnumerator enterCarriage() {
        GameData.preventInteraction(true);
        GameData.cutScene(true);

        yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(Defines.Scene16.EnterCoachPoint));

        Jerrod kJerrod = m_kGameManager.Jerrod;

        yield return StartCoroutine(kJerrod.Movement.startLookAt(kJerrod.getPosition() + Vector3.up));

        // The -2 z offset applies only during the climb; it is reset to 0 after the 1.1-second
        // wait below.
        Tools.jerrodDynamic().offsetZ(-2.0f);

        kJerrod.Animation.start("ClimbInStage", true);

        yield return new WaitForSeconds(0.15f);

        yield return StartCoroutine(m_kCoachman.openDoor());

        Tools.jerrodDynamic().IsActive = false;
        
        // Not awaited: the slow upward move runs during the following waits.
        moveJerrodUp();

        yield return new WaitForSeconds(1.1f);

        Tools.jerrodDynamic().offsetZ(0.0f);

        GameObject kShadow;
        kShadow = Tools.findGameObjectChild(m_kGameManager.Jerrod.Animation.MeshNode.gameObject, "Shadow");
        kShadow.renderer.enabled = false;

        yield return new WaitForSeconds(1.9f);

        yield return StartCoroutine(m_kCoachman.closeDoor());

        // From here, Jerrod's transform follows the coach's movement.
        kJerrod.Transform.parent = m_kCoachman.Transform;

        ParserValues.addCityCondition("JerrodOnStage");

        // Marks the coach object to outlive the LoadLevel(15) call at the end.
        DontDestroyOnLoad(m_kCoachman.gameObject);

        yield return StartCoroutine(m_kCoachman.moveToScreen15());

        AnimalCollector.clear();
        
        // Replaces the speed of 1.0 set by moveJerrodUp.
        m_kGameManager.Jerrod.Movement.Speed = 8.0f;

        yield return new WaitForSeconds(0.3f);

        Application.LoadLevel(15);
    }

    /// <summary>
    /// Sets the movement speed to 1.0 and starts a move 0.2 units up in y without waiting for it.
    /// The caller resets the speed later.
    /// </summary>
    private void moveJerrodUp() {
        Vector3 kPosition = m_kGameManager.Jerrod.getPosition();
        
        m_kGameManager.Jerrod.Movement.Speed = 1.0f;
        kPosition.y += 0.2f;

        StartCoroutine(m_kGameManager.Jerrod.Movement.moveTo(kPosition));
    }
    
    /// <summary>
    /// AnimalCollector is cleared before the base scene change, as at the end of enterCarriage.
    /// </summary>
    public override void change() {
        AnimalCollector.clear();
        
        base.change();
    }

	public override string debugState() {
		// Returns the mouse position converted from screen to HD coordinates for debug output.
		return "Mouse HD: " + Calculator.ScreenToHd(new Vector2(AspectRatioEnforcer.mousePosition.x, AspectRatioEnforcer.mousePosition.y)).ToString();
	}

    /// <summary>
    /// Every spawn color and percentage gives the same point, HD pixel (1900, 75).
    /// </summary>
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent) {
        return Calculator.HdPixelToUnity(new Vector2(1900, 75));
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor) {
        // Only blue spawns are fixed. This check uses == on the colors instead of
        // PixelCheck.compare.
        if(kSpawnColor == PixelCheck.Blue) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Places one plane with the poster texture at position 320. The same texture is registered
    /// with touch input under index 0.
    /// </summary>
    private void placePoster() {
        PlanePositioning kPlaneMounder = new PlanePositioning();
        kPlaneMounder.setTextures(new Texture2D[] { m_kPoster });
        kPlaneMounder.Positions = new float[] { 320.0f };

        kPlaneMounder.placePlanes();

        m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
    }
}
