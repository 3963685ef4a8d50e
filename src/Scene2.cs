/*
 * Runs the harbor scene with two NPC spawn channels, a home owner who can be spoken to or stopped
 * and resumed by events, a poster shown once GoldRush is set, and a departing ship. Each channel
 * has its own timer and stores the NPC index it has out, so the same NPC cannot be out on both.
 * startTimer frees the matching slot and restarts that channel's timer. With ShipLeaving set,
 * Awake starts a cut scene that sails the ship off and loads a level chosen by PanamaTicket.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class Scene2 : Scene
{
    public Vector2[] m_akEstatemanSpawnpoints;
    public Vector2[] m_akEstatemanWaypoints;
    public GameObject m_kHomeOwnerObject;
    public Texture2D m_kPoster;

    public AnimateUV m_kWaterFront;
    public AnimateUV m_kWaterBack;
    public GameObject m_kShip;

    /// <summary>
    /// Seconds before the Estateman channel spawns again, a whole number from 2 to 8.
    /// </summary>
    private float m_fEstatemanSpawnTime;
    private HomeOwner m_kHomeOwner;
    private Timer m_kEstatemanTimer = new Timer();

    /// <summary>
    /// Index of the NPC the first channel has out, or -1 when free; -1 never matches a drawn index
    /// from 0 to 3, so it blocks nothing.
    /// </summary>
    private int m_nFirstNpc = -1;
    private int m_nSecondNpc = -1;

    public Scene2()
    {

    }

    protected override void Awake()
    {
        m_kEstatemanTimer.start();
        base.Awake();

        if (ParserValues.getCondition("GoldRush") == true)
        {
            placePoster();
        }

        m_kHomeOwner = (HomeOwner)m_kHomeOwnerObject.GetComponent(typeof(HomeOwner));

        m_fEstatemanSpawnTime = UnityEngine.Random.Range(2, 9);
        m_nNpcStartIndex = 0;
        m_nNpcEndIndex = 3;

        m_kGameManager.Sound.playMusic("Wind_Harbor",0.25f,true);

        if (ParserValues.getCondition("ShipLeaving") == true)
        {
            GameData.cutScene(true);
            // The wheel animation plays at triple speed while the ship sails out.
            m_kShip.animation["WheelRotation"].speed = 3.0f;
            m_kShip.animation.CrossFade("WheelRotation");

            StartCoroutine(moveShip());
        }
        else
        {
            // Without a departing ship, both animated water layers are hidden.
            m_kWaterFront.renderer.enabled = false;
            m_kWaterBack.renderer.enabled = false;
        }

    }

    IEnumerator moveShip()
    {

        float fShipSpeed = 0.8f;
        Transform kShipTransform = m_kShip.transform;

        // Moves the ship right by 0.8 units per second of smoothed frame time until x reaches
        // 11.6; starting from x 0, that takes about 14.5 seconds.
        while (kShipTransform.position.x < 11.6f)
        {
            kShipTransform.position = new Vector3(kShipTransform.position.x + (fShipSpeed * Time.smoothDeltaTime), kShipTransform.position.y, kShipTransform.position.z);
            yield return null;
        }

        if (ParserValues.getCondition("PanamaTicket") == true)
        {

            // Calls base.change directly, so this class's change() and its cutScene(false) do not
            // run before the load; level 35 follows with a Panama ticket, 36 without.
            base.change();
            Application.LoadLevel(35);
        }
        else
        {

            base.change();
            Application.LoadLevel(36);
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void spawnNpc()
    {
        if (m_kNpcTimer.IsRunning == true)
        {
            if (m_kNpcTimer.timeElapsedInSeconds() > m_fNpcSpawnTime)
            {
                m_kNpcTimer.stop();

                // The int overload excludes the top, so the next delay is 2 to 8 seconds.
                m_fNpcSpawnTime = UnityEngine.Random.Range(2, 9);
                int nNpcIndex = 0;
                do
                {
                    // Draws an index from 0 to 3 inclusive, redrawing while it matches either NPC
                    // already out; at most two are out, so at least two choices remain and the
                    // loop ends.
                    nNpcIndex = UnityEngine.Random.Range(m_nNpcStartIndex, m_nNpcEndIndex + 1);
                }
                while (nNpcIndex == m_nFirstNpc || nNpcIndex == m_nSecondNpc);

                m_nFirstNpc = nNpcIndex;

                m_kNPCSpawner.spawn<NPC>(nNpcIndex, UnityEngine.Random.Range(0, 2), false, m_akNpcSpawnpoints, m_akNpcWaypoints);
            }
        }

        if (m_kEstatemanTimer.IsRunning == true)
        {
            if (m_kEstatemanTimer.timeElapsedInSeconds() > m_fEstatemanSpawnTime)
            {
                m_kEstatemanTimer.stop();

                m_fEstatemanSpawnTime = UnityEngine.Random.Range(2, 9);
                int nNpcIndex = 0;

                do
                {
                    nNpcIndex = UnityEngine.Random.Range(m_nNpcStartIndex, m_nNpcEndIndex + 1);
                }
                while (nNpcIndex == m_nFirstNpc || nNpcIndex == m_nSecondNpc);

                m_nSecondNpc = nNpcIndex;

                m_kNPCSpawner.spawn<NPC>(nNpcIndex, UnityEngine.Random.Range(0, 2), false, m_akEstatemanSpawnpoints, m_akEstatemanWaypoints);
            }
        }
    }

    /// <summary>
    /// Index 0 maps to the Estateman point lists and every other index to the ordinary ones.
    /// </summary>
    public override Vector2[] getSpawnpoints(int nIndex)
    {
        if (nIndex == 0)
        {
            return m_akEstatemanSpawnpoints;
        }
        else
        {
            return m_akNpcSpawnpoints;
        }
    }

    public override Vector2[] getWaypoints(int nIndex)
    {
        if (nIndex == 0)
        {
            return m_akEstatemanWaypoints;
        }
        else
        {
            return m_akNpcWaypoints;
        }
    }

    public override string speak(string sNpc)
    {
        if (sNpc == "HomeOwner")
        {
            StartCoroutine(moveToHomeOwner());
            return string.Empty;
        }
        else
        {
            return base.speak(sNpc);
        }
    }

    IEnumerator moveToHomeOwner()
    {
        // Walks Jerrod to the speak position first, then narrows the NPC conditions to HomeOwner
        // while "speak boy" is parsed and adds them back afterwards.
        yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.HomeOwner.SpeakPosition));

        List<string> asNpcs = m_kGameManager.NPCSpawner.getNpcNames();

        Tools.removeNpcConditionsExcept(asNpcs, new string[] { "HomeOwner" });

        m_kGameManager.ParserInput.parse("speak boy");

        Tools.addNpcConditions(asNpcs);

    }

    public override void change()
    {

        GameData.cutScene(false);
        base.change();
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.LightGreen) == true)
        {
            return false;
        }

        return false;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        Database kDb = new Database();
        Vector2 kPosition = Vector2.zero;

        if (PixelCheck.compare(kColor, PixelCheck.LightGreen) == true)
        {
            return Calculator.HdPixelToUnity(Defines.Scene2.LightGreenSpawnPosition);
        }

        return base.getSpawnPosition(kColor, kPercent);
    }

    /// <summary>
    /// For light green, only x of the target is set to 260; y keeps the caller's value.
    /// </summary>
    public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
    {
        if (PixelCheck.compare(kSpawnColor, PixelCheck.LightGreen) == true)
        {
            kTargetPosition.x = 260.0f;
            return true;
        }

        return false;
    }

    public override void startEvent(string sEvent)
    {
        if (sEvent == "HomeOwnerResumWork")
        {
            StartCoroutine(resumeHomeOwner());
        }
        else if (sEvent == "HomeOwnerStopCutting")
        {
            m_kHomeOwner.stopWork();
        }
    }

    /// <summary>
    /// Waits for the message box to close and then one physics step before the home owner resumes
    /// work.
    /// </summary>
    IEnumerator resumeHomeOwner()
    {
        while (m_kGameManager.MessageHandler.IsVisible == true)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForFixedUpdate();

        StartCoroutine(m_kHomeOwner.resumeWork());
    }

    /// <summary>
    /// Any name whose index is not the first channel's is treated as the second channel's, clearing
    /// m_nSecondNpc and restarting the Estateman timer.
    /// </summary>
    public override void startTimer(string sName)
    {
        int nIndex = m_kNPCSpawner.npcIndex(sName);

        if (nIndex == m_nFirstNpc)
        {
            m_nFirstNpc = -1;
            m_kNpcTimer.start();
        }
        else
        {
            m_nSecondNpc = -1;
            m_kEstatemanTimer.start();
        }
    }

    /// <summary>
    /// Places the poster at horizontal position 520 and registers its texture with touch input at
    /// index 0.
    /// </summary>
    private void placePoster()
    {
        PlanePositioning kPositioning = new PlanePositioning();
        kPositioning.setTextures(new Texture2D[] { m_kPoster });
        kPositioning.Positions = new float[] { 520.0f };

        kPositioning.placePlanes();

        m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
    }

    public override string debugState()
    {
        return "HomeOwnerAnimation: " + m_kHomeOwner.Animation.playingAnimation();
    }
}
