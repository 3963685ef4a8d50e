/*
 * Walks the character to a clicked point along an A* path and handles the special targets: a scene
 * exit, an NPC to talk to, or a target set by the command parser. Each start method temporarily
 * locks the tiles under NPCs and animals, replaces a blocked target with a free tile, fetches
 * waypoints, unlocks the tiles, and then runs moveTo on the first waypoint. moveTo advances
 * m_nWaypoint after each base move and starts itself for the next waypoint. When the list runs out
 * it may leave the scene or replay the previous parser command. m_bMoveToNpc, m_bMoveToSceneEnd
 * and m_bMoveWithParser are state shared by all these paths, and clearStates resets them.
 * FixedUpdate and moveTo both stop the walk when an NPC or animal stands on the current waypoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovementMouse : MovementCharacter
{
    /// <summary>
    /// m_nWaypoint indexes this list, and collision() tests the tile at that index; clearing the
    /// list stops the checks in FixedUpdate.
    /// </summary>
    private List<Tile> m_akNextWaypoints = new List<Tile>();
    private int m_nWaypoint = 0;
    private AStarMovement m_kAStarMovement;
    private Collision m_kCollision;
    private bool m_bMoveToNpc;
    private bool m_bMoveToSceneEnd;
    private bool m_bChangeSceneOnCollisionColor;
    private bool m_bMoveWithParser;
    private NPC m_kNpc;

    /// <summary>
    /// The default Color means no scene is chosen, and moveToSceneEnd returns at once while the
    /// field still equals it.
    /// </summary>
    private Color m_kSceneColor = new Color();

    private Database m_kDatabase;
    private SceneChanger m_kSceneChanger;

    public void initialize(GameManager kGameManager, AStarMovement kAStarMovement, Collision kCollision,
                           Character kCharacter, SceneChanger kSceneChanger)
    {
        m_kAStarMovement    = kAStarMovement;
        m_kGameManager      = kGameManager;
        m_kCollision        = kCollision;
        m_akNextWaypoints   = new List<Tile>();
        m_kCharacter        = kCharacter;
        m_kSceneChanger     = kSceneChanger;

        // The Database is created only once, so a second initialize keeps the existing instance.
        if (m_kDatabase == null)
        {
            m_kDatabase = new Database();
        }
    }

    public void start(Vector2 kTargetPoint)
    {
        // Clicks are ignored while the character is off screen.
        if (!Tools.IsInScreen(m_kCharacter.getHdPosition()))
        {
            return;
        }
        Debug.Log("start MouseMovement");
        StopAllCoroutines();

        // Clears earlier targets before planning; if an NPC was being approached, its movement is
        // resumed.
        clearStates();

        // The NPC and animal tiles stay locked only while the path is computed, so the route
        // avoids them and they are free again afterwards.
        lockTilesForAnimalsAndNpcs(true);

        Vector2 kStartPoint = Calculator.UnityToPixel(m_kCharacter.getPosition());
        m_nWaypoint         = 0;

        if (!m_kAStarMovement.isTileFree(kTargetPoint))
        {
            kTargetPoint = m_kAStarMovement.searchFreeTile(kTargetPoint);
        }

        m_akNextWaypoints   = m_kAStarMovement.getWaypoints(kStartPoint, kTargetPoint);

        lockTilesForAnimalsAndNpcs(false);

        DebugDraw.point(kTargetPoint, Color.green, 2.0f);
        if (m_akNextWaypoints == null || m_akNextWaypoints.Count <= 0)
        {
            return; 
        }

        m_kTargetPosition   = m_akNextWaypoints[m_nWaypoint].position();

        // If the first waypoint is already occupied, the walk ends before it starts.
        if (collision())
        {
            stop(true);
            return;
        }

        StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
    }

    // lock or unlock tiles currently occupied by npc's, otherwise there could be a path through them
    private void lockTilesForAnimalsAndNpcs(bool bLock)
    {
        // npcs
        NPC[] akNpcs = m_kGameManager.NPCSpawner.npcs();
        for (int i = 0; i < akNpcs.Length; ++i)
        {
            if (akNpcs[i] == null)
            {
                continue;
            }
            Rect kNpcFootRect   = akNpcs[i].footRect();
            m_kAStarMovement.lockTiles(kNpcFootRect, bLock);
        }

        // animals
        foreach (GameObject k in AnimalCollector.Animals)
        {
            if (k == null)
            {
                continue;
            }

            Animal kAnimal          = k.GetComponent<Animal>();
            m_kAStarMovement.lockTiles(kAnimal.footRect(), bLock);
        }
    }

    public IEnumerator startPixel(Vector2 kTargetPoint)
    {
        if (!Tools.IsInScreen(m_kCharacter.getHdPosition()))
        {
            yield break;
        }

        m_bMoveToSceneEnd  = false;
        m_bMoveWithParser  = false;
        Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);

        DebugDraw.point(kTargetPoint, Color.green, 4.0f);
        m_nWaypoint         = 0;

        lockTilesForAnimalsAndNpcs(true);

        if (!m_kAStarMovement.isTileFree(kTargetPoint))
        {
            kTargetPoint = m_kAStarMovement.searchFreeTile(kTargetPoint);
        }

        m_akNextWaypoints   = m_kAStarMovement.getWaypoints(kStartPoint, kTargetPoint);

        lockTilesForAnimalsAndNpcs(false);

        if (m_akNextWaypoints == null || m_akNextWaypoints.Count <= 0)
        {
            yield break; 
        }

        m_kTargetPosition   = m_akNextWaypoints[m_nWaypoint].position();

        if (collision())
        {
            stop(true);
            yield break;
        }

        yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
    }

    private Vector2 checkTilesAround(Vector2 kTargetPoint)
    {
        Vector2 kTargetTile = new Vector2(kTargetPoint.x, kTargetPoint.y - Defines.TileHeight);
        if (m_kAStarMovement.isTileFree(kTargetTile))
        {
            return kTargetTile;
        }

        kTargetTile = new Vector2(kTargetPoint.x, kTargetPoint.y + Defines.TileHeight);
        if (m_kAStarMovement.isTileFree(kTargetTile))
        {
            return kTargetTile;
        }

        kTargetTile = new Vector2(kTargetPoint.x + Defines.TileWidth, kTargetPoint.y);
        if (m_kAStarMovement.isTileFree(kTargetTile))
        {
            return kTargetTile;
        }

        kTargetTile = new Vector2(kTargetPoint.x - Defines.TileWidth, kTargetPoint.y);
        if (m_kAStarMovement.isTileFree(kTargetTile))
        {
            return kTargetTile;
        }

        return kTargetPoint;
    }

    public IEnumerator startHd(Vector2 kTargetHdPoint)
    {
        // Converts the HD point to screen pixels and waits for the full walk.
        yield return StartCoroutine(startPixel(Calculator.HdPixelToScreenPixel(kTargetHdPoint)));
    }

    public void startMoving(Vector2 kMousePosition)
    {
        // A new click releases the NPC that was being approached and drops the parser and
        // scene-exit goals before the new path starts.
        if (m_bMoveToNpc)
        {
            m_kNpc.Movement.resume();
            m_bMoveToNpc = false;
        }

        if (m_bMoveWithParser)
        {
            m_bMoveWithParser = false;
        }

        m_bMoveToSceneEnd = false;
        start(kMousePosition);
    }

    public void startGoTo(Vector2 kTargetPosition)
    {
        // The flag is set after start, because start runs clearStates, which would reset it; at
        // the last waypoint moveTo then replays the previous parser command.
        start(kTargetPosition);
        m_bMoveWithParser = true;
    }

    private void FixedUpdate()
    {
        if (m_akNextWaypoints == null)
        {
            return;
        }

        // Every physics step tests the current waypoint, so an NPC or animal that walks onto the
        // path ends the walk while it is under way.
        if (m_akNextWaypoints.Count > 0 && collision())
        {
            onCollision();
        }
    }

    public void stop(bool bCoroutines)
    {
        if (!m_bMoveToNpc && !m_bMoveToSceneEnd)
        {
        }
        m_eMovementState    = MovementState.Idle;
        // Callers inside the moveTo chain pass false, which leaves the running coroutines of this
        // component alone.
        if (bCoroutines)
        {
            StopAllCoroutines();
        }
        if (m_akNextWaypoints != null)
        {
            m_akNextWaypoints.Clear();
        }
        m_kCharacter.Animation.stopTurnAround();
    }

    /// <summary>
    /// Ends the walk completely: the targets are cleared (an approached NPC is resumed), turning
    /// stops, all coroutines stop, and the waypoint list is emptied.
    /// </summary>
    public void onCollision()
    {
        clearStates();
        m_eMovementState    = MovementState.Idle;
        m_kCharacter.Animation.IsTurning = false;
        StopAllCoroutines();
        Debug.Log("Stop movement on collision");
        m_akNextWaypoints.Clear();
    }

    public void clearStates()
    {
        m_bMoveToSceneEnd = false;
        m_bMoveWithParser = false;

        Debug.Log("clear mouse states");

        // The NPC is resumed only when it was the current target and still exists.
        if (m_bMoveToNpc && m_kNpc != null)
        {
            m_kNpc.resumeMovement();
        }

        m_bMoveToNpc = false;
    }

    public override IEnumerator moveTo(Vector3 kTargetPosition)
    {
        DebugDraw.point(Calculator.UnityToPixel(kTargetPosition), Color.green, 3.0f);
        yield return StartCoroutine(base.moveTo(kTargetPosition));

        // m_nWaypoint now points at the next waypoint, so collision() tests the tile about to be
        // entered and returns false once the list is done.
        ++m_nWaypoint;
        // After onCollision the list is empty, so the check below takes the stop branch;
        // clearStates has already reset both flags, so no scene change or parser command follows.
        if (collision())
        {
            onCollision();
        }
        else if (m_bMoveToSceneEnd && PixelCheck.compare(m_kSceneChanger.jerrodPositionColor(), PixelCheck.Brown))
        {
            stop(false);
            StartCoroutine(moveOutOfScene());
            yield break;
        }
        if (m_nWaypoint >= m_akNextWaypoints.Count)
        {
            stop(false);

            if (m_bMoveToSceneEnd)
            {
                StartCoroutine(moveOutOfScene());
            }

            if (m_bMoveWithParser)
            {
                m_kGameManager.ParserInput.parsePreviousCommand();
                m_bMoveWithParser = false;
            }
        }
        else
        {
            // Waits for the rest of the chain, so any caller that yields on moveTo finishes only
            // after the last waypoint.
            yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
        }
    }

    private IEnumerator moveOutOfScene()
    {
        // don't move jerrod to outofscreen position for zoomout color
        Vector3 kChangeScenePosition = Vector3.zero;
        if (!m_kDatabase.isChangeSceneColor(m_kSceneColor))
        {
            // For other colours, Jerrod first walks to an off-screen point left/right or
            // otherwise, as the database reports for this colour, before the scene change.
            kChangeScenePosition = Tools.outOfScreenPosition(m_kTransform.position, m_kDatabase.isLeftRightColor(m_kSceneColor));
            yield return StartCoroutine(m_kGameManager.Jerrod.Movement.moveTo(kChangeScenePosition));
        }

        m_bMoveToSceneEnd = false;
        GameData.spawnColor(m_kSceneColor);
        m_kGameManager.changeScene(m_kSceneColor);
    }

    protected override bool collision()
    {
        // There is nothing to test when no waypoint is left.
        if (m_akNextWaypoints == null || m_nWaypoint >= m_akNextWaypoints.Count)
        {
            return false;
        }
        
        // npcs
        NPC[] akNpcs = m_kGameManager.NPCSpawner.npcs();
        // The current waypoint rectangle is tested against every NPC foot rectangle, then every
        // animal foot rectangle.
        for (int i = 0; i < akNpcs.Length; ++i)
        {
            if (akNpcs[i] == null)
            {
                continue;
            }
            Rect kNpcFootRect   = akNpcs[i].footRect();
            if (m_kCollision.isWaypointCollision(akNpcs[i].footRect(),
                                                 m_akNextWaypoints[m_nWaypoint].rectangle()))
            {
                return true;
            }
        }

        // animals
        foreach (GameObject k in AnimalCollector.Animals)
        {
            if (k == null)
            {
                continue;
            }
            Animal kAnimal          = k.GetComponent<Animal>();
            if (m_kCollision.isWaypointCollision(kAnimal.footRect(),
                                                 m_akNextWaypoints[m_nWaypoint].rectangle()))
            {
                return true;
            }
        }

        return false;
    }

    public void startMoveToSceneEnd(Vector2 kMousePosition)
    {
        if (!Tools.IsInScreen(m_kCharacter.getHdPosition()))
        {
            return;
        }
        
        // stop move to npc before
        if (m_bMoveToNpc)
        {
            m_kNpc.Movement.resume();
            m_bMoveToNpc = false;
        }

        m_bMoveWithParser = false;

        // A second click on the same exit colour while already heading there changes the scene at
        // once at the clicked point and resets the stored colour. searchSceneColor takes the point
        // by ref, so later lines use whatever point it leaves.
        if (m_bMoveToSceneEnd && m_kSceneColor == m_kCollision.searchSceneColor(ref kMousePosition))
        {
            m_kGameManager.Jerrod.ChangeScenePosition = Calculator.PixelToUnity(kMousePosition);
            m_bMoveToSceneEnd = false;
            m_kGameManager.changeScene(m_kSceneColor);
            m_kSceneColor             = new Color();
            return;
        }

        m_kSceneColor     = m_kCollision.searchSceneColor(ref kMousePosition);
        m_bMoveToSceneEnd = true;
        Debug.Log(m_kSceneColor + " Saved");

        Vector2 kReachTile;
        // zoom out destination has been switched left/right colors
        if (m_kDatabase.isChangeSceneColor(m_kSceneColor))
        {
            Vector2 kImmediatePosition  = m_kCollision.changeSceneImmediatePosition(kMousePosition);
            kReachTile                  = m_kAStarMovement.searchReachableTile(kImmediatePosition);
        }
        else
        {
            kReachTile = m_kAStarMovement.searchReachableTile(kMousePosition);
        }
        StopAllCoroutines();

        // A zero vector is taken as no reachable tile, and no walk starts.
        if (kReachTile != Vector2.zero)
        {
            StartCoroutine(moveToSceneEnd(kReachTile));
        }
    }

    private IEnumerator moveToSceneEnd(Vector2 kTargetPosition)
    {
        if (m_kSceneColor == new Color())
        {
            yield break;
        }

        Vector2 kStartPosition = Calculator.UnityToPixel(m_kTransform.position);
        Vector2 kStartTileIndex = m_kAStarMovement.tileIndex(kStartPosition);
        Vector2 kTargetTileIndex = m_kAStarMovement.tileIndex(kTargetPosition);
        // If the start and target tiles are the same there is nothing to walk, so the scene is
        // left at once.
        if (kStartTileIndex.x == kTargetTileIndex.x && kStartTileIndex.y == kTargetTileIndex.y)
        {
            stop(false);
            StartCoroutine(moveOutOfScene());
            yield break;
        }

        lockTilesForAnimalsAndNpcs(true);

        m_akNextWaypoints   = m_kAStarMovement.getWaypoints(kStartPosition, kTargetPosition);
        
        lockTilesForAnimalsAndNpcs(false);
        m_nWaypoint   = 0;
        // With m_nWaypoint at 0, this catches both a null path and an empty path.
        if (m_akNextWaypoints == null || m_nWaypoint >= m_akNextWaypoints.Count)
        {
            Debug.LogError("MovementMouse::moveToSceneEnd waypoint not reachable!!");
            yield break;
        }

        yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
    }

    public void startMoveToNpc(string sNpc)
    {
        StopAllCoroutines();
        m_bMoveToSceneEnd = false;
        m_bMoveWithParser = false;
        NPC kNpc = m_kGameManager.NPCSpawner.npc(sNpc);
        // A different NPC that was targeted before is resumed before the new one is stored; the
        // same NPC is kept as it is.
        if (m_kNpc != null && m_kNpc != kNpc)
        {
            m_kNpc.Movement.resume();
        }
        m_kNpc = kNpc;
        StartCoroutine(moveToNpcAndSpeak(sNpc));
    }

    /// <summary>
    /// moves near the nearest  conversation position of a npc
    /// </summary>
    public IEnumerator moveToNpc(string sNpc)
    {
        Vector2 kPlayerPoint = Calculator.UnityToPixel(m_kCharacter.getPosition());
        NPC kNpc = m_kGameManager.NPCSpawner.npc(sNpc);
        Vector2[] akConversationPositions = kNpc.GetConversationPositions();
        // The conversation positions are sorted nearest first, so the loop below takes the closest
        // one that has a path.
        Tools.sortPointsByDistance(m_kCharacter.getPosition(), akConversationPositions);
       
        // if TILE_COLOR is free it gives no path object if start and end tile are the same
        int nPosition = 0;
        while (nPosition < akConversationPositions.Length)
        {
            // A null path becomes an empty list, so the Count tests work; if no position gives a
            // path, the loop runs out and the coroutine ends without moving.
            m_akNextWaypoints   = m_kAStarMovement.getWaypoints(kPlayerPoint, akConversationPositions[nPosition]) ?? new List<Tile>();
            if (m_akNextWaypoints.Count >= 1)
            {
                break;
            }
            nPosition++;
        }

        if (m_akNextWaypoints.Count <= 0)
        {
            yield break;
        }

        m_nWaypoint       = 0;
        m_bMoveToNpc      = true;

        yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));

        yield return null;
    }

    private IEnumerator moveToNpcAndSpeak(string sNpc)
    {
        Vector2 kPlayerPoint = Calculator.UnityToPixel(m_kCharacter.getPosition());
        NPC kNpc = m_kGameManager.NPCSpawner.npc(sNpc);

        // don't use this for Y distance too like in npcclick
        if (Vector2.Distance(m_kCharacter.getHdPosition(), kNpc.getHdPosition()) <= 150.0f)
        {
            kNpc.Movement.resume();
            m_bMoveToNpc      = false;
            m_kGameManager.InputTouch.speakToNpc();
            yield break;
        }

        Vector2[] akConversationPositions = kNpc.GetConversationPositions();
        Tools.sortPointsByDistance(m_kCharacter.getPosition(), akConversationPositions);

        // if TILE_COLOR is free it gives no path object if start and end tile are the same
        int nPosition       = 0;
        while (nPosition < akConversationPositions.Length)
        {
            m_akNextWaypoints = m_kAStarMovement.getWaypoints(kPlayerPoint, akConversationPositions[nPosition]) ?? new List<Tile>();
            if (m_akNextWaypoints.Count >= 1)
            {
                break;
            }
            ++nPosition;
        }

        // If no conversation position can be reached, the walk is replaced by the parser command
        // "speak boy" and the NPC is released.
        if (m_akNextWaypoints.Count <= 0)
        {
            m_kGameManager.ParserInput.parse("speak boy");
            m_kNpc.Movement.resume();
            yield break;
        }

        m_nWaypoint       = 0;
        m_bMoveToNpc      = true;

        // After the full walk the NPC is resumed, the talk starts, and m_kNpc is cleared, so a
        // later clearStates has no NPC to resume.
        yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
        m_kNpc.Movement.resume();
        m_bMoveToNpc = false;
        m_kGameManager.InputTouch.speakToNpc();
        m_kNpc = null;
    }

    public bool isPointReachable(Vector2 kMousePosition)
    {
        // Only checks whether the tile under the point is free; it does not search for a path.
        return m_kAStarMovement.isTileFree(kMousePosition);
    }

    public IEnumerator waitTillFinished()
    {
        // Waits while the hero walks, then one more physics step.
        while (m_eMovementState != MovementState.Idle)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForFixedUpdate();
    }

    public Collision Collision
    {
        get {   return m_kCollision;            }
    }

    public bool MoveToSceneEnd
    {
        get {   return m_bMoveToSceneEnd;  }
        // The flag is read by moveTo after each waypoint, so setting it during a walk changes what
        // happens at the end.
        set {   m_bMoveToSceneEnd  = value;   }
    }

    public void stopCoroutines()
    {
        // Does nothing while the character is off screen; otherwise it also calls stop on Jerrod's
        // Movement and clears turning.
        if (!Tools.IsInScreen(m_kCharacter.getHdPosition()))
        {
            return;
        }
        Debug.Log("stop mouse coroutines");
        StopAllCoroutines();
        m_kGameManager.Jerrod.Movement.stop();
        m_eMovementState = MovementState.Idle;
        m_kCharacter.Animation.IsTurning = false;
    }
}
