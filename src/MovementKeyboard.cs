/*
 * Moves the character in steps along one of eight grid directions and keeps stepping until it is
 * stopped or blocked. changeDirection picks a vector from m_akWalkDirections and starts the moveTo
 * coroutine, which starts itself again from the new position after each finished base step.
 * FixedUpdate runs collision() on every physics step while moving and stops the walk on a hit.
 * pause and resume stop and restart that chain but keep the chosen direction. initialize must run
 * first, because every path reads the collision, game manager and character references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovementKeyboard : MovementCharacter
{
    private Collision m_kCollision;
    private bool m_bMoving = false;

    /// <summary>
    /// The integer value of WalkDirection indexes this array, so the array order must match the
    /// enum order; the ninth entry is the zero vector.
    /// </summary>
    private Vector3[] m_akWalkDirections = { Vector3.forward, Vector3.back, Vector3.left, Vector3.right,
                                             Vector3.forward + Vector3.left, Vector3.forward + Vector3.right,
                                             Vector3.back + Vector3.left, Vector3.back + Vector3.right,
                                             Vector3.zero};

    private WalkDirection m_eWalkDirection = WalkDirection.None;
    private Vector3 m_kMoveDirection = Vector3.zero;

    public void initialize(GameManager kGameManager, Collision kCollision, Character kCharacter)
    {
        m_kCollision = kCollision;
        m_kGameManager = kGameManager;
        m_kCharacter = kCharacter;
    }

    private void FixedUpdate()
    {
        // The test is skipped while paused or not moving; a hit while moving ends the walk through
        // changeDirection(None), which clears the direction and m_bMoving.
        if (m_kGameManager.Gamestate == GameState.Pause || !m_bMoving)
        {
            return;
        }

        if (collision())
        {
            changeDirection(WalkDirection.None);
        }
    }

    public void stop()
    {
        changeDirection(WalkDirection.None);
    }

    public void pause()
    {
        // Unlike stop, this keeps m_eWalkDirection and m_kMoveDirection, so resume can restart the
        // same walk from the current position.
        StopAllCoroutines();
        m_bMoving = false;
    }

    public void resume()
    {
        StartCoroutine(moveTo(m_kCharacter.getPosition() + m_kMoveDirection));
        m_bMoving = true;
    }

    public void changeDirection(WalkDirection eLookDirection)
    {
        // Choosing the current direction again turns walking off, and None always stops; both
        // paths clear the direction and stop the step coroutine.
        if (m_eWalkDirection == eLookDirection || eLookDirection == WalkDirection.None)
        {
            m_eWalkDirection     = WalkDirection.None;
            m_eMovementState     = MovementState.Idle;
            m_kCharacter.Animation.stopTurnAround();
            m_kMoveDirection     = Vector3.zero;
            StopAllCoroutines();
            m_bMoving = false;
        }
        else
        {
            // The old chain is stopped before the new one starts; otherwise two coroutines would
            // move the character at once.
            StopAllCoroutines();
            m_eWalkDirection    = eLookDirection;
            m_kMoveDirection   = m_akWalkDirections[(int)m_eWalkDirection];
            StartCoroutine(moveTo(m_kCharacter.getPosition() + m_kMoveDirection));
            m_bMoving = true;
        }
    }

    public virtual void start(Vector2 kTargetPoint)
    {
        StartCoroutine(moveTo(Calculator.PixelToUnity(kTargetPoint)));
    }

    public override IEnumerator moveTo(Vector3 kTargetPosition)
    {
        // A blocked step ends the chain, because no further coroutine is started.
        if (!collision())
        {
            yield return StartCoroutine(base.moveTo(kTargetPosition));
            // The next step is started without waiting, so the chain runs on after this coroutine
            // returns.
            StartCoroutine(moveTo(m_kCharacter.getPosition() + m_kMoveDirection));
        }
    }

    private bool collision()
    {
        // is there a collision with the map?
        Vector3 kPlayerPosition = m_kCharacter.getPosition();
        // The map blockades are checked first, then every NPC foot rectangle, then every animal
        // foot rectangle; the first hit returns true.
        if (m_kCollision.isMovementCollision(kPlayerPosition, walkDirectionVector(), (int)walkDirection(),
            m_kGameManager.Scene.getBlockades()))
        {
            return true;
        }

        // is there a collision with npc?
        Dictionary<Vector3, Rect> kNpcPositionsAndFeetRects = m_kGameManager.NPCSpawner.npcPositionsAndFootRects();
        Dictionary<Vector3, Rect> kAnimalPositionsAndFeetRects = AnimalCollector.positionsAndFootRects();
        foreach (Vector3 k in kNpcPositionsAndFeetRects.Keys)
        { 
            if (m_kCollision.isNpcCollision(k, kPlayerPosition, walkDirectionVector(), kNpcPositionsAndFeetRects[k],
                (int)walkDirection()))
            {
                return true;
            }
        }

        foreach (Vector3 k in kAnimalPositionsAndFeetRects.Keys)
        {
            if (m_kCollision.isNpcCollision(k, kPlayerPosition, walkDirectionVector(), kAnimalPositionsAndFeetRects[k],
                (int)walkDirection()))
            {
                return true;    
            }
        }
        return false;
    }

    public WalkDirection walkDirection()
    {
        return m_eWalkDirection;
    }

    public Vector3 walkDirectionVector()
    {
        return m_akWalkDirections[(int)m_eWalkDirection];
    }
}
