/*
 * Runs a street scene with carriage and NPC traffic, bird sounds at random intervals, and an
 * officer who reacts to the player standing on grass. Each running frame, Update samples the
 * collision mask under the player. Standing on gray either builds toward spawning the officer
 * after 5 s, or, once the Officer condition is set, starts a 2 s timer that leads to warnJerrod.
 * Separately, the officer also spawns once m_nOfficerSpawnTime seconds pass. warnJerrod sets
 * OfficerWarnJerrod; startEvent's matching branch clears it and sends the officer to the player,
 * and OfficerSpeakToJerrod sends the officer back along its waypoints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene5 : Scene
{
    public Vector2[] m_akCarriageSpawnpoints;
    /// <summary>
    /// Sampled in Update at the player's collision coordinates; gray pixels count as grass.
    /// </summary>
    public Texture2D m_kCollisionMask;
    public UseObject m_kGoldCoin;

    private float m_fCarriageSpawnTime = 0;
    private float m_fOfficerSpawnTime = 0;
    /// <summary>
    /// Counts continuous time on grass before the officer spawns.
    /// </summary>
    private Timer m_kOfficerGrassTimer = new Timer();
    /// <summary>
    /// Counts continuous time on grass once the Officer condition is set, before the warning.
    /// </summary>
    private Timer m_kJerrodOnGrassTimer = new Timer();
    private Timer m_kOfficerTimer = new Timer();
    private Officer m_kOfficer = null;
    /// <summary>
    /// Integer Random.Range excludes its maximum, so this is 15 to 25 seconds.
    /// </summary>
    private int m_nOfficerSpawnTime = 0;

    private Timer m_kBirdSingingTimer = new Timer();
    private int m_nBirdSingingTime = 0;
    
	protected override void Awake () 
    {
        base.Awake();

		if (ParserValues.getCondition("ShipLeft"))
		{
            Object.DestroyImmediate(GameObject.Find("MiniShip"));
            m_kGameManager.InputTouch.removeTexture("ship");
		}

        m_fOfficerSpawnTime = Random.Range(15, 36);
        // Integer Random.Range gives 2 to 8 seconds before the next carriage.
        m_fCarriageSpawnTime = Random.Range(2, 9);
        m_kOfficerTimer.start();
        // Base NPC index range; in this file indices 0 and 1 are carriages and 6 is the officer.
        m_nNpcStartIndex = 2;
        m_nNpcEndIndex = 5;
        m_akUseObjects.Add(m_kGoldCoin);

        m_nOfficerSpawnTime = Random.Range(15, 26);
        // The first bird song comes after 1 to 6 seconds.
        m_nBirdSingingTime = Random.Range(1, 7);
        m_kBirdSingingTimer.start();

        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);

        if (new ItemHandler().hasItem(Defines.Items.CoinId))
        {
            Tools.findGameObject<ItemHint>("Crack_GoldCoin").IsVisible = false;
        }
	}
	
	protected override void Update () 
    {
        // Outside the Running state nothing here runs, including base.Update.
        if (m_kGameManager.Gamestate != GameState.Running)
        {
            return;
        }

        base.Update();

        Vector2 kVectorHd = Calculator.UnityToCollision(m_kGameManager.Jerrod.getPosition());

        // The bounds check keeps GetPixel inside the mask.
        if (!Tools.outOfCollision(kVectorHd) &&
            PixelCheck.compare(m_kCollisionMask.GetPixel((int) (kVectorHd.x), (int) (kVectorHd.y)), PixelCheck.Gray))
        {
            // The timer starts only on the first grass frame, because JerrodOnGrass is still false
            // until the line below sets it.
            if (ParserValues.getCondition("Officer") && 
                !ParserValues.getCondition("JerrodOnGrass"))
            {
                m_kJerrodOnGrassTimer.start();
            }

            if (!ParserValues.getCondition("Officer"))
            {
                spawnOfficer();
            }

            ParserValues.addCondition("JerrodOnGrass", true);
        }
        else
        {
            // Leaving the grass stops both timers, so the time on grass must be continuous.
            ParserValues.addCondition("JerrodOnGrass", false);

            if (m_kOfficerGrassTimer.IsRunning)
            {
                m_kOfficerGrassTimer.stop();
            }

            if (m_kJerrodOnGrassTimer.IsRunning)
            {
                m_kJerrodOnGrassTimer.stop();
            }
        }

        // Once the time passes 2 s the warning starts if an officer exists, and the timer is
        // stopped so it fires once per visit to the grass.
        if (m_kJerrodOnGrassTimer.timeElapsedInSeconds() > 2 &&
            m_kJerrodOnGrassTimer.IsRunning)
        {
            if (m_kOfficer != null)
            {
                StartCoroutine(warnJerrod());
            }

            m_kJerrodOnGrassTimer.stop();
        }

        if (!ParserValues.getCondition("Officer"))
        {
            spawnOfficerWithTime();
        }

        // After the first song, the gap is (1 to 6) + 7, i.e. 8 to 13 seconds.
        if (m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime)
        {
            float fVolume = Random.Range(0.3f, 0.55f);
            m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);
            m_nBirdSingingTime = Random.Range(1, 7);
            m_nBirdSingingTime += 7;
            m_kBirdSingingTimer.start();
        }

        // The collision flag is cleared once the player is at least 100 HD pixels from the
        // officer, or when no officer exists.
        if (ParserValues.getCondition("CollideWithOfficer"))
        {
            Vector2 kJerrodPosition = Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition());

            if (m_kOfficer == null)
            {
                ParserValues.removeCondition("CollideWithOfficer");
                return;
            }

            Vector2 kOfficerPosition = Calculator.UnityToHd(m_kOfficer.getPosition());

            if (Vector2.Distance(kJerrodPosition, kOfficerPosition) >= 100)
            {
                ParserValues.removeCondition("CollideWithOfficer");
            }
        }
	}
	
    /// <summary>
    /// When the carriage delay expires, a new 2 to 8 s delay is drawn. Random.Range(1, 11) gives 1
    /// to 10, so 1 to 5 (half the cases) spawns Carriage at index 0 and the rest spawn Carriage2 at
    /// index 1.
    /// </summary>
    protected override void spawnNpc()
    {
        base.spawnNpc();

        if (m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
        {
            m_kCarriageTimer.stop();
            m_fCarriageSpawnTime = Random.Range(2, 9);

            if (Random.Range(1, 11) <= 5)
            {
                m_kNPCSpawner.spawn<Carriage>(0);
            }
            else
            {
                m_kNPCSpawner.spawn<Carriage2>(1);
            }
        }
    }

    /// <summary>
    /// Called every frame on grass while the Officer condition is absent; the grass timer keeps
    /// running across those frames. After 5 s the officer spawns at index 6 and its component is
    /// cached for the warning events.
    /// </summary>
    private void spawnOfficer()
    {
        if (!m_kOfficerGrassTimer.IsRunning)
        {
            m_kOfficerGrassTimer.start();
        }

        const int nJerrodOnGrassDuration = 5; 

        if (m_kOfficerGrassTimer.timeElapsedInSeconds() >= nJerrodOnGrassDuration)
        {
            m_kGameManager.NPCSpawner.spawn<Officer>(6, 0, false, Defines.Scene5.OfficerSpawnPositions, Defines.Scene5.OfficerWaypoints);
            m_kOfficer = (Officer) m_kGameManager.NPCSpawner.NPCs[6].GetComponent(typeof(Officer));
            m_kOfficerGrassTimer.stop();
        }
    }

    /// <summary>
    /// The time-based path to the same spawn, checked every frame while the Officer condition is
    /// absent.
    /// </summary>
    private void spawnOfficerWithTime()
    {
        if (!m_kOfficerTimer.IsRunning)
        {
            m_kOfficerTimer.start();
        }

        if (m_kOfficerTimer.timeElapsedInSeconds() >= m_nOfficerSpawnTime)
        {
            m_kGameManager.NPCSpawner.spawn<Officer>(6, 0, false, Defines.Scene5.OfficerSpawnPositions, Defines.Scene5.OfficerWaypoints);
            m_kOfficer = (Officer) m_kGameManager.NPCSpawner.NPCs[6].GetComponent(typeof(Officer));
            m_kOfficerTimer.stop();
        }
    }

    /// <summary>
    /// Carriage indices 0 and 1 use their own spawn points and get no waypoints; all other indices
    /// share the NPC arrays.
    /// </summary>
    public override Vector2[] getSpawnpoints(int nIndex)
    {
        if (nIndex == 0 ||
            nIndex == 1)
        {
            return m_akCarriageSpawnpoints;
        }
        else
        {
            return m_akNpcSpawnpoints;
        }
    }

    public override Vector2[] getWaypoints(int nIndex)
    {
        if (nIndex == 0 ||
            nIndex == 1)
        {
            return new Vector2[0];
        }
        else
        {
            return m_akNpcWaypoints;
        }
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Yellow))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Equal to 50 counts as left, e.g. a kPercent.x of 50 yields YellowLeftSpawnPoint.
    /// </summary>
    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Always start in the middle of the street, not in the middle of the screen
        if (kPercent.x <= 50)
        {
            return Calculator.HdPixelToUnity(Defines.Scene5.YellowLeftSpawnPoint);
        }
        else
        {
            return Calculator.HdPixelToUnity(Defines.Scene5.YellowRightSpawnPoint);
        }
    }

    protected override void spawnSavedNpcs()
    {
        base.spawnSavedNpcsWithCarriages();
    }

    /// <summary>
    /// Carriage drivers restart the carriage timer, the officer restarts no timer, and every other
    /// name restarts the NPC timer.
    /// </summary>
    public override void startTimer(string sName)
    {
        if (sName == "DrivingMan" || sName == "DrivingMan2")
        {
            startTimer(m_kCarriageTimer);
        }
        else if (sName != "Officer")
        {
            startTimer(m_kNpcTimer);
        }
    }

    public override void use(string sCommand) 
    {
        if (sCommand == "Crack")
        {
            m_kGameManager.ParserInput.parse("acquire coin");
        }
    }

    public override void startEvent(string sEvent) 
    {
        if (sEvent == "TakeFlowers") 
        {
        }
        else if (sEvent == "GetCoin")
        {
            m_kGameManager.Jerrod.Animation.start("TakeGround", false);
            new ItemHandler().addItem(Defines.Items.CoinId, 1);
            Tools.findGameObject<ItemHint>("Crack_GoldCoin").IsVisible = false;
        }
        else if (sEvent == "OfficerSpeakToJerrod")
        {
            // Re-enables the interaction that warnJerrod locked, and records the city condition
            // before the officer walks off.
            ParserValues.removeCondition("OfficerReachedJerrod");
            ParserValues.addCityCondition("JerrodStoodOnGrass");
            GameData.preventInteraction(false);
            StartCoroutine(m_kOfficer.startMoveWithWaypoints());
        }
        else if (sEvent == "OfficerWarnJerrod")
        {
            ParserValues.removeCondition("OfficerWarnJerrod");
            m_kGameManager.Jerrod.stopMovement();
            StartCoroutine(m_kOfficer.goToJerrod());
        }
        else if (sEvent == "CollideWithOfficer")
        {
            ParserValues.addCondition("CollideWithOfficer", true);
        }
    }

    /// <summary>
    /// Stops the officer, locks interaction and turns the officer toward the player. It whistles,
    /// waits 1 s, starts the ticket music, then sets OfficerWarnJerrod.
    /// </summary>
    private IEnumerator warnJerrod()
    {
        m_kOfficer.Movement.stop();
        GameData.preventInteraction(true);
        Tools.lookAtTarget(m_kOfficer.Transform, m_kGameManager.Jerrod.Transform);
        m_kGameManager.Sound.playSfx("PoliceOfficerWhistles", false, 0.35f);
        yield return new WaitForSeconds(1);
        m_kGameManager.Sound.playMusic("3. Cop gives a ticket", 0.5f, false);
            
        ParserValues.addCondition("OfficerWarnJerrod", true);
    }

    /// <summary>
    /// Plays the pick-up animation and adds the flowers at once; the sound follows 0.5 s later.
    /// </summary>
    private IEnumerator takeFlower()
    {
        m_kGameManager.Jerrod.Animation.start("TakeGround", false);
        new ItemHandler().addItem(Defines.Items.FlowersId, 1);
        yield return new WaitForSeconds(0.5f);
        m_kGameManager.Sound.playSfx("TakeFlower");
    }
}
