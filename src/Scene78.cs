/*
 * Scene78 sets up one scene. On the first visit it records a city condition and autosaves, and on
 * every visit it starts looping wind music. Talking to anyone walks the player to a fixed spot and
 * then sends "speak boy" to the parser. Colour codes passed in by the caller decide which spawns
 * are fixed, when the walk direction is overridden and where a fixed walk target lies. Mule pause
 * and resume events go to whichever mule is found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#region Scene78 class

public class Scene78 : Scene
{
    public GameObject m_kGuardObject;
    private ShipGuard m_kGuard;

	public Scene78()
	{
		
	}
	
	protected override void Awake()
	{
	    base.Awake();
	    // The condition acts as a once-only flag, so later visits skip the autosave; it is added
	    // before the autosave call is made.
	    if (!ParserValues.getCondition("FirstTimeSuttersFort"))
	    {
	        ParserValues.addCityCondition("FirstTimeSuttersFort");
	        m_kGameManager.autosave();
	    }
        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	    m_kGuard = (ShipGuard) m_kGuardObject.GetComponent(typeof (ShipGuard));
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void spawnNpc()
	{
        base.spawnNpc();
	}

    /// <summary>
    /// sNpc is ignored and an empty command is returned, because the real command is issued later
    /// by speakWithGuard once the walk is done.
    /// </summary>
    public override string speak(string sNpc)
    {
        StartCoroutine(speakWithGuard());
        return String.Empty;
    }

    private IEnumerator speakWithGuard()
    {
        // Waiting on the movement coroutine means "speak boy" is parsed only after the walk to HD
        // position (1420, 350) finishes.
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(new Vector2(1420f,350f)));
        m_kGameManager.ParserInput.parse("speak boy");
    }

    /// <summary>
    /// Replays queued NPCs. The counter i pairs the nth key of m_akQueueNpcs with the nth entry of
    /// m_afQueueTargetPositions, so both must enumerate in the same order. With spawning disabled,
    /// nothing happens.
    /// </summary>
    protected override void spawnSavedNpcs()
    {
        if (!m_bSpawnNpcs)
        {
            return;
        }
        int i = 0;
        foreach (int nId in m_akQueueNpcs.Keys)
        {
            m_kNPCSpawner.spawnWithPosition<NPC>(nId, m_akQueueNpcs[nId], m_afQueueTargetPositions[i]);
            m_kNpcTimer.stop();
            ++i;
        }
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Blue))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The x position is a percentage of the colour region's width, and y stays at 10. For example,
    /// a width of 800 and kPercent.y of 25 give HD (200, 10), which is then converted to Unity
    /// coordinates.
    /// </summary>
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        Database kDatabase = new Database();
        float fWidth = kDatabase.colorWidth(kColor);

        float fX = fWidth*kPercent.y/100.0f;

        Vector2 kHdPosition = new Vector2(fX, 10.0f);
        return Calculator.HdPixelToUnity(kHdPosition);
    }

    public override void startEvent(string sEvent)
    {
        Mule kMule = Tools.findGameObject<Mule>("Mule");
        // Falls back to "MuleJames" when there is no "Mule" or it is tied in the barn. If neither
        // mule is found, the event is ignored.
        if (kMule == null || kMule.status() == Mule.Status.TiedInBarn) kMule = Tools.findGameObject<Mule>("MuleJames");
        if (kMule != null)
        {
            if (sEvent == "PauseMule")
            {
                kMule.pause();
            }
            else if (sEvent == "ResumeMule")
            {
                kMule.resume();
            }
        }
    }

    public override void useItemWith(string sItem, string sObject)
    {
    }

    public override void use(string sCommand)
    {
    }

    /// <summary>
    /// Blue forces Up and yellow forces Down; any other colour keeps the direction passed in.
    /// </summary>
    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Blue))
        {
            return WalkDirection.Up;
        }
        if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            return WalkDirection.Down;
        }
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Orange))
        {
            // Only x is overridden; the y value passed in by reference is left unchanged.
            kTargetPosition.x = 160.0f;
            return true;
        }
        return false;
    }
}

#endregion
