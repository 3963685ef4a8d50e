/*
 * Player character component that survives scene loads and links three movement components, an
 * animation component and the game manager. Awake sets the base speed and hides the tools.
 * initialize must run before the movement and animation members are used: it adds each component
 * only once and re-wires all of them to the current scene's collision, path finder and scene
 * changer. Speed changes go to all three movement components so they stay in step. Coroutines play
 * scripted falls and the walk to the start point while interaction is blocked, and getPosition
 * hands out a one-time position override after a double-click scene change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jerrod : Character
{
    public UnityEngine.GameObject m_kPick;
    public UnityEngine.GameObject m_kShovel;
    public UnityEngine.GameObject m_kPan;
    private MovementKeyboard m_kMovementKeyboard;
    private MovementMouse m_kMovementMouse;
    private MovementCharacter m_kMovement;
    private bool m_bIsNpcReached;
    private Collision m_kCollision;
    private bool m_bIsSpawning;
    private bool m_bIsWalkingInScene;
    private bool m_bGoingToNpc;
    private bool m_bChangedSceneWithDoubleClick;
    private UnityEngine.Vector3 m_kChangeScenePosition;
    private UnityEngine.Color m_kSpawnColor;
    private Database m_kDatabase;
    private bool m_bIsVisible = true;
    public bool IsSpawning
    {
        get
        {
            return m_bIsSpawning;
        }
        set
        {
            m_bIsSpawning = value;
        }
    }
    public bool IsWalkingInScene
    {
        get
        {
            return m_bIsWalkingInScene;
        }
    }
    public UnityEngine.Transform Transform
    {
        get
        {
            return m_kTransform;
        }
    }
    public MovementKeyboard MovementKeyboard
    {
        get
        {
            return m_kMovementKeyboard;
        }
    }
    public MovementMouse MovementMouse
    {
        get
        {
            return m_kMovementMouse;
        }
    }
    public override MovementCharacter Movement
    {
        get
        {
            return m_kMovement;
        }
    }
    public UnityEngine.Vector3 ChangeScenePosition
    {
        get
        {
            return m_kChangeScenePosition;
        }
        set
        {
            // Arms a one-shot override: the next getPosition call returns this value once and
            // clears the flag.
            m_bChangedSceneWithDoubleClick = true;
            m_kChangeScenePosition = value;
        }
    }
    private void Awake()
    {
        m_kTransform = base.gameObject.transform;
        // Base speed that initialize copies into every movement component.
        m_fMovementSpeed = 8f;
        m_kDatabase = new Database();
        m_kDynamicObjects = (DynamicObjects)base.gameObject.GetComponent(typeof(DynamicObjects));
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");
        // Pick and shovel are hidden only when both are assigned; the pan is not changed here.
        if (m_kPick != null && m_kShovel != null)
        {
            m_kPick.renderer.enabled = false;
            m_kShovel.renderer.enabled = false;
        }
        // The object persists across scene loads, so initialize must not add components that
        // already exist.
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }
    private void FixedUpdate()
    {
        // Does nothing until a game manager is known, and runs only in game state 0.
        if (m_kGameManager == null || m_kGameManager.Gamestate != 0)
        {
            return;
        }
        // This calls getPosition, so in game state 0 the per-step debug draw also consumes a
        // pending scene-change override.
        DebugDraw.point(Calculator.UnityToPixel(getPosition()), PixelCheck.Orange);
    }
    public void initialize(Collision kCollision, GameManager kGameManager, AStarMovement kAStarMovement, SceneChanger kSceneChanger)
    {
        m_kCollision = kCollision;
        m_kGameManager = kGameManager;
        // These guards stop repeated initialize calls from stacking duplicate components on the
        // persistent object.
        if (m_kMovement == null)
        {
            m_kMovement = base.gameObject.AddComponent<MovementCharacter>();
        }
        if (m_kMovementKeyboard == null)
        {
            m_kMovementKeyboard = (MovementKeyboard)base.gameObject.AddComponent(typeof(MovementKeyboard));
        }
        if (m_kMovementMouse == null)
        {
            m_kMovementMouse = (MovementMouse)base.gameObject.AddComponent(typeof(MovementMouse));
        }
        if (m_kAnimation == null)
        {
            m_kAnimation = (AnimationJerrod)base.gameObject.AddComponent(typeof(AnimationJerrod));
            // The animation is linked to the movement components only when it is first created;
            // later calls only pass it the new game manager.
            m_kAnimation.initialize(m_kMovement, m_kMovementMouse, m_kMovementKeyboard);
        }
        // Runs on every initialize so the components pick up the current scene's collision, path
        // finder and scene changer. Each call also resets all three speeds to the base speed.
        m_kMovementKeyboard.initialize(kGameManager, kCollision, this);
        m_kMovementKeyboard.Speed = m_fMovementSpeed;
        m_kMovementMouse.initialize(kGameManager, kAStarMovement, kCollision, this, kSceneChanger);
        m_kMovementMouse.Speed = m_fMovementSpeed;
        m_kMovement.initialize(kGameManager, this);
        m_kMovement.Speed = m_fMovementSpeed;
        m_kAnimation.gameManager(kGameManager);
    }
    public void setCollision(Collision kCollision)
    {
        // Only keyboard movement gets the new collision; mouse movement keeps the one from
        // initialize.
        m_kCollision = kCollision;
        m_kMovementKeyboard.initialize(m_kGameManager, m_kCollision, this);
    }
    public void stopMovement()
    {
        // Returns without doing anything if initialize has not yet created the components.
        if (m_kMovement == null || m_kAnimation == null || m_kMovementMouse == null || m_kMovementKeyboard == null)
        {
            return;
        }
        m_kMovement.stop();
        // Only a walking animation is swapped for idle, so a one-shot animation that is playing
        // continues.
        if (m_kAnimation.AnimationState == AnimationStates.Walking)
        {
            m_kAnimation.startIdleAnimation();
        }
        m_kMovement.MovementState = MovementState.None;
        m_kMovementKeyboard.stop();
        m_kMovementMouse.clearStates();
        m_kMovementMouse.stop();
        m_kAnimation.IsTurning = false;
    }
    public void movementSpeed(float fSpeed)
    {
        // All three components get the same value. The base speed field is not changed, so the
        // next initialize restores it.
        m_kMovement.Speed = fSpeed;
        m_kMovementMouse.Speed = fSpeed;
        m_kMovementKeyboard.Speed = fSpeed;
    }
    public void spawn(UnityEngine.Vector3 kPosition)
    {
        m_kTransform.position = kPosition;
        // Clears the spawn flag, re-enables interaction and resumes the game manager. Keyboard
        // movement resumes only when keyboard input is the active mode.
        m_bIsSpawning = false;
        m_kAnimation.IsTurning = false;
        GameData.preventInteraction(false);
        m_kGameManager.resume();
        if (GameData.keyboardMovement())
        {
            m_kMovementKeyboard.resume();
        }
    }
    public void speed(float fSpeed)
    {
        m_kMovement.Speed = fSpeed;
        m_kMovementKeyboard.Speed = fSpeed;
        m_kMovementMouse.Speed = fSpeed;
    }
    public void hide()
    {
        m_bIsVisible = false;
        // Moves the character to the fixed point (0, 0, -25); rendering stays on.
        m_kTransform.position = new UnityEngine.Vector3(0f, 0f, -25f);
    }
    public void startDieByCarriage(float fCarriagePositionX)
    {
        StartCoroutine(dieByCarriage(fCarriagePositionX));
    }
    private IEnumerator dieByCarriage(float fCarriagePositionX)
    {
        // Interaction stays blocked for the whole sequence and comes back only after the stand-up
        // animation ends.
        GameData.preventInteraction(true);
        m_kMovementMouse.clearStates();
        m_kGameManager.MessageHandler.clear();
        // Each hit costs one point.
        GameData.addPoints(-1);
        bool bFallBackwards = false;
        m_kGameManager.Sound.playVoice("94_9");
        // The fall depends on the carriage's side and the facing yaw. With the carriage at x 2,
        // the character at x 5 and a yaw of 90, the front fall plays; the same positions with a
        // yaw of 270 play the back fall. With the carriage on the other side, the two cases swap.
        if (fCarriagePositionX < m_kTransform.position.x)
        {
            if (m_kTransform.eulerAngles.y < 180f)
            {
                yield return StartCoroutine(m_kAnimation.startOnce("DieByCoachFront"));
            }
            else
            {
                yield return StartCoroutine(m_kAnimation.startOnce("DieByCoachBack"));
                bFallBackwards = true;
            }
        }
        else if (m_kTransform.eulerAngles.y < 180f)
        {
            yield return StartCoroutine(m_kAnimation.startOnce("DieByCoachBack"));
            bFallBackwards = true;
        }
        else
        {
            yield return StartCoroutine(m_kAnimation.startOnce("DieByCoachFront"));
        }
        // The character lies still for two seconds, then plays the stand-up that matches the fall.
        yield return new WaitForSeconds(2f);
        if (bFallBackwards)
        {
            yield return StartCoroutine(m_kAnimation.startOnceAndResume("StandUpBackwards"));
        }
        else
        {
            yield return StartCoroutine(m_kAnimation.startOnceAndResume("StandUpFromGround"));
        }
        GameData.preventInteraction(false);
    }
    public IEnumerator kickedByHorse()
    {
        // Unlike the carriage sequence, this neither blocks interaction nor deducts a point. It
        // returns the enumerator, so the caller must start it as a coroutine.
        m_kMovementMouse.clearStates();
        m_kGameManager.MessageHandler.clear();
        m_kGameManager.Sound.playVoice("94_9");
        yield return StartCoroutine(m_kAnimation.startOnce("DieByHorse"));
        yield return StartCoroutine(m_kAnimation.startOnceAndResume("StandUpFromGround"));
    }
    public override UnityEngine.Vector3 getPosition()
    {
        // The override is returned once, exactly as stored, without the OffsetZ adjustment.
        if (m_bChangedSceneWithDoubleClick)
        {
            m_bChangedSceneWithDoubleClick = false;
            return m_kChangeScenePosition;
        }
        // Normal case: the transform position with OffsetZ subtracted from z, so z 3 with an
        // offset of 0.5 gives 2.5.
        UnityEngine.Vector3 result = m_kTransform.position;
        result.z -= m_kDynamicObjects.OffsetZ;
        return result;
    }
    public override void stopLookAts()
    {
        // Stopping by name affects only coroutines started under the name lookAtPosition on those
        // two components.
        m_kMovementKeyboard.StopCoroutine("lookAtPosition");
        m_kMovementMouse.StopCoroutine("lookAtPosition");
    }
    public void pan(bool bEnable)
    {
        m_kPan.renderer.enabled = bEnable;
    }
    public void shovel(bool bEnable)
    {
        m_kShovel.renderer.enabled = bEnable;
    }
    public void pick(bool bEnable)
    {
        m_kPick.renderer.enabled = bEnable;
    }
    public void lookAt(UnityEngine.Vector3 kTargetPosition)
    {
        // The enumerator comes from the movement component but runs on this one, so stopping this
        // object's coroutines ends it.
        StartCoroutine(m_kMovement.startLookAt(kTargetPosition));
    }
    public void setPosition(UnityEngine.Vector3 kPosition)
    {
        m_kTransform.position = kPosition;
    }
    public IEnumerator moveToStartingPoint()
    {
        // The spawn flag and the interaction block stay in place until the walk to the start point
        // finishes.
        m_bIsSpawning = true;
        ParserValues.removeCityCondition("NewGame");
        GameData.preventInteraction(true);
        yield return StartCoroutine(m_kMovement.moveToHd(Defines.Jerrod.StartMovePoint));
        GameData.preventInteraction(false);
        m_bIsSpawning = false;
    }
    /// <summary>
    /// Four points some tiles right, left, below and above the player, in pixels. Level 76 uses
    /// 2 tiles, level 75 uses 1, others use 7; e.g. with 2 tiles, x +/- 2 * TileWidth.
    /// </summary>
    public UnityEngine.Vector2[] GetMuleConversationPositions()
    {
        // Uses getPosition, so the centre is the offset-adjusted position, or a pending
        // scene-change override, converted to pixels.
        UnityEngine.Vector2 kResult = Calculator.UnityToPixel(getPosition());
        UnityEngine.Vector2[] akPositions = new UnityEngine.Vector2[4];
        // Stays 1 only for level 75, because every level other than 75 and 76 is set to 7.
        int nTiles = 1;
        if (Application.loadedLevel == 76)
        {
            nTiles = 2;
        }
        else if (Application.loadedLevel != 75)
        {
            nTiles = 7;
        }
        akPositions[0] = new UnityEngine.Vector2(kResult.x + Defines.TileWidth * nTiles, kResult.y);
        akPositions[1] = new UnityEngine.Vector2(kResult.x - Defines.TileWidth * nTiles, kResult.y);
        akPositions[2] = new UnityEngine.Vector2(kResult.x, kResult.y + Defines.TileHeight * nTiles);
        akPositions[3] = new UnityEngine.Vector2(kResult.x, kResult.y - Defines.TileHeight * nTiles);
        return akPositions;
    }
}
