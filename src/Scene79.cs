/*
 * Scene79 runs a blacksmith scene where the player heats iron in a fireplace and brands a mule.
 * Awake marks the scene with a city condition, which change removes again, and looks up the
 * blacksmith and the mule once. Parser events drive the flow. "HeatIron" sets IronHot and starts a
 * timer; Update watches that timer and swaps the state to IronCold after 20 seconds. Using the
 * iron on the fireplace issues "heat iron", and using it on the mule issues "brand donkey"; if the
 * mule is farther than 150 HD pixels, the player walks to it first. Branding sets MuleJustBranded,
 * which a later "MuleJustBranded" event clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#region Scene79 class

public class Scene79 : Scene
{
    private Blacksmith m_kBlacksmith;
    private Mule m_kMule;

    /// <summary>
    /// Measures how long the iron stays hot. It is started by the "HeatIron" event and stopped by
    /// Update when the iron cools.
    /// </summary>
    private Timer m_kIronTimer = new Timer();

    public Scene79()
	{
		
	}
	
	protected override void Awake()
	{
        base.Awake();
        // The condition marks that the player is in this scene; change removes it when the scene
        // is left.
        ParserValues.addCityCondition("Scene79");
        m_kBlacksmith = Tools.findGameObject<Blacksmith>("Blacksmith");
        m_kMule = Tools.findGameObject<Mule>("Mule");
    }

    public override void change()
    {
        base.change();
        ParserValues.removeCityCondition("Scene79");
    }
	
	protected override void Update()
	{
	    base.Update();
	    // The IsRunning check makes the cooling happen once per heating. If the iron is heated at
	    // 0 s, the first frame after 20 s swaps IronHot for IronCold and stops the timer, and
	    // nothing more happens until HeatIron runs again.
	    if (m_kIronTimer.IsRunning && m_kIronTimer.timeElapsedInSeconds() > 20.0f)
	    {
	        m_kIronTimer.stop();
	        ParserValues.removeCondition("IronHot");
            ParserValues.addCondition("IronCold");
        }
	}

	
	protected override void spawnNpc()
	{
	    base.spawnNpc();
	}

    /// <summary>
    /// The counter i pairs the nth queued NPC key with the nth target position, so both collections
    /// must enumerate in the same order.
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

    public override string speak(string sNpc)
    {
        // Inside the speak rectangle the command is returned directly. Otherwise an empty string
        // is returned, and the command comes from moveToBlacksmith after the walk to (1245, 430).
        if (Defines.Scene79.BlacksmithSpeakRect.Contains(m_kGameManager.Jerrod.getHdPosition()))
        {
            return "speak boy";
        }
        StartCoroutine(moveToBlacksmith());
        return string.Empty;
    }

    private IEnumerator moveToBlacksmith()
    {
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(new Vector2(1245.0f,430.0f)));
        m_kGameManager.ParserInput.parse("speak boy");
    }
    
    public override void startEvent(string sEvent)
    {
        if (sEvent == "StartSpeaking")
        {
            m_kBlacksmith.startSpeaking();
        }
        else if (sEvent == "GetIron")
        {
            ItemHandler kItemHandler = new ItemHandler();
            // Grants exactly one iron item.
            kItemHandler.addItem(Defines.Items.IronId, 1);
        }
        else if (sEvent == "HeatIron")
        {
            ParserValues.addCondition("IronHot");
            ParserValues.removeCondition("IronCold");
            m_kIronTimer.start();
            // The player turns to face a point one unit along +z from their own position while the
            // take animation plays.
            StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()+Vector3.forward));
            StartCoroutine(m_kGameManager.Jerrod.Animation.startTakeAnimation("TakeStand"));
        }
        else if (sEvent == "BrandMule")
        {
            // Branding is skipped when Awake found no mule.
            if (m_kMule != null)
            {
                StartCoroutine(brandMule());
            }
        }
        else if (sEvent == "MuleJustBranded")
        {
            ParserValues.removeCondition("MuleJustBranded");
        }
        

        // This runs after the event chain for every event and looks the mule up again instead of
        // using m_kMule. It falls back to "MuleJames" when "Mule" is missing or tied in the barn.
        Mule kMule = Tools.findGameObject<Mule>("Mule");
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
        // The item is matched by its display name taken from Defines.Items.Names.
        if (sItem == Defines.Items.Names[Defines.Items.IronId])
        {
            if (sObject == "fireplace")
            {
                m_kGameManager.ParserInput.parse("heat iron");
            }
            else if (sObject == "Mule")
            {
                float fDistance = Vector2.Distance(m_kGameManager.Jerrod.getHdPosition(), m_kMule.getHdPosition());
                // For example, a distance of 120 brands at once, while 200 starts moveToMule,
                // which issues the same command after the walk ends.
                if (fDistance <= 150.0f)
                {
                    m_kGameManager.ParserInput.parse("brand donkey");
                }
                else
                {
                    StartCoroutine(moveToMule());
                }
            }
        }
    }

    public override void use(string sCommand)
    {
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow))
        {
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        Database kDatabase = new Database();
        float fWidth = kDatabase.colorWidth(kColor);

        // The width percentage is mirrored. A width of 800 with kPercent.y of 25 gives x = 800 *
        // 75 / 100 = 600.
        float fX = fWidth * (100.0f-kPercent.y) / 100.0f;

        Vector2 kHdPosition = new Vector2(fX, 10.0f);
        return Calculator.HdPixelToUnity(kHdPosition);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Yellow))
        {
            return WalkDirection.Up;
        }
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }

    private IEnumerator moveToMule()
    {
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kMule.getHdPosition()));
        m_kGameManager.ParserInput.parse("brand donkey");
    }

    private IEnumerator brandMule()
    {
        // Stops any coroutines running on the player's movement component, so an earlier walk does
        // not compete with this one.
        m_kGameManager.Jerrod.Movement.StopAllCoroutines();
        // The player walks to a point 100 HD pixels lower in y than the mule before branding.
        yield return StartCoroutine(
            m_kGameManager.Jerrod.Movement.moveToHd(m_kMule.getHdPosition() - new Vector2(0.0f, 100.0f)));
        m_kGameManager.Jerrod.lookAt(m_kMule.transform.position + new Vector3(0.0f, 0.0f, 10.0f));
        // The condition is set before the brand call and stays set until the "MuleJustBranded"
        // event removes it.
        ParserValues.addCondition("MuleJustBranded");
        m_kGameManager.Jerrod.Animation.start("Give", false);
        m_kMule.brand();
    }
}
#endregion
