/*
 * Scene81 is a corral where the player buys a mule from CoralMan with a disc or gold, sees it
 * brought out and ties it. Awake finds the mule, or spawns and catches one when GameData.MuleName
 * is empty and no mule exists. It also updates the fort city conditions and spawns two more mules
 * with their own rotations and z offsets. The purchase runs on conditions. OfferMule gates
 * useItemWith; a disc or gold payment clears it, sets MulePaid and starts CoralMan fetching the
 * mule. MuleGetOut sends the mule out of the barn, and using it once it is out issues "tie mule",
 * after walking up first when it is farther than 150 HD pixels.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

#region Scene81 class

public class Scene81 : Scene
{
    /// <summary>
    /// Set on the first talk. After that, speak returns "acquire donkey" until MulePaid holds. The
    /// flag lives only on this scene instance.
    /// </summary>
    private bool m_bSpeakedToCoralMan;
    private CoralMan m_kCoralMan;
    private Mule m_kMule;

    public GameObject m_kGate;
        
	public Scene81()
	{
	}
	
	protected override void Awake()
	{
        base.Awake();
        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	    m_kCoralMan = Tools.findGameObject<CoralMan>("CoralMan");
        m_kMule = Tools.findGameObject<Mule>("Mule");
        // When there is no "Mule", the one named "MuleJames" is used instead.
        if (m_kMule == null) m_kMule = Tools.findGameObject<Mule>("MuleJames");
        if (GameData.MuleName == String.Empty && m_kMule == null)
        {
            m_kMule = m_kGameManager.spawnMule("Mule",
                Calculator.HdPixelToUnity(new Vector2(1750.0f, 75.0f)),
                new Vector3(0.0f, -90.0f, 0.0f));
            m_kMule.caught();
        }
        ParserValues.addCityCondition("SuttersFort");
        ParserValues.removeCityCondition("MineOutOfRange");
        
        Mule kMuleClone1 = m_kGameManager.spawnMule("Mule811", Calculator.HdPixelToUnity(new Vector2(1480.0f, 320.0f)),new Vector3(0.0f, -140.0f, 0.0f));
	    // Each extra mule gets its own z offset, 2.0 and 0.8.
	    kMuleClone1.DynamicObjects.offsetZ(2.0f);
        Mule kMuleClone2 = m_kGameManager.spawnMule("Mule812", Calculator.HdPixelToUnity(new Vector2(1275.0f, 380.0f)), new Vector3(0.0f, -120.0f, 0.0f));
	    kMuleClone2.DynamicObjects.offsetZ(0.8f);
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	public override void startEvent(string sEvent)
	{
	    if (sEvent == "OfferMule")
	    {
	        ParserValues.addCondition("OfferMule", true);
            // Stores the mule's gold price in GameData before any payment event runs.
            GameData.itemPrice(Defines.Scene81.MuleGoldPrice);
	    }
	    else if (sEvent == "OpenGate")
	    {
	        m_kGate.animation.CrossFade("Open");
	    }
	    else if (sEvent == "GetMuleForDisk")
	    {
	        // The disc payment path checks nothing else and drops the disc from the inventory
	        // afterwards.
	        ParserValues.removeCondition("OfferMule");
            ParserValues.addCityCondition("MulePaid");
	        m_kMule.buy();
            StartCoroutine(m_kCoralMan.getMule());
	        m_kGameManager.Inventory.dropItem(Defines.Items.DiscId);
	    }
	    else if (sEvent == "GetMuleForGold")
	    {
	        // The gold path runs only when buyItemForGold returns true. On false, no condition
	        // changes, so OfferMule stays set and the offer stays open.
	        if (GameData.buyItemForGold())
	        {
                ParserValues.removeCondition("OfferMule");
                ParserValues.addCityCondition("MulePaid");
                m_kMule.buy();
	            StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kCoralMan.getPosition()));
                StartCoroutine(m_kGameManager.Jerrod.Animation.startTakeAnimation("TakeStand"));
	            m_kCoralMan.Animation.start("TakeStand", false);
                StartCoroutine(m_kCoralMan.getMule());
            }
	    }
	    else if (sEvent == "MuleGetOut")
	    {
	        ParserValues.removeCondition("CoralManReachedMule");
	        StartCoroutine(m_kMule.moveOutOfTheBarn());
	    }
        else if (sEvent == "TieMule" && m_kMule)
        {
            m_kMule.tie();
        }
	    // Pause and resume are checked after the chain for every event, including the ones handled
	    // above.
	    if (m_kMule != null)
	    {
	        if (sEvent == "PauseMule")
	        {
	            m_kMule.pause();
	        }
	        else if (sEvent == "ResumeMule")
	        {
	            m_kMule.resume();
	        }
	    }
	}

    public override void use(string sCommand)
    {
        if (sCommand == "Mule" && m_kMule != null)
        {
            float fDistance = Vector2.Distance(m_kGameManager.Jerrod.getHdPosition(), m_kMule.getHdPosition());
            // Tying is offered only while the mule's status is OutOfTheBarn; in any other status
            // the command does nothing.
            if (m_kMule.status() == Mule.Status.OutOfTheBarn)
            {
                if (fDistance <= 150.0f)
                {
                    m_kGameManager.ParserInput.parse("tie mule");
                }
                else
                {
                    StartCoroutine(moveToMule());
                }
            }
        }
    }

    private IEnumerator moveToMule()
    {
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kMule.getHdPosition()));
        m_kGameManager.ParserInput.parse("tie mule");
    }

    public override void useItemWith(string sItem, string sObject)
    {
        // Every item use is ignored unless OfferMule holds. Coin, disc and gold given to CoralMan
        // each map to their own "contribute" command.
        if (!ParserValues.getCondition("OfferMule")) return;
	    if (sItem == Defines.Items.Names[Defines.Items.CoinId] && sObject=="CoralMan")
	    {
            m_kGameManager.ParserInput.parse("contribute coin");
	    }
        else if (sItem == Defines.Items.Names[Defines.Items.DiscId] && sObject == "CoralMan")
	    {
            m_kGameManager.ParserInput.parse("contribute disk");
	    }
        else if (sItem == Defines.Items.Names[Defines.Items.GoldId] && sObject == "CoralMan")
	    {
            m_kGameManager.ParserInput.parse("contribute gold");
	    }
	}

    public override string speak(string sNpc)
    {
        if (sNpc == "CoralMan")
        {
            // On the first talk the flag is set and "speak boy" is returned. A second talk before
            // paying returns "acquire donkey". Once MulePaid holds, "speak boy" is returned again.
            if (!m_bSpeakedToCoralMan || ParserValues.getCondition("MulePaid"))
            {
                m_bSpeakedToCoralMan = true;
                return "speak boy";
            }
            return "acquire donkey";
        }
        return string.Empty;
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Pink))
        {
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        Database kDatabase = new Database();
        float fWidth = kDatabase.colorWidth(kColor);

        // The width percentage is mirrored. A width of 800 and kPercent.y of 25 give x = 600.
        float fX = fWidth*(100.0f-kPercent.y)/100.0f;

        Vector2 kHdPosition = new Vector2(fX, 10.0f);
        return Calculator.HdPixelToUnity(kHdPosition);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if (PixelCheck.compare(kColor, PixelCheck.Pink))
        {
            return WalkDirection.Up;
        }
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }
}

#endregion
