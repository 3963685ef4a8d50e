/*
 * Sets up a scene with a map, an automatic door and an optional following mule, and places Jerrod
 * by spawn colour and the AfterScene121 and AfterScene146 conditions. Awake and getSpawnPosition
 * test these in related but different orders, and Awake removes AfterScene121 when it holds and
 * AfterScene146 on non-red arrivals.
 */
using UnityEngine;

public class Scene244 : Scene
{
    public AutomaticDoor m_kDoor;

    protected override void Awake()
    {
        base.Awake();
        m_bDrawMap = true;

        m_akUseObjects.Add(m_kDoor);

        // A following mule is moved to HD (150, 390), given a z offset of 1 and then told
        // reachedMine; a missing or non-following mule is left alone.
        Mule kMule = Tools.findGameObject<Mule>("MuleJames");
        if (kMule != null && kMule.status() == Mule.Status.Follow)
        {
            kMule.transform.position = Calculator.HdPixelToUnity(new Vector2(150, 390));
            Quaternion kRotate = Quaternion.LookRotation(kMule.transform.position + new Vector3(100, 0, 0));
            kMule.transform.rotation = kRotate;
            kMule.DynamicObjects.offsetZ(1.0f);

            kMule.reachedMine();
        }

        // AfterScene121 is removed once seen, so it only affects the first load after being set;
        // here movement is only stopped.
        if(ParserValues.getCondition("AfterScene121"))
        {
            ParserValues.removeCityCondition("AfterScene121");
            m_kGameManager.Jerrod.stopMovement();
        }
        else if(GameData.spawnColor() == PixelCheck.Red &&
                !ParserValues.getCondition("AfterScene146"))
        {
            m_kGameManager.Jerrod.Movement.stop();
            m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(50, 400)));
        }
        else if(GameData.spawnColor() == PixelCheck.Red &&
                ParserValues.getCondition("AfterScene146"))
        {
            m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1650, 340)));
        }
        else
        {
            // Any other arrival stops at (855, 377) and clears AfterScene146.
            m_kGameManager.Jerrod.Movement.stop();
            m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(855, 377)));
            ParserValues.removeCityCondition("AfterScene146");
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void startEvent(string sEvent)
    {
    }

    public override void use(string sCommand)
    {
        if (sCommand.ToLower() == "door")
        {
            // Tapping the door walks Jerrod to the point the door reports.
            StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kDoor.goToPosition()));
        }
    }

    public override string speak(string sNpc)
    {
        return base.speak(sNpc);
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        return false;
    }

    /// <summary>
    /// Tests run in order: AfterScene121, then yellow, then a missing AfterScene146; for example a
    /// red spawn with AfterScene146 set fails all three and ends at (1650, 340).
    /// </summary>
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        if (ParserValues.getCondition("AfterScene121"))
        {
            return Calculator.HdPixelToUnity(new Vector2(855, 377));
        }
        else if (kColor == PixelCheck.Yellow)
        {
            return Calculator.HdPixelToUnity(new Vector2(825, 385));
        }
        else if (!ParserValues.getCondition("AfterScene146"))
        {
            return Calculator.HdPixelToUnity(new Vector2(50, 400));
        }
        
        return Calculator.HdPixelToUnity(new Vector2(1650, 340));
    }

    /// <summary>
    /// Fixed for yellow or red spawns or while AfterScene121 holds; otherwise false.
    /// </summary>
    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (kSpawnColor == PixelCheck.Yellow || kSpawnColor == PixelCheck.Red ||
            ParserValues.getCondition("AfterScene121"))
        {
            return true;
        }

        return false;
    }
}
