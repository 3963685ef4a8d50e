/*
 * Runs a fixed-entry scene where normal movement is blocked and the only way out is a walk left to
 * x -120, after which the scene changes through the yellow spawn color. Keyboard players walk with
 * the left arrow, touch players tap inside ChangeSceneRect, and F8 changes the scene at once.
 * change() stops Jerrod and lifts the movement block. Bird song plays every 8 to 13 seconds after
 * a first wait of 1 to 6.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;

public class Scene20 : Scene
{
    private Timer m_kBirdSingingTimer = new Timer();
    private int m_nBirdSingingTime;
    /// <summary>
    /// Guards the touch exit so repeated taps start only one changeScene coroutine.
    /// </summary>
    private bool m_bChangingScene = false;

    public Scene20()
    {

    }

    protected override void Awake()
    {
        base.Awake();
        m_kGameManager.InputHandler.IsMovementBlocked = true;
        m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
        m_kBirdSingingTimer.start();


        SceneChanger kSceneChanger = Tools.findGameObject<SceneChanger>("SceneChanger");
        // Marks yellow as the last touched spawn color from the start of the scene.
        kSceneChanger.LastTouchedSpawnColor = PixelCheck.Yellow;
    }

    protected override void Update()
    {


        // F8 skips the walk and changes the scene straight away, facing left.
        if (Input.GetKeyDown(KeyCode.F8) == true)
        {
            GameData.spawnColor(PixelCheck.Yellow);
            m_kGameManager.Jerrod.MovementKeyboard.changeDirection(WalkDirection.Left);
            m_kGameManager.changeScene(PixelCheck.Yellow);
        }

        if (m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime)
        {
            float fVolume = UnityEngine.Random.Range(0.3f, 0.55f);
            m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);
            m_nBirdSingingTime = UnityEngine.Random.Range(1, 7);
            m_nBirdSingingTime = m_nBirdSingingTime + 7;
            m_kBirdSingingTimer.start();

        }

        // With keyboard movement, a press while Jerrod is in the Stop state calls stop();
        // otherwise he walks to x -120 at his start height.
        if (Input.GetKeyDown(KeyCode.LeftArrow) == true && GameData.keyboardMovement())
        {
            if (m_kGameManager.Jerrod.Movement.MovementState == MovementState.Stop)
            {
                m_kGameManager.Jerrod.Movement.stop();
            }
            else
            {
                Vector2 kHdPosition = new Vector2(-120.0f,
                    Defines.Scene20.JerrodStartPosition.y);
                StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(kHdPosition));
            }
        }

        if (GameData.keyboardMovement() == false)
        {
            // Without a touch there is nothing more to check this frame.
            if (Input.touchCount <= 0)
            {
                return;
            }

            // Converts the first touch from screen to HD coordinates so it can be tested against
            // the HD rectangle.
            Vector2 kHdPosition = AspectRatioEnforcer.getTouchPosition(0);
            kHdPosition = Calculator.ScreenToHd(kHdPosition);

            if (m_bChangingScene == false && Defines.Scene20.ChangeSceneRect.Contains(kHdPosition) == true)
            {
                m_bChangingScene = true;
                StartCoroutine(changeScene());
            }
        }
    }

    /// <summary>
    /// Waits for the walk to finish before setting the spawn color and changing the scene.
    /// </summary>
    IEnumerator changeScene()
    {
        Vector2 kHdPosition = new Vector2(-120.0f,
            Defines.Scene20.JerrodStartPosition.y);

        yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveToHd(kHdPosition));

        GameData.spawnColor(PixelCheck.Yellow);
        m_kGameManager.changeScene(PixelCheck.Yellow);
    }

    protected override void spawnNpc()
    {
        base.spawnNpc();
    }

    public override void change()
    {
        base.change();
        m_kGameManager.Jerrod.Movement.stop();
        // Jerrod is stopped, his state set to None and the movement block lifted before leaving.
        m_kGameManager.Jerrod.Movement.MovementState = MovementState.None;
        m_kGameManager.InputHandler.IsMovementBlocked = false;
    }

    protected override void spawnSavedNpcs()
    {
        if (m_bSpawnNpcs == false)
        {

            return;
        }

        int temp = 0;
        foreach (int i in m_akQueueNpcs.Keys)
        {
            int nIndex = i;

            m_kNPCSpawner.spawnWithPosition<NPC>(i,
                m_akQueueNpcs[i],
                m_afQueueTargetPositions[temp]);
            m_kNpcTimer.stop(); ;
            temp = temp + 1;
        }
    }

    public override bool isSpawnPositionFixed(Color kSpawnColor)
    {
        return true;
    }

    public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
    {
        return Calculator.HdPixelToUnity(Defines.Scene20.JerrodStartPosition);
    }

    /// <summary>
    /// Always reports a fixed target without changing kTargetPosition.
    /// </summary>
    public override bool isWalkingToFixedPosition(Color kSpawnColor, ref Vector2 kTargetPosition)
    {
        return true;
    }

    public override void startEvent(string sEvent)
    {

    }
}
