/*
 * Moves an NPC along A* tile paths from the game manager's grid and stops it when it is about to
 * run into Jerrod. The path coroutines fill m_akNextWaypoints and walk it one tile at a time
 * through the base moveTo; an empty list means the tile walk is done. Each Update, unless a
 * walk-into-scene hold is active, checks the character's collision rect. On overlap with Jerrod's
 * tile rect it pauses and locks the tiles under the NPC's feet, then resumes and unlocks them once
 * the rect clears his foot rect. initialize must run before Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MovementNpc : MovementCharacter
{
    private int m_nWaypoint = 0;
    private AStarMovement m_kAStarMovement = null;
    /// <summary>
    /// While set, Update keeps the NPC paused until Jerrod is at least 4.5 scaled units away, then
    /// clears itself.
    /// </summary>
    private bool m_bWalkIntoScene = false;
    private bool m_bCollision = false;

    public bool WalkIntoScene
    {
        set { m_bWalkIntoScene = value; }
    }

    public int Waypoint
    {
        get { return m_nWaypoint; }
        set { m_nWaypoint = value; }
    }
    public bool IsCollision
    {
        get { return m_bCollision; }
    }


    private List<Tile> m_akNextWaypoints = new List<Tile>();
    private bool m_bCollisionActive = true;

    public void Start()
    {
    }

    public void initialize(GameManager kGameManager, Character kNpc)
    {
        m_kGameManager = kGameManager;
        m_kAStarMovement = m_kGameManager.AStarMouseMovement;
        m_akNextWaypoints = new List<Tile>();
        m_kCharacter = kNpc;
        m_kTransform = gameObject.transform;
        m_kTargetPosition = m_kTransform.position;
    }

    public void Update()
    {
        if (m_bWalkIntoScene)
        {
            // The threshold grows with the NPC's scale: at localScale.x 2 it is 9 units.
            if (Vector3.Distance(m_kTransform.position, m_kGameManager.Jerrod.getPosition()) < 4.5f * m_kTransform.localScale.x)
            {
                m_bPaused = true;
                return;
            }
            else
            {
                m_bPaused = false;
                m_bWalkIntoScene = false;
                return;

            }
        }

        if (m_bCollisionActive)
        {
            collision();
        }
    }

    private void collision()
    {
        Rect kCollisionRect = m_kCharacter.collisionRect();
        // The pause starts on overlap with Jerrod's tile rect but only ends once his foot rect is
        // clear, so each rect decides one side.
        if (kCollisionRect.Overlaps(m_kGameManager.Jerrod.tileRect()) && !m_bPaused)
        {
            m_bCollision = true;
            // A turn in progress is stopped so the NPC keeps its facing while blocked.
            m_kCharacter.Animation.stopTurnAround();
            pause();
        }
        else if (m_bCollision && !kCollisionRect.Overlaps(m_kGameManager.Jerrod.footRect()))
        {
            m_bCollision = false;
            resume();
        }
    }

    public virtual void pause()
    {
        // An already paused or non-walking character returns early, so tiles are locked at most
        // once per pause.
        if (m_bPaused || !m_kCharacter.CanWalk)
        {
            return;
        }
        m_eMovementState = MovementState.Idle;
        m_bPaused = true;
        // Locking the footprint makes pathfinding route around the stopped NPC.
        m_kAStarMovement.lockTiles(m_kCharacter.footRect(), true);
    }

    public override void resume()
    {
        if (!m_bPaused)
        { return; }

        // Only an NPC with somewhere left to walk turns back toward its target; either way its
        // locked tiles are freed and the pause is cleared.
        if (m_kTransform.position != m_kTargetPosition)
        {
            if (!m_kCharacter.IsTalking)
            {
                StartCoroutine(startLookAt(m_kTargetPosition));
            }

            if (m_kCharacter.CanWalk)
            {
                m_kGameManager.AStarMouseMovement.lockTiles(m_kCharacter.footRect(), false);
            }
            m_bPaused = false;
        }
        else
        {
            if (m_kCharacter.CanWalk)
            {
                m_kGameManager.AStarMouseMovement.lockTiles(m_kCharacter.footRect(), false);
            }
            m_bPaused = false;
        }
    }

    public void lookAtTargetDirection()
    {
        // Vector3.zero is treated as having no target.
        if (m_kTransform.position != m_kTargetPosition
            && m_kTargetPosition != Vector3.zero)
        {
            StartCoroutine(startLookAt(m_kTargetPosition));
            if (m_kCharacter.CanWalk)
            {
                m_kGameManager.AStarMouseMovement.lockTiles(m_kCharacter.footRect(), false);
            }
        }
    }

    public bool isTileMovementFinished()
    {
        if (m_akNextWaypoints.Count <= 0)
        {
            return true;
        }
        return false;
    }

    public IEnumerator moveToJerrod()
    {
        // Within 150 HD pixels of Jerrod no path is built and the pending list is cleared.
        if (Vector2.Distance(m_kCharacter.getHdPosition(), m_kGameManager.Jerrod.getHdPosition()) < 150f)
        {
            m_akNextWaypoints.Clear();
            yield break;
        }

        Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);

        Vector2[] akConversationPositions = m_kGameManager.Jerrod.GetConversationPositions();
        // Conversation spots are sorted nearest first, so the first one with a non-empty path
        // wins.
        Tools.sortPointsByDistance(m_kTransform.position, akConversationPositions);
        for (int nPosition = 0; nPosition < akConversationPositions.Length; nPosition++)
        {
            // getWaypoints may return null or an empty list; the loop then tries the next spot.
            m_akNextWaypoints = m_kAStarMovement.getWaypoints(kStartPoint, akConversationPositions[nPosition]); 
            if (m_akNextWaypoints == null)
            {
                continue;
            }
            if (m_akNextWaypoints.Count >= 1)
            {
                break;
            }
        }

        // When every search fails the list can be left null here, so it is reset to an empty
        // list that isTileMovementFinished accepts.
        if (m_akNextWaypoints == null)
        {
            m_akNextWaypoints = new List<Tile>();
        }
        if (m_akNextWaypoints != null)
        {
            if (m_akNextWaypoints.Count > 0)
            {
                m_nWaypoint = 0;
                // The first tile is walked here; moveWithTiles increments before reading, so it
                // continues from index 1.
                yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
                yield return StartCoroutine(moveWithTiles());
            }
        }
    }



    public IEnumerator moveWithTilesTo(Vector2 kHdPoint)
    {
        Vector2 kScreenPoint = Calculator.HdPixelToScreenPixel(kHdPoint);

        Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);
        m_nWaypoint = 0;
        // A null result from the path search becomes an empty list, so one count check covers
        // both.
        m_akNextWaypoints = m_kAStarMovement.getWaypoints(kStartPoint, kScreenPoint) ?? new List<Tile>();
        if (m_akNextWaypoints.Count <= 0)
        {
            Debug.LogError("MovementNpc: Waypoint Not Reachable");
            yield break;
        }

        yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));

        // The rest of the path is started without waiting, so this coroutine ends after the first
        // tile.
        StartCoroutine(moveWithTiles());
    }

    private IEnumerator moveWithTiles()
    {
        // With 4 tiles, tile 0 was walked by the caller; this walks 1, 2 and 3, then clears the
        // list.
        m_nWaypoint++;

        while (m_nWaypoint < m_akNextWaypoints.Count)
        {
            yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
            m_nWaypoint++;
            yield return null;
        }

        m_akNextWaypoints.Clear();
        m_nWaypoint = 0;
        yield return null;
    }

    public bool isTileReachable(Vector2 kPixelPoint)
    {
        Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);
        // Checking reachability overwrites m_akNextWaypoints with the found path.
        m_akNextWaypoints = m_kAStarMovement.getWaypoints(kStartPoint, kPixelPoint) ?? new List<Tile>();
        if (m_akNextWaypoints.Count >= 1)
        {
            return true;
        }
        return false;
    }


    protected override IEnumerator waitIfMovementStopped()
    {
        // && binds tighter than ||, so the NPC waits while the game is neither running nor showing
        // a message, or while paused, or while talking.
        while (m_kGameManager.Gamestate != GameState.Running && m_kGameManager.PauseState != PauseState.Message || m_bPaused || m_kCharacter.IsTalking)
        {
            m_eMovementState = MovementState.Idle;
            yield return new WaitForFixedUpdate();
        }
        m_eMovementState = MovementState.Walking;
        yield return new WaitForEndOfFrame();
    }

    public void collisionActive(bool bActive)
    {
        m_bCollisionActive = bActive;
    }

    public void lookAt(Vector3 kPosition)
    {
        StartCoroutine(startLookAt(kPosition));
    }
}
