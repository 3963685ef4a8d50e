/*
 * Scene8 is a street scene with an automatic door, random pedestrian and carriage traffic, and a
 * poster and ship that depend on parser conditions. Awake places the poster when GoldRush holds
 * and removes the ship when ShipLeft holds. It also seeds the random spawn delays, builds the path
 * table and registers the door as a usable object. spawnNpc runs two separate timers: one spawns a
 * pedestrian on two random paths, and the other spawns one of two carriage types with even odds.
 * startTimer restarts the right timer by name, and the spawn point and waypoint lookups treat
 * indices 0 and 1 as carriages.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

#region Scene8 class

public class Scene8 : Scene
{
    public AutomaticDoor m_kDoor;
    public Texture2D m_kPoster;
    
    /// <summary>
    /// Returned by getSpawnpoints for indices 0 and 1, the two carriage types.
    /// </summary>
    private Vector2[] m_akCarriageSpawnpoints = {new Vector2(300.0f, 570.0f), new Vector2(1920.0f, 570.0f)};
    /// <summary>
    /// Holds five rows, each with a spawn point in column 0 and its waypoint in column 1. spawnNpc
    /// picks rows with Random.Range(0, 5), which gives row 0 to 4.
    /// </summary>
    private Vector2[,] m_aakSpawnAndWaypoints;

    private float m_fCarriageSpawnTime;

	public Scene8()
	{
		
	}
	
	protected override void Awake()
	{
        base.Awake();
        if(ParserValues.getCondition("GoldRush")) 
            placePoster();
        if (ParserValues.getCondition("ShipLeft")) 
        {
            DestroyImmediate(GameObject.Find("MiniShip"));
            destroyLayer("ship");
        }
        // These are the int overloads with an exclusive maximum, so carriages first wait 5 to 11
        // seconds and pedestrians 3 to 8.
        m_fCarriageSpawnTime = Random.Range(5, 12);
        m_fNpcSpawnTime = Random.Range(3, 9);
	    
        // Pedestrian indices run from 2 to 6 inclusive, because spawnNpc adds 1 to the end index.
        // Indices 0 and 1 are the carriages.
        m_nNpcStartIndex = 2;
        m_nNpcEndIndex = 6;

        m_akUseObjects.Add(m_kDoor);


        m_aakSpawnAndWaypoints = new Vector2[,]{
	                                        {new Vector2(585.0f, 530.0f), new Vector2(1410.0f, 530.0f) },
	                                        {new Vector2(1910.0f, 530.0f), new Vector2(1410.0f, 530.0f) },
	                                        {new Vector2(1910.0f, 405.0f), new Vector2(1410.0f, 405.0f) },
	                                        {new Vector2(1410.0f, 72.0f), new Vector2(1410.0f, 72.0f) },
	                                        {new Vector2(585.0f, 475.0f), new Vector2(1410.0f, 405.0f) }
	                                           };
        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	protected override void spawnNpc()
	{
	    if (m_kNpcTimer.IsRunning
	        && m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime)
	    {
	        m_kNpcTimer.stop();
	        // Each later pedestrian delay is 2 to 8 whole seconds.
	        m_fNpcSpawnTime = Random.Range(2, 9);
	        int nNpcIndex = Random.Range(m_nNpcStartIndex, m_nNpcEndIndex + 1);
	        // The two rows are drawn independently and may be the same. For example, rows 1 then 3
	        // give spawn points (1910, 530) and (1410, 72) with waypoints (1410, 530) and (1410,
	        // 72).
	        int nRandomPath = Random.Range(0, 5);
	        Vector2[] akSpawnPoints = new Vector2[2];
	        Vector2[] akWaypoints = new Vector2[2];
	        akSpawnPoints[0] = m_aakSpawnAndWaypoints[nRandomPath, 0];
	        akWaypoints[0] = m_aakSpawnAndWaypoints[nRandomPath, 1];
            nRandomPath = Random.Range(0, 5);
            akSpawnPoints[1] = m_aakSpawnAndWaypoints[nRandomPath, 0];
            akWaypoints[1] = m_aakSpawnAndWaypoints[nRandomPath, 1];
	        // The NPC timer stays stopped after this spawn until startTimer is called with a name
	        // that is not a carriage name.
	        m_kNPCSpawner.spawn<NPC>(nNpcIndex, 0, false, akSpawnPoints, akWaypoints);
	    }
        if (m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
        {
            m_kCarriageTimer.stop();
            // Each later carriage delay is 3 to 11 whole seconds.
            m_fCarriageSpawnTime = Random.Range(3, 12);
            
            
            // Random.Range(1, 11) yields 1 to 10, so results 1 to 5 spawn Carriage and results 6
            // to 10 spawn Carriage2, each half the time.
            if (Random.Range(1, 11) <= 5)
            {
                m_kNPCSpawner.spawn<Carriage>(0);
                DynamicObjects dynamicObjects = (DynamicObjects)Tools.findGameObject<Carriage>("DrivingMan").GetComponent(typeof(DynamicObjects));
            }
            else
            {
                m_kNPCSpawner.spawn<Carriage2>(1);
                DynamicObjects dynamicObjects = (DynamicObjects)Tools.findGameObject<Carriage2>("DrivingMan2").GetComponent(typeof(DynamicObjects));
            }
        }
	}

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Blue))
        {
            // A blue spawn also opens the door at once, so the door is already open when the NPC
            // appears at the blue position.
            m_kDoor.openInstantly();
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        // The same position is returned whatever colour and percentage are passed in.
        return Calculator.HdPixelToUnity(Defines.Scene8.BlueSpawnPosition);
    }

    protected override void spawnSavedNpcs()
    {
        base.spawnSavedNpcsWithCarriages();
    }

    public override WalkDirection moveDirection(Color kColor, WalkDirection eWalkDirection)
    {
        if(PixelCheck.compare(kColor, PixelCheck.LightBlue))
        {
            return WalkDirection.Right;
        }
        return eWalkDirection;
    }

    public override bool isWalkingToFixedPosition(Color kColor, ref Vector2 kTargetPosition)
    {
        if (PixelCheck.compare(kColor, PixelCheck.LightBlue))
        {
            // The offset is relative: a target x of 400 becomes 550. Target y is unchanged.
            kTargetPosition.x += 150.0f;
            return true;
        }
        return false;
    }

    public override void use(string sCommand)
    {
        // Lower-casing lets "Door" or "DOOR" match as well.
        sCommand = sCommand.ToLower();
        if (sCommand == "door")
        {
            StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kDoor.goToPosition()));
        }
    }

    public override void startEvent(string sEvent)
    {
    }

    public override Vector2[] getSpawnpoints(int nIndex)
    {
        if (nIndex == 0 || nIndex == 1)
        {
            return m_akCarriageSpawnpoints;
        }
        return m_akNpcSpawnpoints;
    }

    public override Vector2[] getWaypoints(int nIndex)
    {
        if (nIndex == 0 || nIndex == 1)
        {
            // Carriages get an empty waypoint array, while pedestrians use the shared waypoints.
            return new Vector2[0];
        }
        return m_akNpcWaypoints;
    }

    public override void startTimer(string sName)
    {
        // Both carriage names restart the carriage timer; any other name restarts the pedestrian
        // timer.
        if (sName == "DrivingMan" || sName == "DrivingMan2")
        {
            m_kCarriageTimer.start();
        }
        else
        {
            m_kNpcTimer.start();
        }
    }

    private void placePoster()
    {
        PlanePositioning kPlanePositioning = new PlanePositioning();
        kPlanePositioning.setTextures(new[] {m_kPoster});
        kPlanePositioning.Positions = new float[] { 330.0f };
        kPlanePositioning.placePlanes();
        // The poster texture is also registered with touch input under index 0.
        m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
    }
}

#endregion
