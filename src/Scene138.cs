/*
 * Runs the hallway outside room 11, with a door and the man living in that room. Awake locks the
 * door's path tiles and registers the door as a blocking object. Knocking works in two steps: the
 * "KnockOnDoor" event locks interaction and, after the knock, raises "KnockedOnDoor". The matching
 * event then either brings the man to the door, which opens it, or just unlocks interaction if he
 * is already out. Giving him the message moves him out of the room, and "ManMoveIntoRoom" sends
 * him back and closes the door.
 */
using System.Collections;
using UnityEngine;

public class Scene138 : Scene
{
    public Door m_kDoor;
    public ManIn11 m_kManInRoom;

    /// <summary>
    /// Cached in Awake and used by the knocking coroutines.
    /// </summary>
    private Jerrod m_kJerrod;

    public Scene138()
    { }

    protected override void Awake()
    {
        base.Awake();

        m_kJerrod = m_kGameManager.Jerrod;
        m_kGameManager.AStarMouseMovement.lockTilesFor(m_kDoor, true);

        m_akBlockingObjects.Add(m_kDoor);

        // A blue spawn makes Jerrod face down. Blue is also the only color with a fixed spawn
        // position here.
        if (GameData.spawnColor() == PixelCheck.Blue)
        { Tools.lookDown(m_kGameManager.Jerrod.Transform); }
    }

    protected override void Update()
    { }

    public override void use(string sCommand)
    {
        // The mapping is crossed: the command "Door2" knocks on door1, and "door1" knocks on
        // door2.
        if (sCommand == "Door2")
        {
            m_kGameManager.ParserInput.parse("knock door1");
        }
        else if (sCommand == "door1")
        {
            m_kGameManager.ParserInput.parse("knock door2");
        }
    }

    public override void useItemWith(string sItem, string sObject)
    {
        // Only the message item used on the man in room 11 is turned into a parser command; every
        // other combination is ignored.
        if (sItem == Defines.Items.Names[Defines.Items.MessageId] && sObject == "ManIn11")
        {
            m_kGameManager.ParserInput.parse("contribute message");
        }
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "KnockOnDoor")
        { StartCoroutine(knockOnDoor()); }

        else if (sEvent == "Knocking")
        { StartCoroutine(knocking()); }

        else if (sEvent == "ManMoveIntoRoom")
        {
            // The man walks back in and the door closes. Both of the conditions that describe him
            // standing at an open door are cleared.
            ParserValues.removeCondition("ManAtDoor");
            m_kManInRoom.moveIntoRoom();
            m_kDoor.close();

            ParserValues.removeCondition("Door11Open");
        }

        else if (sEvent == "GiveMessage")
        {
            StartCoroutine(m_kManInRoom.moveOutOfRoom());
            // This is a city condition. It is read again by the "KnockedOnDoor" handler to decide
            // whether anyone answers the door.
            ParserValues.addCityCondition("ManOutOfRoom");
            
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.dropItem(Defines.Items.MessageId);
        }

        else if (sEvent == "OpenDoor")
        { ParserValues.addCondition("Door11Open", true); }

        else if (sEvent == "KnockedOnDoor")
        {
            ParserValues.removeCondition("KnockedOnDoor");

            // Interaction locked by knockOnDoor is released either at the end of manGoToDoor or
            // right here.
            if (!ParserValues.getCondition("ManOutOfRoom"))
            { StartCoroutine(manGoToDoor()); }
            else
            { GameData.preventInteraction(false); }
        }

        else if (sEvent == "AnimateDoor")
        { m_kDoor.startOpenAnimation(); }

        else if (sEvent == "openDoor")
        { m_kDoor.open(); }

        else if (sEvent == "CollideWithJerrod")
        { StartCoroutine(collidedWithManRoom11()); }
        
        else if (sEvent == "UnlockRoom")
        { m_kDoor.IsBlockingSceneChange = false; }

        // default
        else if (sEvent != string.Empty)
        { base.startEvent(sEvent); }
    }

    /// <summary>
    /// "Collided" stays set for 6.5 seconds and is then removed.
    /// </summary>
    IEnumerator collidedWithManRoom11()
    {
        ParserValues.addCondition("Collided");
        yield return new WaitForSeconds(6.5f);
        ParserValues.removeCondition("Collided");
    }

    /// <summary>
    /// The full knock takes 3.3 seconds: 0.8 s of animation, then the sound, 1 s more, then the
    /// messages are cleared, then 1.5 s before "KnockedOnDoor" is raised. Interaction stays locked
    /// until that event is handled.
    /// </summary>
    IEnumerator knockOnDoor()
    {
        GameData.preventInteraction(true);
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));

        m_kJerrod.Animation.start("Knocking", false);
        yield return new WaitForSeconds(.8f);

        m_kGameManager.Sound.playSfx("Knocking", false, .25f);
        yield return new WaitForSeconds(1f);

        m_kGameManager.MessageHandler.clear();

        yield return new WaitForSeconds(1.5f);
        ParserValues.addCondition("KnockedOnDoor");
    }

    /// <summary>
    /// Runs the same knock as knockOnDoor but without locking interaction and without raising
    /// "KnockedOnDoor".
    /// </summary>
    IEnumerator knocking()
    {
        StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.forward));

        m_kJerrod.Animation.start("Knocking", false);
        yield return new WaitForSeconds(.8f);

        m_kGameManager.Sound.playSfx("Knocking", false, .25f);
        yield return new WaitForSeconds(1f);

        m_kGameManager.MessageHandler.clear();
    }

    IEnumerator manGoToDoor()
    {
        // Waits until no message is shown, then 1 s. It starts the man's walk without waiting for
        // it, and opens the door 0.8 s later.
        while (m_kGameManager.MessageHandler.IsVisible)
        { yield return new WaitForEndOfFrame(); }

        yield return new WaitForSeconds(1f);
        StartCoroutine(m_kManInRoom.moveToDoor());

        yield return new WaitForSeconds(.8f);

        m_kDoor.open();
        m_kDoor.IsBlockingSceneChange = true;
        ParserValues.addCondition("Door11Open");
        m_kDoor.IsActive = false;   // do not allow clicking on the door once the animation played

        GameData.preventInteraction(false);
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    { return Calculator.HdPixelToUnity(new Vector2(1470f, 600f)); }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (kSpawnColor == PixelCheck.Blue)
        { return true; }

        return false;
    }
}
