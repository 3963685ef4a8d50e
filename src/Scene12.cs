/*
 * Handles a room with a fireplace passage, a window exit, a wheel to turn, items to take and a
 * bird with a capsule. Awake restores earlier state: the window stays shut unless "Window12Open"
 * is set, and item layers are removed if the item is already held. If Jerrod spawned at the
 * light-green colour, he crawls out of the fireplace. Clicks arrive through use, look and
 * useItemWith, which send text commands to the parser. startEvent receives named events and
 * updates conditions, the inventory and layers, then starts the matching animation coroutines.
 * Leaving through the fireplace or the window calls changeScene with the colour for that exit.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// logic for scene 12
/// </summary>
public class Scene12 : Scene
{
    public BirdRoom12 m_kBird; //added here because the bird needs a script to handle the interaction

	public Window m_kWindow;//escape window

    Jerrod m_kJerrod;

    protected override void Awake()
    {
        base.Awake();
        m_kJerrod = m_kGameManager.Jerrod;

		// A window opened on an earlier visit stays open; otherwise it is shut at once, with no
		// animation.
		if(!ParserValues.getCondition("Window12Open"))
			m_kWindow.closeImmediate ();
        // disable objects according to condition
        ItemHandler kItemHandler = new ItemHandler();
        // Layers for items already in the inventory are removed so they cannot be taken twice. The
        // coin layer also goes once "UsedCoin" is set, even if the coin is no longer held.
        if (kItemHandler.hasItem(Defines.Items.MagnetId))
            destroyLayer("magnet");
        if (kItemHandler.hasItem(Defines.Items.NoteId))
            destroyLayer("note");
        if (kItemHandler.hasItem(Defines.Items.StringHotelId))
            destroyLayer("string");
        if (kItemHandler.hasItem(Defines.Items.CoinId) || ParserValues.getCondition("UsedCoin"))
            destroyLayer("coin");

        // The light-green spawn is the fireplace side, as getSpawnPosition shows. Awake starts the
        // crouch walk here, and climbOutOfFireplace then moves Jerrod out.
        if (PixelCheck.compare(PixelCheck.LightGreen, GameData.spawnColor()))
        {
            m_kJerrod.Animation.start("WalkCrouch", true);
            StartCoroutine(climbOutOfFireplace());
        }
        else
        {
            Tools.lookDown(m_kJerrod.Transform);
        }
    }

    protected override void Update()
    {
    }

    /// <summary>
    /// all events called from the layers pixel will be done here
    /// </summary>
    /// <param name="sEvent"></param>
    public override void startEvent(string sEvent)
    {
        if (sEvent == "HangJerrod")
        {
            // "HangJerrod" and "ManGoBack" both only clear the "ManGoBack" condition.
            ParserValues.removeCondition("ManGoBack");
        }
        else if (sEvent == "OpenFireplace")
        {
            // Opening and closing only toggle the "FireplaceOpen" city condition, and both play
            // the same wheel animation.
            ParserValues.addCityCondition("FireplaceOpen");
            StartCoroutine(turnWheel());
        }
        else if (sEvent == "CloseFireplace")
        {
            ParserValues.removeCityCondition("FireplaceOpen");
            StartCoroutine(turnWheel());
		}
		else if (sEvent == "ClimbFireplace")
		{
			StartCoroutine (climbIntoFireplace ());
		}
        else if (sEvent == "TakeMagnet")
        {
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.MagnetId, 1);
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
            destroyLayer("magnet");
        }
		else if(sEvent == "TakeString")
		{
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.StringHotelId , 1);
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeGround"));
            destroyLayer("string");
		}
        else if (sEvent == "TakeNote")
        {
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.NoteId, 1);
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
            destroyLayer("note");
        }
        else if (sEvent == "TakeCoin")
        {
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.CoinId, 1);
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
            destroyLayer("coin");
        }
        else if (sEvent == "TakeAerogram")
        {
            // Taking the aerogram clears both capsule conditions, so later clicks on the bird
            // examine the capsule instead of taking from it.
            ParserValues.removeCondition("AerogramInCapsule");
            ParserValues.removeCondition("BirdDelivered");
            StartCoroutine(m_kJerrod.Animation.startTakeAnimation("TakeStand"));
            ItemHandler kItemHandler = new ItemHandler();
            kItemHandler.addItem(Defines.Items.AerogrammId);
        }
        else if (sEvent == "PutFotoInCapsule")
        {
            StartCoroutine(placeFoto());
        }
		else if(sEvent == "OpenWindow")
		{
			StartCoroutine(openWindow());
		}
		else if(sEvent == "CloseWindow")
		{
			StartCoroutine(closeWindow());
		}
		else if(sEvent == "ClimbOutOfWindow")
		{
			StartCoroutine(ClimbOutOfWindow());
		}
        else if (sEvent == "ManGoBack")
        {
            ParserValues.removeCondition("ManGoBack");
        }
    }

    /// <summary>
    /// play an animation for turning the wheel
    /// </summary>
    /// <returns></returns>
    private IEnumerator turnWheel()
    {
        // Input is blocked for the 2.5 seconds the wheel animation runs, and Jerrod then goes back
        // to idle.
        GameData.preventInteraction(true);
        m_kJerrod.Animation.start("UseCanon", true);
        yield return new WaitForSeconds(2.5f); // wait till the animation is done
        m_kJerrod.Animation.startIdleAnimation();
        GameData.preventInteraction(false);
    }

	private IEnumerator openWindow()
	{
		m_kJerrod.Animation.start ("OpenWindow", false);
		yield return new WaitForSeconds (0.2f);

		// The open state is saved as a city condition so Awake leaves the window open on later
		// visits.
		ParserValues.addCityCondition ("Window12Open");
		m_kWindow.open ();

		yield return null; 
	}

	private IEnumerator closeWindow()
	{
		// Closing plays the open animation backwards and closes the window after 0.5 seconds.
		m_kJerrod.Animation.startBackwards ("OpenWindow", false);
		yield return new WaitForSeconds (0.5f);

		ParserValues.removeCityCondition ("Window12Open");
		m_kWindow.close ();
	}

	private IEnumerator ClimbOutOfWindow()
	{
		// Waits, one frame at a time, until any visible message has been closed before the scene
		// changes.
		while(m_kGameManager.MessageHandler.IsVisible){
            yield return new WaitForEndOfFrame();
		}
		m_kGameManager.changeScene(PixelCheck.Pink);
		yield break;
	}

	/// <summary>
    /// placing the foto into the capsule
    /// </summary>
    /// <returns></returns>
    private IEnumerator placeFoto()
    {
        // turn player to look at bird
        yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kBird.getPosition()));
        // plays an animation where this item should be dropped
        yield return StartCoroutine(m_kJerrod.Animation.startOnceAndResume("TakeStand")); // wait till this animation is finished
        // take foto from the inventory                
        ItemHandler kItemHandler = new ItemHandler();
        // The picture leaves the inventory only after the take animation has finished. Both the
        // capsule and the bird's delivery are then recorded.
        kItemHandler.dropItem(Defines.Items.PictureId);
        ParserValues.addCondition("BirdDeliver", true);
        ParserValues.addCityCondition("FotoInCapsule");
    }

	private IEnumerator climbIntoFireplace()
	{
		// Input stays blocked while Jerrod walks to (685, 311), turns left and crouch-walks to
		// (250, 311). The change to the light-green spawn happens only after input is unblocked.
		GameData.preventInteraction (true);
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd (new Vector2 (685.0f, 311.0f)));
		yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition (m_kJerrod.getPosition () + Vector3.left));
		m_kJerrod.Animation.start ("WalkCrouch",true);
		yield return new WaitForSeconds (0.25f);
		yield return StartCoroutine (m_kJerrod.Movement.moveToHd (new Vector2 (250.0f,311.0f)));
		GameData.preventInteraction (false);
		m_kGameManager.changeScene (PixelCheck.LightGreen);
	}

	public override void use (string sCommand)
	{
		if(sCommand == "fireplace")
		{
			m_kGameManager.ParserInput.parse ("climb fireplace");
		}
        else if (sCommand == "cannon")
        {
            m_kGameManager.ParserInput.parse("turn wheel");
        }
        else if (sCommand == "window1")
        {
			// The first window target opens the window when it is closed and climbs out when it is
			// open, so one click does both jobs.
			if(ParserValues.getCondition("Window12Open"))
				m_kGameManager.ParserInput.parse("climb window");
			else
				m_kGameManager.ParserInput.parse("open window");
        }
        else if (sCommand == "window2")
        {
            m_kGameManager.ParserInput.parse("close window");
        }
        else if (sCommand == "magnet")
        {
            m_kGameManager.ParserInput.parse("acquire magnet");
        }
        else if (sCommand == "string")
        {
            m_kGameManager.ParserInput.parse("acquire string");
        }
        else if (sCommand == "note")
        {
            m_kGameManager.ParserInput.parse("acquire note");
        }
        else if (sCommand == "coin")
        {
            m_kGameManager.ParserInput.parse("acquire coin");
        }
        else if (sCommand == "Bird")
        {
            // Clicking the bird takes the aerogram if one is in the capsule; otherwise it examines
            // the capsule.
            if (ParserValues.getCondition("AerogramInCapsule"))
                m_kGameManager.ParserInput.parse("acquire aerogram");
            else
                m_kGameManager.ParserInput.parse("examine capsule");
        }
	}

	public override void look (string sObject)
	{
		// Both window click targets share a single description.
		if(sObject == "window1" || sObject == "window2")
		{
			m_kGameManager.ParserInput.parse("examine window");
		}
		else
			base.look (sObject);
	}

	/// <summary>
    /// use one item with another
    /// </summary>
    /// <param name="sItem"></param>
    /// <param name="sObject"></param>
    public override void useItemWith(string sItem, string sObject)
    {
        // Only the picture used on the bird has an effect; the picture is matched by its display
        // name from Defines.Items.Names.
        if (sItem == Defines.Items.Names[Defines.Items.PictureId] && sObject == "Bird" )
        {
            m_kGameManager.ParserInput.parse("insert photo in capsule");
        }
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // Every spawn colour uses a fixed position taken from getSpawnPosition.
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Light green places Jerrod at (495, 320) on the fireplace side, and climbOutOfFireplace
        // then walks him to (675, 320). Any other colour uses (975, 495).
        if (PixelCheck.compare(kColor, PixelCheck.LightGreen))
		{
            return Calculator.HdPixelToUnity(new Vector2(495.0f, 320.0f));
		}
        else
		{
            return Calculator.HdPixelToUnity(new Vector2(975.0f, 495.0f));
		}
    }

	private IEnumerator climbOutOfFireplace()
	{
		Debug.Log("StartMoving");
		// Jerrod reaches (675, 320) still crouching and only then switches to idle.
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(675.0f, 320.0f)));
		m_kJerrod.Animation.startIdleAnimation();
	}
}
