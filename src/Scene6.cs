/*
 * Runs a harbour scene with random foot and carriage traffic, a ship that may sail off, and an
 * officer tied to Jerrod standing on grass. Awake picks the ship's state from the ShipLeft and
 * ShipLeaving conditions and sets up the random timers. Each Update reads the collision mask under
 * Jerrod, and a gray pixel counts as grass. With no officer present, standing there for 5 seconds,
 * or simply waiting out a random 15 to 25 seconds, spawns one; with an officer present, 2 seconds
 * on grass makes him whistle and come over. Dialogue events reported through startEvent and the
 * ParserValues conditions move that encounter on.
 */
using System.Collections;
using UnityEngine;

public class Scene6 : Scene
{
    public Vector2[] m_akCarriageSpawnpoints = null;
    public Vector2[] m_akNpcBottomSpawnpoint = null;
    public Vector2[] m_akNpcBottomWaypoint = null;

    public Texture2D m_kCollisionMask = null;

    public AnimateUV m_kWaterFront = null;
    public AnimateUV m_kWaterBack = null;

    public GameObject m_kShip = null;

    private float m_fCarriageSpawnTime = 0f;
    private float m_fOfficerSpawnTime = 0f;

    private Officer m_kOfficer = null;

    private int m_nOfficerSpawnTime = 0;

    private Timer m_kOfficerGrassTimer = new Timer();
    private Timer m_kOfficerTimer = new Timer();
    private Timer m_kJerrodOnGrassTimer = new Timer();

    public Scene6()
    {

    }

    protected override void Awake()
    {
        base.Awake();

        if(ParserValues.getCondition("ShipLeft"))
        {
            // Once the ship has left, the mini ship object and the ship layer are destroyed for
            // good.
            DestroyImmediate(GameObject.Find("MiniShip"));
            destroyLayer("ship");
        }

        m_fOfficerSpawnTime = Random.Range(30,31);
        // The integer overload of Random.Range excludes the upper bound, so the first carriage
        // delay is a whole number from 2 to 8.
        m_fCarriageSpawnTime = Random.Range(2, 9);
        m_kOfficerTimer.start();

        // spawnNpc adds one to the end index, so foot NPC ids 2 to 5 are all used.
        m_nNpcStartIndex = 2;
        m_nNpcEndIndex = 5;

        m_nOfficerSpawnTime = Random.Range(15, 26);

        m_kGameManager.Sound.playMusic("Wind_Harbor",0.25f,true);

        // Only in the leaving state does the ship move. Otherwise, unless it has already left,
        // both water layers are hidden, so they are visible only while the ship leaves or after it
        // has gone.
        if(ParserValues.getCondition("ShipLeaving"))
        {
            GameData.cutScene(true);
            m_kGameManager.Jerrod.hide();
            m_kShip.animation["WheelRotation"].speed = 3f;
            m_kShip.animation.CrossFade("WheelRotation");
            StartCoroutine(moveShip());
        }
        else if(!ParserValues.getCondition("ShipLeft"))
        {
            m_kWaterFront.GetComponent<Renderer>().enabled = false;
            m_kWaterBack.GetComponent<Renderer>().enabled = false;
        }
    }

    private IEnumerator moveShip()
    {
        float fShipSpeed = 0.8f;
        Transform kShipTransform = m_kShip.transform;
        // Moves the ship 0.8 units per second along x until x reaches 11.6; from x = 0 that takes
        // about 14.5 seconds. Level 1 is then loaded.
        while(kShipTransform.position.x < 11.6f)
        {
            kShipTransform.position = new Vector3(kShipTransform.position.x + fShipSpeed * Time.smoothDeltaTime, kShipTransform.position.y, kShipTransform.position.z);
 
            yield return null;
        }

        Application.LoadLevel(1);
    }

    protected override void Update()
    {
        base.Update();

        // Converts Jerrod's world position to collision-mask pixels; the pixel is read only when
        // that position lies inside the collision area.
        Vector2 kPosition = Calculator.UnityToCollision(m_kGameManager.Jerrod.getPosition());

        if(!Tools.outOfCollision(kPosition) && PixelCheck.compare(m_kCollisionMask.GetPixel((int) kPosition.x,(int) kPosition.y),PixelCheck.Gray))
        {
            // Because JerrodOnGrass is set true right after, this starts the timer only on the
            // first grass frame while an officer is present.
            if(ParserValues.getCondition("Officer") && !ParserValues.getCondition("JerrodOnGrass"))
            {
                m_kJerrodOnGrassTimer.start();
            }

            if(!ParserValues.getCondition("Officer"))
            {
                spawnOfficer();
            }

            ParserValues.addCondition("JerrodOnGrass",true);
        }
        else
        {
            // Leaving the grass cancels both pending timers, so the 5-second spawn and the
            // 2-second warning need unbroken time on grass.
            ParserValues.addCondition("JerrodOnGrass",false);

            if(m_kOfficerGrassTimer.IsRunning)
            {
                m_kOfficerGrassTimer.stop();
            }

            if(m_kJerrodOnGrassTimer.IsRunning)
            {
                m_kJerrodOnGrassTimer.stop();
            }
        }

        // The timer is stopped once it fires, so the warning plays once per stay on the grass. It
        // still stops when no officer object exists.
        if(m_kJerrodOnGrassTimer.timeElapsedInSeconds() > 2f && m_kJerrodOnGrassTimer.IsRunning)
        {
            if(m_kOfficer != null)
            {
                StartCoroutine(warnJerrod());      
            }

            m_kJerrodOnGrassTimer.stop();
        }

        // Runs every frame while the Officer condition is unset, so the timed spawn competes with
        // the grass spawn.
        if(!ParserValues.getCondition("Officer"))
        {
            spawnOfficerWithTime();
        }

        if(ParserValues.getCondition("CollideWithOfficer"))
        {
            Vector2 kJerrodHdPosition = Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition());

            // A missing officer or a gap of 100 HD pixels or more clears CollideWithOfficer.
            if(m_kOfficer == null)
            {
                ParserValues.removeCondition("CollideWithOfficer");
                return;
            }

            Vector2 kOfficerHdPosition = Calculator.UnityToHd(m_kOfficer.getPosition());
            if(Vector2.Distance(kJerrodHdPosition,kOfficerHdPosition) >= 100f)
            {
                ParserValues.removeCondition("CollideWithOfficer");          
            }
        }
    }

    private IEnumerator warnJerrod()
    {
        m_kOfficer.Movement.stop();
        // Interaction stays blocked until the OfficerSpeakToJerrod event allows it again.
        GameData.preventInteraction(true);
        Tools.lookAtTarget(m_kOfficer.Transform,m_kGameManager.Jerrod.Transform);
        m_kGameManager.Sound.playSfx("PoliceOfficerWhistles",false,0.35f);
        yield return new WaitForSeconds(1f);
        m_kGameManager.Sound.playMusic("3. Cop gives a ticket", 0.5f,false);
        ParserValues.addCondition("OfficerWarnJerrod",true);
    }

    /// <summary>
    /// Pausing all three timers keeps their elapsed time from counting while the game is paused.
    /// </summary>
    public override void pause()
    {
        base.pause();
        m_kJerrodOnGrassTimer.pause();
        m_kOfficerGrassTimer.pause();
        m_kOfficerTimer.pause();
    }

    public override void resume()
    {
        base.resume();
        m_kJerrodOnGrassTimer.resume();
        m_kOfficerGrassTimer.resume();
        m_kOfficerTimer.resume();
    }

    private void spawnOfficer()
    {
        if(!m_kOfficerGrassTimer.IsRunning)
        {
            m_kOfficerGrassTimer.start();
        }

        // Spawns officer NPC 6 at spawn index 0 after 5 seconds and keeps a reference to his
        // Officer component for the warning and follow-up events.
        if(m_kOfficerGrassTimer.timeElapsedInSeconds() >= 5f)
        {
            m_kGameManager.NPCSpawner.spawn<Officer>(6, 0, false, Defines.Scene6.OfficerSpawnPositions, Defines.Scene6.OfficerWaypoints);
            m_kOfficer = m_kGameManager.NPCSpawner.NPCs[6].GetComponent(typeof(Officer)) as Officer;
            m_kOfficerGrassTimer.stop();
        }
    }

    private void spawnOfficerWithTime()
    {
        if(!m_kOfficerTimer.IsRunning)
        {
            m_kOfficerTimer.start();
        }

        // Compares the elapsed seconds with the whole-number delay chosen in Awake, e.g. 18, and
        // spawns the same officer NPC 6 when it is reached.
        if(m_kOfficerTimer.timeElapsedInSeconds() >= m_nOfficerSpawnTime)
        {
            m_kGameManager.NPCSpawner.spawn<Officer>(6, 0, false, Defines.Scene6.OfficerSpawnPositions, Defines.Scene6.OfficerWaypoints);
            m_kOfficer = m_kGameManager.NPCSpawner.NPCs[6].GetComponent(typeof(Officer)) as Officer;
            m_kOfficerTimer.stop();
        }
    }

    protected override void spawnNpc()
    {
        // Each timer is stopped when it fires and is only restarted through startTimer, so every
        // spawn waits for that call.
        if(m_kNpcTimer.IsRunning && m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime)
        {
            m_kNpcTimer.stop();
            m_fNpcSpawnTime = Random.Range(2,9);

            int nRandomIndex = Random.Range(m_nNpcStartIndex,m_nNpcEndIndex + 1);
            // 0 or 1 with equal chance; 0 uses the bottom spawn points and waypoints, 1 the
            // default ones for that NPC.
            int nRandomPosition = Random.Range(0,2);

            if(nRandomPosition == 0)
            {
                m_kNPCSpawner.spawn<NPC>(nRandomIndex, Random.Range(0,m_akNpcBottomSpawnpoint.Length),
                    true, m_akNpcBottomSpawnpoint, m_akNpcBottomWaypoint);       
            }
            else
            {
                m_kNPCSpawner.spawn<NPC>(nRandomIndex);
            }
        }
        
        if(m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
        {
            m_kCarriageTimer.stop();
            m_fCarriageSpawnTime = Random.Range(2,9);

            // Random.Range(1, 11) yields 1 to 10, so each carriage type has a 5 in 10 chance.
            if(Random.Range(1,11) <= 5)
            {
                m_kNPCSpawner.spawn<Carriage>(0);
            }
            else
            {
                m_kNPCSpawner.spawn<Carriage2>(1);
            }
        }
    }

    protected override void spawnSavedNpcs()
    {
        base.spawnSavedNpcsWithCarriages();
    }

    /// <summary>
    /// Carriage names restart the carriage timer, Officer restarts nothing, and any other name
    /// restarts the foot NPC timer.
    /// </summary>
    public override void startTimer(string sName)
    {
        if(sName == "DrivingMan" || sName == "DrivingMan2")
        {
            m_kCarriageTimer.start();
        }
        else if(sName == "Officer")
        {     
            
        }
        else
        {
            m_kNpcTimer.start();
        }
    }

    public override Vector2[] getSpawnpoints(int nIndex)
    {
        // Ids 0 and 1 are the two carriages, which get their own spawn points and no waypoints.
        if(nIndex == 0 || nIndex == 1)
            return m_akCarriageSpawnpoints;
        else
            return m_akNpcSpawnpoints;
    }

    public override Vector2[] getWaypoints(int nIndex)
    {   
        if(nIndex == 0 || nIndex == 1)
            return new Vector2[]{};
        else
            return m_akNpcWaypoints;
    }

    public override bool isWalkingToFixedPosition(Color kColor,ref Vector2 kTargetPosition)
    {
        if(PixelCheck.compare(kColor, PixelCheck.DarkGreen))
        {
            // A dark green pixel sends Jerrod to x = 110 and leaves the y of the target unchanged.
            kTargetPosition.x = 110f;
            return true;
        }

        return false; 
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if(PixelCheck.compare(kSpawnColor, PixelCheck.Orange))
        {
            return true;
        }

        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // Ignores both arguments and always returns the orange spawn position, converted from HD
        // pixels to world units.
        return Calculator.HdPixelToUnity(Defines.Scene6.OrangeSpawnPosition);
    }

    public override void use(string sCommand)
    {
        if(sCommand == "bouquet")
        {
            // Passes the bouquet on as the command "acquire flower" so it is handled the same way.
            m_kGameManager.ParserInput.parse("acquire flower");
        }
    }

    public override void startEvent(string sEvent)
    {
        if(sEvent == "TakeFlowers")
        {
            StartCoroutine(takeFlower());
        }
        else if(sEvent == "OfficerSpeakToJerrod")
        {
            ParserValues.removeCondition("OfficerReachedJerrod");
            GameData.preventInteraction(false);
            // The officer resumes his waypoint route, and the JerrodStoodOnGrass city condition is
            // recorded.
            StartCoroutine(m_kOfficer.startMoveWithWaypoints());
            ParserValues.addCityCondition("JerrodStoodOnGrass");
        }
        else if(sEvent == "OfficerWarnJerrod")
        {
            ParserValues.removeCondition("OfficerWarnJerrod");
            m_kGameManager.Jerrod.stopMovement();
            StartCoroutine(m_kOfficer.goToJerrod());
        }
        else if(sEvent == "CollideWithOfficer")
        {
            ParserValues.addCondition("CollideWithOfficer",true);
        }
    }

    private IEnumerator takeFlower()
    {
        StartCoroutine(m_kGameManager.Jerrod.Animation.startTakeAnimation("TakeGround"));
        // The flowers are added at once; only the sound waits half a second for the take
        // animation.
        new ItemHandler().addItem(Defines.Items.FlowersId,1);
        yield return new WaitForSeconds(0.5f);
        m_kGameManager.Sound.playSfx("TakeFlower",false,1f);
    }
}
