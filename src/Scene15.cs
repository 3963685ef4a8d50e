/*
 * Runs a street scene with an automatic door and passing carriages. Carriages come from a timer:
 * startTimer starts it for the DrivingMan names, and spawnNpc stops it and spawns one of two
 * carriage types once the random delay has passed. If JerrodOnStage holds, Awake instead runs a
 * cutscene that drives the Coachman3 carriage across the screen and then loads level 14.
 */
using UnityEngine;
using System.Collections;

public class Scene15 : Scene
{
    public AutomaticDoor m_kDoor;

    private float m_fCarriageSpawnTime;
    
    private Vector2[] m_akCarriageSpawnpoints = new Vector2[] {
        new Vector2(15, 100), 
        new Vector2(1915, 0)
    };

    protected override void Awake()
    {
        base.Awake();
        // Random.Range with int bounds excludes the maximum, so the first delay is 5 to 8 whole
        // seconds.
        m_fCarriageSpawnTime = Random.Range(5, 9);
        m_akUseObjects.Add(m_kDoor);
        m_nNpcStartIndex = 2;
        m_nNpcEndIndex = 6;

        if (ParserValues.getCondition("JerrodOnStage"))
        {
            GameData.cutScene(true);
            StartCoroutine(moveCarriage());
        }
        m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
    }

    protected override void Update()
    {
        base.Update();
    }

    #region spawnNpcs
    protected override void spawnNpc()
    {
        base.spawnNpc();
        if (m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime)
	    {
	       m_kCarriageTimer.stop();
	       // Later delays are 2 to 8 whole seconds, counted once startTimer restarts the carriage
	       // timer.
	       m_fCarriageSpawnTime = Random.Range(2, 9);
           // Range(1, 11) yields 1 to 10, so 1 to 5 spawn Carriage with index 0 and 6 to 10 spawn
           // Carriage2 with index 1, an even split; getSpawnpoints maps both indices to the
           // carriage points.
           if (Random.Range(1,11) <= 5)
               m_kNPCSpawner.spawn<Carriage>(0);
           else
               m_kNPCSpawner.spawn<Carriage2>(1);
       }
    }

    protected override void spawnSavedNpcs()
    {
        base.spawnSavedNpcsWithCarriages();
    }
    #endregion

    public override Vector2[] getSpawnpoints(int nIndex)
    {
        // Both carriage indices share the two carriage points, and every other index gets the NPC
        // points.
        if (nIndex == 0 || nIndex == 1)
            return m_akCarriageSpawnpoints;
        return m_akNpcSpawnpoints;
    }
    #region Use

    public override void use(string sCommand)
    {
        // Only a closed door sends the player walking to its goToPosition.
        if (sCommand == "Door" && !m_kDoor.IsOpen) {
            StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kDoor.goToPosition()));
        }
    }

    #endregion

    #region startEvent

    public override void startEvent(string sEvent)
    {

    }

    /// <summary>
    /// Without the Coachman3 object the coroutine ends before any movement or level load. Otherwise
    /// it places the carriage at HD x 2120, drives it to x 500 and then to x -500, stops the Coach
    /// sound with 2f and loads level 14.
    /// </summary>
    private System.Collections.IEnumerator moveCarriage()
    {
        Carriage3 kCarriage = Tools.findGameObject<Carriage3>("Coachman3");
        if (kCarriage == null)
	        yield break;
        kCarriage.setGameManager(m_kGameManager);
        kCarriage.Transform.position = Calculator.HdPixelToUnity(new Vector2(2120f, 100f));
        m_kGameManager.Sound.playSfx("Coach", true, 1.0f);
        yield return StartCoroutine(kCarriage.Movement.moveToHd(new Vector2(500f, 250f)));
        yield return StartCoroutine(kCarriage.Movement.moveToHd(new Vector2(-500f, 250f)));
        m_kGameManager.Sound.stop("Coach", 2f);
        Application.LoadLevel(14);
    }

    #endregion

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        // An orange spawn opens the door at once.
        if (PixelCheck.compare(kSpawnColor, PixelCheck.Orange)) {
            m_kDoor.openInstantly();
            return true;
        }
        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene15.OrangeSpawnPosition);
    }

    public override void startTimer(string sName)
    {
        // Any name other than the two carriage ones starts the NPC timer.
        if (sName == "DrivingMan" || sName == "DrivingMan2")
        {
            m_kCarriageTimer.start();
        }
        else
            m_kNpcTimer.start();
    }
}
