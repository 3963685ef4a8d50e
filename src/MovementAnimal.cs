/*
 * Moves a character along waypoints from the shared A* grid and pauses it on collisions with
 * Jerrod. initialize must run first, since it sets the game manager, path finder, character and
 * transform. A path is stored in m_akNextWaypoints and walked with m_nWaypoint as the index:
 * moveTo takes the first tile and moveWithTiles takes the rest, then clears the list. Update
 * either holds the walk-in pause while the character is near Jerrod or runs collision, which
 * pauses and locks the foot tiles on overlap and resumes once clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovementAnimal : MovementCharacter {

	private int m_nWaypoint;

	private AStarMovement m_kAStarMovement;

	/// <summary>
	/// The remaining path. When it is empty, isTileMovementFinished reports no pending tile walk.
	/// </summary>
	private List<Tile> m_akNextWaypoints = new List<Tile>();

	/// <summary>
	/// Set through WalkIntoScene. Update clears it the first time the character is far enough from
	/// Jerrod.
	/// </summary>
	private bool m_bWalkIntoScene;

	private bool m_bCollisionActive = true;

	private bool m_bCollision;

	private float m_fRotationSpeed = 0.08f;

	// Use this for initialization
	public void Start () {
	
	}

	public void initialize(GameManager kGameManager, Character kAnimal) {
		m_kGameManager = kGameManager;
		m_kAStarMovement = m_kGameManager.AStarMouseMovement;
		m_akNextWaypoints = new List<Tile>();
		m_kCharacter = kAnimal;
		m_kTransform = gameObject.transform;
		m_kTargetPosition = m_kTransform.position;
	}
	
	// Update is called once per frame
	public void Update () {
		if (m_bWalkIntoScene) {
			// The distance scales with the character: at local scale 0.5, it stays paused within
			// 2.25 units of Jerrod.
			if (Vector3.Distance(m_kTransform.position, m_kGameManager.Jerrod.getPosition()) < 4.5f * m_kTransform.localScale.x)
			{
				m_bPaused = true;
			} else
			{
				m_bPaused = false;
				m_bWalkIntoScene = false;
			}
		} else if (m_bCollisionActive) {
			collision();
		}
	}

	private void collision() {
		Rect kNPCRect = m_kCharacter.collisionRect();
		// Pausing checks overlap with Jerrod's tile rect, but resuming checks his foot rect.
		// m_bCollision ties the resume to a pause made here.
		if (kNPCRect.Overlaps(m_kGameManager.Jerrod.tileRect()) && !m_bPaused) {
			m_bCollision = true;
			m_kCharacter.Animation.stopTurnAround();
			pause();
		} else if (m_bCollision == true && !kNPCRect.Overlaps(m_kGameManager.Jerrod.footRect())) {
				m_bCollision = false;
				resume();
		}
	}

	public virtual void pause() {
		// Does nothing if already paused or the character cannot walk. Otherwise its foot tiles
		// are locked in the A* grid, so other paths avoid it.
		if (m_bPaused || !m_kCharacter.CanWalk) {
			return;
		}
		
		m_eMovementState = MovementState.Idle;

        m_bPaused = true;
        m_kAStarMovement.lockTiles(m_kCharacter.footRect(), true);
    }

    public override void resume() {
        if (!m_bPaused) {
            return;
        }

        // Already at the target means it has nothing to turn towards; it only unlocks its tiles
        // and unpauses.
        if (m_kTransform.position != m_kTargetPosition) {
			// Turning is skipped while talking. In both branches, tiles are unlocked only for
			// characters that can walk.
			if (!m_kCharacter.IsTalking) {
				StartCoroutine(startLookAt(m_kTargetPosition));
			}

			if(m_kCharacter.CanWalk)
                m_kGameManager.AStarMouseMovement.lockTiles(m_kCharacter.footRect(), false);
            m_bPaused = false;
		} else {
			if(m_kCharacter.CanWalk)
                m_kGameManager.AStarMouseMovement.lockTiles(m_kCharacter.footRect(), false);
			m_bPaused = false;
		}
    }

    /// <summary>
    /// Look Towards to Target Direction
    /// </summary>
    public void lookAtTargetDirection()
    {
        // Unlike resume, this leaves the paused flag alone and does nothing when the character is
        // already at its target.
        if (m_kTransform.position != m_kTargetPosition)
        {
            StartCoroutine(startLookAt(m_kTargetPosition));
			if (m_kCharacter.CanWalk) {
                        m_kGameManager.AStarMouseMovement.lockTiles(m_kCharacter.footRect(), false);
            }
        }
    }

	public bool isTileMovementFinished() {
		if (m_akNextWaypoints.Count > 0) {
			return false;
		}
		
		return true;
	}
	
	public IEnumerator moveToJerrod() {
		float fScale = m_kGameManager.Jerrod.scale();
		float fMinLengthToJerrod = 150;
		// The stop distance in HD pixels is 25 when Jerrod's scale is 0.3 or below, else 150.
		// Within it, the path is cleared and nothing moves.
		if (fScale <= 0.3f) {
			fMinLengthToJerrod = 25;
			if (Vector2.Distance(m_kCharacter.getHdPosition(), m_kGameManager.Jerrod.getHdPosition()) < fMinLengthToJerrod) {
				m_akNextWaypoints.Clear();
				yield break;
			}
		} else
		{
			if (Vector2.Distance(m_kCharacter.getHdPosition(), m_kGameManager.Jerrod.getHdPosition()) < fMinLengthToJerrod) {
				m_akNextWaypoints.Clear();
				yield break;
			}
		}

		Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);

		Vector2[] akConversationPositions = m_kGameManager.Jerrod.GetMuleConversationPositions();

		// Conversation spots are sorted nearest first, so the first spot with a non-empty path is
		// used.
		Tools.sortPointsByDistance(m_kTransform.position, akConversationPositions);
		for (int nPosition = 0; nPosition < akConversationPositions.Length; ++nPosition)
		{
			m_akNextWaypoints = m_kAStarMovement.getWaypoints(kStartPoint, (Vector2)akConversationPositions[nPosition]);

			if (m_akNextWaypoints == null)
				continue;
			
			if (m_akNextWaypoints.Count >= 1)
				break;
		}

		// The path is left empty if every getWaypoints call returned null.
		if (m_akNextWaypoints == null)
			m_akNextWaypoints = new List<Tile>();
		if (m_akNextWaypoints.Count > 0) {
			m_nWaypoint = 0;
			// The first tile is walked with moveTo. moveWithTiles then continues from index 1.
			yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
			yield return StartCoroutine(moveWithTiles());
		}
	}

	/// <summary>
	/// Move Finds Path and Move with Tiles to it
	/// </summary>
	/// <param name="kHdPoint"></param>
	/// <returns></returns>
	public IEnumerator moveWithTilesTo(Vector2 kHdPoint)
	{
		// Both start and target are handed to getWaypoints as pixels. The target is converted from
		// HD pixels to screen pixels.
		Vector2 kScreenPoint = Calculator.HdPixelToScreenPixel(kHdPoint);
		Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);

		m_nWaypoint = 0;
		m_akNextWaypoints = m_kAStarMovement.getWaypoints(kStartPoint, kScreenPoint);
		if (m_akNextWaypoints == null)
			m_akNextWaypoints = new List<Tile>();

		// A null result is treated as an empty path.
		if (m_akNextWaypoints.Count <= 0)
		{
			Debug.LogError("MovementNpc: Waypoint Not Reachable");
			yield break;
		}
		yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
		// The rest of the path is started but not awaited, so a caller yielding on this coroutine
		// resumes after the first tile.
		StartCoroutine(moveWithTiles());

	}

	private IEnumerator moveWithTiles() {
		// Increments first because tile 0 was already walked by the caller.
		m_nWaypoint++;
		while (m_nWaypoint < m_akNextWaypoints.Count) {

			yield return StartCoroutine(moveTo(m_akNextWaypoints[m_nWaypoint].unityPosition()));
			m_nWaypoint++;
			yield return null;
		}
		
		m_akNextWaypoints.Clear();
		m_nWaypoint = 0;
		yield return null;
	}

    /// <summary>
    /// Returns wether character can reach the given pixel point
    /// </summary>
    /// <param name="kPixelPoint">Pixel point which should be checked if reachable</param>
    /// <returns></returns>
	public bool isTileReachable(Vector2 kPixelPoint)
	{
		Vector2 kStartPoint = Calculator.UnityToPixel(m_kTransform.position);

		// Stores the found path in m_akNextWaypoints, so a reachable point leaves
		// isTileMovementFinished false until the list is cleared.
		m_akNextWaypoints = m_kAStarMovement.getWaypoints(kStartPoint, kPixelPoint);
		if (m_akNextWaypoints == null)
			m_akNextWaypoints = new List<Tile>();
		if (m_akNextWaypoints.Count >= 1)
		{
			return true;
		}
		
		return false;
	}

	protected override IEnumerator waitIfMovementStopped() {
		// && binds tighter than ||. The loop waits while the game is neither running nor paused
		// for a message, or while the character is paused or talking, and keeps the state Idle
		// meanwhile.
		while(m_kGameManager.Gamestate != GameState.Running && m_kGameManager.PauseState != PauseState.Message || m_bPaused || m_kCharacter.IsTalking) {
			m_eMovementState = MovementState.Idle;
            yield return new WaitForFixedUpdate();
        }
        m_eMovementState = MovementState.Walking;
		yield return new WaitForEndOfFrame();
	}

	public void collisionActive(bool bActive) {
		m_bCollisionActive = bActive;
	}

	public void lookAt(Vector3 kPosition) {
		StartCoroutine(startLookAt(kPosition));
	}

	public override IEnumerator lookAtPosition(Vector3 kTargetPosition) {
		// Y is zeroed on both points so the turn stays about the vertical axis.
		Vector3 kNormalizedPosition = new Vector3(m_kCharacter.Transform.position.x, 0, m_kCharacter.Transform.position.z);
		Vector3 kNormalizedTargetPosition = kTargetPosition;
		kNormalizedTargetPosition.y = 0;
		Vector3 kLookDirection = kNormalizedTargetPosition - kNormalizedPosition;
		Quaternion kTargetRotation = Quaternion.LookRotation(kLookDirection);
		// The turn time is the angle times m_fRotationSpeed: at 0.08, a 90 degree turn takes 7.2
		// seconds. Angles under 1.25 degrees (0.1 / 0.08) return at once.
		float fRotationTime = Quaternion.Angle(m_kCharacter.Transform.rotation, kTargetRotation) * m_fRotationSpeed;
		if (fRotationTime < 0.1f) {
			yield break;
		}
		float fRotationSteps = 1 / fRotationTime;
		float fRotatedTime = 0;
		if (m_kCharacter.IsFemale) {
			m_kCharacter.Animation.startTurnAround();
		} else {
			m_kCharacter.Animation.startTurnAround();
		}

		while (fRotatedTime < 1) {
			fRotatedTime += fRotationSteps * Time.deltaTime;
			// The turn animation stops once a quarter of the turn time has passed.
			if (fRotatedTime >= 0.25f) {
				m_kCharacter.Animation.stopTurnAround();
			}
			// The Slerp starts from the current rotation every frame, so the turn closes in faster
			// than linearly and reaches the target when t hits 1.
			m_kTransform.rotation = Quaternion.Slerp(m_kCharacter.Transform.rotation, kTargetRotation, fRotatedTime);
			// The yaw goes through normalizeY, and the X and Z angles are rebuilt from it with
			// rotationX and rotationZ.
			float fRotationY = normalizeY(m_kTransform.eulerAngles.y);
			Vector3 kRotation = new Vector3(rotationX(fRotationY), fRotationY, rotationZ(fRotationY));
			m_kTransform.eulerAngles = kRotation;
			yield return null;
		}
	}

	public bool WalkIntoScene {
		set { m_bWalkIntoScene = value; }
	}

	public int Waypoint {
		get { return m_nWaypoint; }
		set { m_nWaypoint = value; }
	}

	public bool IsCollision {
		get { return m_bCollision; }
	}

	public float RotationSpeed {
		set { m_fRotationSpeed = value; }
	}
}
