/*
 * Runs a mine room whose ladder leads up to a pink exit and whose door, once it stops blocking,
 * opens a dark-green path to the scene end. Awake strips the player's torch, sets up the ladder
 * and shows the pick only under the PickIn148 condition. After that, walkTo sends each click by
 * its collision-mask colour to walking, climbing or the scene end. Floor is set by
 * isSpawnPositionFixed, by goLadderUp and by Update when the ladder reports it has finished. The
 * magnet puzzle runs as a coroutine that parses three commands in turn with interaction blocked,
 * and only the TakeSteelKey event lifts that block.
 */
using UnityEngine;

public class Scene148 : MineScene
{
    /// <summary>
    /// Ground lets clicks start walking or climbing; with Ladder those clicks do nothing.
    /// </summary>
    private enum Floor { Ground, Ladder, None }

    public Door m_kDoor;

    private Ladder m_kLadder;
    private Floor m_eFloor;
    /// <summary>
    /// Kept before searchSceneColor may move kMousePosition through its ref argument, so a white or
    /// gray click walks to the spot actually clicked.
    /// </summary>
    private Vector2 m_kMousePointAtClick = Vector2.zero;

    protected override void Awake()
    {
        base.Awake();
        m_akBlockingObjects.Add(m_kDoor);
        // Clears the flag that Scene150.change sets, so it stands only until this room is entered
        // again.
        ParserValues.removeCityCondition("AfterScene150");
        m_kPlayer = m_kGameManager.Jerrod;
        
        // The torch is removed here, and Scene149.Awake adds a new one when none is attached.
        Torchlight kTorchlight = (Torchlight)m_kPlayer.gameObject.GetComponent(typeof(Torchlight));
        if (kTorchlight != null)
            Destroy(kTorchlight);
        
        // isSpawnPositionFixed may run before Awake and create the ladder first.
        if (m_kLadder == null)
            m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
        // Only the fourth rectangle, the bottom stop, is set here, with false as the last
        // argument, as in Scene151; the downward ladders of Scene149 and Scene152 set the third
        // one instead and pass true.
        m_kLadder.initialize(Defines.Scene148.LadderStartTopRect, Defines.Scene148.LadderStartBottomRect, new Rect(), Defines.Scene148.LadderStopBottomRect, false);
        // Scene150's DropPick event sets PickIn148, so the pick lies here only after it was
        // dropped from the ladder above.
        if (!ParserValues.getCondition("PickIn148"))
            destroyLayer("pick");

        m_kGameManager.Sound.playSfx("Cave", true, 0.25f);    
    }

    protected override void Update()
    {
        base.Update();
        // Clearing FinishedMoving limits this branch to one run per climb, and turning the ladder
        // off with Floor back at Ground lets clicks move the player again.
        if (m_kLadder.FinishedMoving)
        {
            m_eFloor = Floor.Ground;
            m_kLadder.IsActive = false;
            m_kLadder.FinishedMoving = false;
        }
        // Tested every frame, so reaching this rectangle on the ladder leaves through the pink
        // exit without a click.
        if (Defines.Scene148.ChangePinkSceneRect.Contains(m_kPlayer.getHdPosition()))
            m_kGameManager.changeScene(PixelCheck.Pink);
    }

    public override System.Collections.IEnumerator walkTo(UnityEngine.Vector2 kMousePosition)
    {
        Color kColor = Tools.collisionColor(kMousePosition, m_kGameManager.m_kCollisionMask);
        m_kMousePointAtClick = kMousePosition;

        // searchSceneColor returns a nearby scene colour in place of LightRed and may shift
        // kMousePosition, which the Red and DarkGreen branches then walk to.
        if (PixelCheck.compare(kColor, PixelCheck.LightRed)) {
            kColor = m_kPlayer.MovementMouse.Collision.searchSceneColor(ref kMousePosition);
        }
        if (PixelCheck.compare(kColor, PixelCheck.DarkGray)) {
            clickedDarkGrayColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.White) || PixelCheck.compare(kColor, PixelCheck.Gray)) {
            clickedWhiteColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Pink)) {
            clickedPinkColor();
        }
        else if (PixelCheck.compare(kColor, PixelCheck.Red))
        {
            m_kPlayer.MovementMouse.startMoveToSceneEnd(kMousePosition);
        }
        else if (PixelCheck.compare(kColor, PixelCheck.DarkGreen))
        {
            // DarkGreen lies past the door, so it leads to the scene end only once the door no
            // longer blocks.
            if (!m_kDoor.IsBlocking)
                m_kPlayer.MovementMouse.startMoveToSceneEnd(kMousePosition);
        }
        yield return null;
    }

    public override System.Collections.IEnumerator moveToSceneEnd(Vector2 kMousePosition)
    {
        // Starts walkTo on its own without waiting for it, so scene-end requests get the same
        // colour checks as a click.
        StartCoroutine(walkTo(kMousePosition));
        yield return null;
    }

    #region Clicked

    /// <summary>
    /// A pink click climbs just like dark gray, and likewise only from the ground.
    /// </summary>
    private void clickedPinkColor()
    {

        if (m_eFloor == Floor.Ground)
        {
            StartCoroutine(goLadderUp());
        }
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

    /// <summary>
    /// The mouse walk may stop short of the rectangle, so a straight move to its centre follows;
    /// the ladder is switched on and Floor set only once the player stands there.
    /// </summary>
    private System.Collections.IEnumerator goLadderUp()
    {
        yield return StartCoroutine(m_kPlayer.MovementMouse.startHd(Defines.Scene148.LadderStartBottomRect.center));
        if (!Defines.Scene148.LadderStartBottomRect.Contains(m_kPlayer.getHdPosition())) {
            yield return StartCoroutine(m_kPlayer.Movement.moveToHd(Defines.Scene148.LadderStartBottomRect.center));
        }
        m_kLadder.IsActive = true;
        m_eFloor = Floor.Ladder;
        

    }

    #endregion

    #region startEvent

    public override void startEvent(string sEvent)
    {
        if (sEvent == "TakePick")
        {
            // Gives the pick and removes both the pick's plane and its touch texture from the
            // room.
            m_kPlayer.Animation.start("TakeGround", false);

            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.PickId);
            Destroy(Tools.findPlane("pick"));
            m_kGameManager.InputTouch.removeTexture("pick");
        }
        else if (sEvent == "TieMagnetString")
        {
            ParserValues.addCondition("MagnetString");
        }

        else if (sEvent == "PutMagnetInHole")
        {
            // Each magnet step adds one condition, and TakeSteelKey removes all three again.
            ParserValues.addCondition("MagnetInHole");
            m_kPlayer.Animation.start("UseCanon", false);
        }

        else if (sEvent == "LowerMagnet")
        {
            ParserValues.addCondition("KeyOnMagnet");
            m_kPlayer.Animation.start("UseCanon", false);
        }

        else if (sEvent == "TakeSteelKey")
        {
            // Ends the magnet puzzle: its conditions go, the steel key replaces magnet and string,
            // and the interaction lock set in useMagnetString is lifted.
            ParserValues.removeCondition("MagnetString");
            ParserValues.removeCondition("MagnetInHole");
            ParserValues.removeCondition("KeyOnMagnet");
            new ItemHandler().addItem(Defines.Items.SteelKeyId);
            new ItemHandler().dropItem(Defines.Items.MagnetId);
            new ItemHandler().dropItem(Defines.Items.StringHotelId);
            GameData.preventInteraction(false);
        }
        else if (sEvent == "OpenDoor")
        {
            ParserValues.addCondition("OpenDoor");
            m_kDoor.open();
        }
    }

    #endregion

    #region useItemWith

    public override void useItemWith(string sItem, string sObject)
    {
        // The combined item may carry either name order, so both count; on any other object the
        // combination is only released.
        if ((sItem == "MagnetStringHotel" && sObject == "Door") ||
            (sItem == "StringHotelMagnet" && sObject == "Door"))
        {
            m_kGameManager.Inventory.looseCombinedItems();
            StartCoroutine(useMagnetString());
        }
        else if (sItem == Defines.Items.Names[Defines.Items.SteelKeyId] && sObject == "Door")
        { 
            // The steel key on the door is handed to the parser as the command unlock door.
            m_kGameManager.ParserInput.parse("unlock door");
        }
        else if (sItem == "MagnetStringHotel" || sItem == "StringHotelMagnet")
        {
            m_kGameManager.Inventory.looseCombinedItems();
        }
    }

    /// <summary>
    /// Walks to HD point (250, 380), then locks interaction and parses three commands. Between
    /// commands it waits until the message box is hidden and then one more second, so each message
    /// clears before the next step.
    /// </summary>
    private System.Collections.IEnumerator useMagnetString()
    {
        yield return StartCoroutine(m_kPlayer.MovementMouse.startHd(new Vector2(250f, 380f)));
        GameData.preventInteraction(true);
        m_kGameManager.ParserInput.parse("put magnet in hole");
        while (m_kGameManager.MessageHandler.IsVisible) {
	        yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1.0f);
        m_kGameManager.ParserInput.parse("lower magnet");
        while (m_kGameManager.MessageHandler.IsVisible) {
	        yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1.0f);
        m_kGameManager.ParserInput.parse("pull string");
    }
    #endregion

    public override void use(string sCommand)
    {
        Debug.Log("Use: " + sCommand);
        if (sCommand == "pick") {
            m_kGameManager.ParserInput.parse("acquire pick");
        }
        else if (sCommand == "Door") {
            // Walks to the same spot by the door as the magnet sequence, then changes to scene
            // 194.
            StartCoroutine(lookDoor());
        }
    }

    private System.Collections.IEnumerator lookDoor()
    {
        yield return StartCoroutine(m_kPlayer.MovementMouse.startHd(new Vector2(250f, 380f)));
        StartCoroutine(changeScene(194));
    }

    /// <summary>
    /// Can run before Awake, so it creates the ladder itself when none exists; a pink spawn starts
    /// the player on the active ladder, and other colours start on the ground.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Pink)) {
            if (m_kLadder == null)
                m_kLadder = (Ladder)new GameObject().AddComponent(typeof(Ladder));
            m_eFloor = Floor.Ladder;
            m_kLadder.IsActive = true;
            return true;
        }
        else if (kSpawnColor == PixelCheck.DarkGreen) {
            m_eFloor = Floor.Ground;
            return true;
        }
        else {
            m_eFloor = Floor.Ground;
            return false;
        }
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Pink arrivals start at PinkSpawnpoint; every other colour places the player at HD (250,
        // 370) near the door.
        if (kColor == PixelCheck.Pink)
            return Calculator.HdPixelToUnity(Defines.Scene148.PinkSpawnpoint);
        else
            return Calculator.HdPixelToUnity(new Vector2(250f, 370f));
    }
}
