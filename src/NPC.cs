/*
 * Moves a wandering character along a fixed route. spawn places it just off screen beside one
 * spawn point, and moveIntoScene walks it onto that point. It then follows the waypoints in order,
 * or goes straight to an exit spawn point when there are none. Finally moveOutOfScene walks it off
 * screen and die destroys it. Each coroutine starts the next step once its movement finishes, so
 * the route runs without outside calls. Awake must run before spawn or load because it adds the
 * movement and animation components that every step uses. load resumes a saved character partway
 * through its route.
 */
using UnityEngine;
using System;
using System.Collections;
	
/// The base NPC class. 
public class NPC : Character 
{
	/// <summary>
	/// Index in m_akSpawnPoints where the character entered. endScreenIndex avoids it as the exit
	/// unless m_bCanLeaveAtSpawnedpoint is set, and NPCSpawner.npcSpawnPositions saves it.
	/// </summary>
	protected int m_nSpawnedIndex;
	
	/// <summary>
	/// Index of the next waypoint that moveWithWaypoints walks to. Reaching m_akWaypoints.Length
	/// ends the waypoint walk and hands over to the exit.
	/// </summary>
	protected int m_nWaypointIndex;
	
	/// <summary>
	/// Spawn points in HD pixel coordinates, converted with HdPixelToScreenPixel or HdPixelToUnity
	/// before use. The spawner assigns them before spawn or load.
	/// </summary>
	protected Vector2[] m_akSpawnPoints;
	
	/// <summary>
	/// Waypoints in HD pixel coordinates. spawn may reverse this array in place through
	/// flipWaypoints.
	/// </summary>
	protected Vector2[] m_akWaypoints;
		
	protected string m_sName;
		
	protected bool m_bIsWatingForPlayer;
	
	protected bool m_bCanLeaveScene = true;
	
	protected bool m_bCanTalk;
	
	protected bool m_bLeaving;

	protected bool m_bCollision;
	
	/// <summary>
	/// When true, the exit spawn point is drawn from all spawn points, including the entry one.
	/// </summary>
	protected bool m_bCanLeaveAtSpawnedpoint;

	protected bool m_bConversationFromDistance;
	
	protected bool m_bWalkIntoScene;
	
	protected bool m_bIsSitting;

	protected string m_sSittingSpeakAnimation = string.Empty;

	protected string m_sSittingListenAnimation = string.Empty;
		
	protected string m_sIdleAnimation = string.Empty;
	
	protected string m_sWalkAnimation = string.Empty;

	protected string m_sTalkAnimation = string.Empty;

	protected bool m_bReactToConversation = true;
	
	/// <summary>
	/// Added in Awake. Every walk in this class yields on one of its move coroutines.
	/// </summary>
	protected MovementNpc m_kMovement;
	
	private Quaternion m_kLookDirection;
	
    /// <summary>
    /// Derived Awake overrides call this first and then change speed or position, which relies on
    /// m_kMovement and m_kAnimation already existing.
    /// </summary>
    protected virtual void Awake()
    {
        m_kGameManager = Tools.findGameObject<GameManager>("GameManager");

		m_kTransform = gameObject.transform;
		
		m_kDynamicObjects = (DynamicObjects) gameObject.GetComponent(typeof(DynamicObjects));
		
		m_kAnimation = (AnimationNpc) gameObject.AddComponent(typeof(AnimationNpc));
		
		m_sName = Tools.getNameFromClone(gameObject.name);
		
		// The object is renamed to the stripped name because NPCSpawner's name lookups compare
		// GameObject.name.
		gameObject.name = m_sName;		
		
		// The loop has no break; a match only sets m_bIsFemale, which selects the female walk and
		// talk clips below.
		for (int i = 0; i < Defines.Npc.FemaleNames.Length; ++i) {					
			if (Defines.Npc.FemaleNames[i] == m_sName) {
				m_bIsFemale = true;
			}	
		}	
		
		m_kAnimation.gameManager(m_kGameManager);
		
		m_bIsTalking = false;
		
		m_bIsWatingForPlayer = false;
		
		m_bCanTalk = true;
		
		m_bLeaving = false;
		
		addToParser();	
		
		if (m_kDynamicObjects != null && m_kGameManager.Scene != null) {
			m_kDynamicObjects.changeSize(m_kGameManager.Scene.m_fCharacterMinSize, m_kGameManager.Scene.m_fCharacterMaxSize);
		}
		
		m_sWalkAnimation = m_bIsFemale ? "WalkingFemale" : "Walking";
		
		m_sTalkAnimation = m_bIsFemale ? "TalkingFemale" : "Talking";
		
		m_sIdleAnimation = "BreathA";

		m_kMovement = (MovementNpc) gameObject.AddComponent(typeof(MovementNpc));
		
		// A speed of zero counts as unset, so each such character gets a random speed between 4.0
		// and 6.5.
		if (m_fMovementSpeed == 0f) { 
			m_kMovement.Speed = UnityEngine.Random.Range(4.0f, 6.5f);
		}
		
		else {
			m_kMovement.Speed = m_fMovementSpeed;	
		}
		
		m_kMovement.initialize(m_kGameManager, this);
		
		// Stays at zero until spawn or load gives a real target.
		m_kMovement.TargetPosition = Vector3.zero;
		
		// Must come after the movement component is created, because the animation component is
		// handed m_kMovement.
		m_kAnimation.initialize(m_kMovement, m_bIsFemale, m_sIdleAnimation, m_sWalkAnimation);
    }
	
	protected virtual void FixedUpdate()
	{   
        drawPosition();
		DebugDraw.rectangle(footRect(), Color.green);	
	}
	
	protected void drawPosition()
	{
		DebugDraw.point(Calculator.UnityToPixel(getPosition()), new Color(1, 0.68f, 0));   
	}
	
	/// <summary>
	/// Final step of every route: it walks to a point off screen near the current position, then
	/// removes the character through die.
	/// </summary>
	protected virtual IEnumerator moveOutOfScene()
	{	
		m_bLeaving = true;
		
		Vector3 kTargetPosition = Tools.outOfScreenPosition(getPosition());
		
		yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));
				
		die();
	}
	
	/// <summary>
	/// Restores a saved character. The position comes in Unity space and the target in pixels,
	/// which is converted back to Unity space. With waypoints, the route resumes at the waypoint
	/// equal to the target; without them, a new exit spawn point is drawn.
	/// </summary>
	public void load(Vector3 kPosition, Vector2 kTargetPosition, int nSpawnIndex)
	{	
		m_kTransform.position = kPosition;
		
		m_nSpawnedIndex = nSpawnIndex;
		
		Tools.lookAtPosition(m_kTransform, Calculator.PixelToUnity(kTargetPosition));
		
		m_kMovement.TargetPosition = Calculator.PixelToUnity(kTargetPosition);
		
		if (m_akWaypoints.Length >= 1) {		
			int nCurrentWaypoint = loadWaypointIndex(m_kMovement.TargetPosition);
			
			// m_nWaypointIndex is set here, so moveWithWaypoints resumes from the matched waypoint.
			m_nWaypointIndex = nCurrentWaypoint;
			m_kMovement.Waypoint = nCurrentWaypoint;
			StartCoroutine(moveWithWaypoints());	
		}
		
		else {
			int nTargetIndex = endScreenIndex();
			
			StartCoroutine(moveToSpawnpoint(nTargetIndex));
		}
	}
	
	/// <summary>
	/// Uses exact Vector3 equality, so the saved target must equal the converted waypoint exactly.
	/// With no match it logs an error and returns 0, which restarts the route at the first
	/// waypoint.
	/// </summary>
	protected int loadWaypointIndex(Vector3 kTargetPosition)
	{			
		for (int i = 0; i < m_akWaypoints.Length; ++i) {	
			if (Calculator.HdPixelToUnity(m_akWaypoints[i]) == kTargetPosition) {

				return i;
			}
		}
		
		Debug.LogError("No Target Waypoint Found");
		
		return 0;
	}
	
	/// <summary>
	/// Same exact-equality search over the spawn points, also returning 0 when nothing matches.
	/// </summary>
	protected int loadSpawnpoint(Vector3 kTargetPosition)
	{	
		for (int i = 0; i < m_akSpawnPoints.Length; ++i) {	
			if (Calculator.HdPixelToUnity(m_akSpawnPoints[i]) == kTargetPosition) {
				return i;
			}
		}	
		
		Debug.LogError("No Target Spawnpoint Found");
		
		return 0;
	}
	
	/// <summary>
	/// Locks the A* tiles under the current foot rectangle so mouse paths avoid the standing
	/// character. resumeMovement unlocks the tiles under the foot rectangle at its own call time.
	/// </summary>
	public virtual void pauseMovement()
	{
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), true);	
		
		m_kMovement.pause();
	}
	
	public virtual void resumeMovement()
	{
		m_kGameManager.AStarMouseMovement.lockTiles(footRect(), false);	
		
		m_kMovement.resume();
	}	
	
	private void reachedPlayer()
	{
		m_bIsWatingForPlayer = false;
	}

	/// <summary>
	/// Returns zero until the transform is cached in Awake or spawn.
	/// </summary>
	public Vector3 position()
	{
		if (m_kTransform == null) {
			return Vector3.zero;
		}
		return m_kTransform.position;
	}
	
	/// Used for showing a speech bubble from distance, not accurate
	public virtual Rect hoverRect()
	{
		Vector2 kPosition = getHdPosition();
		
		// A character whose HD position lies outside the 1920 by 1080 frame gets an empty hover
		// rectangle.
		if (kPosition.x < 0 || kPosition.x >= 1920 || kPosition.y < 0 || kPosition.y >= 1080) {	
			return new Rect();
		}
		
		return Calculator.CharacterRect(getPosition(), m_kTransform.localScale.x);
	}
	
	/// <summary>
	/// Packs the movement target into three floats for saving. NPCSpawner.spawnWithPosition reads
	/// them back in the same x, y, z order.
	/// </summary>
	public float[] targetPosition()
	{
		float[] kTargetPositions = new float[3]{
			m_kMovement.TargetPosition.x,
			m_kMovement.TargetPosition.y,
			m_kMovement.TargetPosition.z
		};
		
		return kTargetPositions;
	}
		
	public int spawnedIndex()
	{
		return m_nSpawnedIndex;	
	}
				
	public bool conversationFromDistance()
	{
		return m_bConversationFromDistance;	
	}
	
	public void conversationFromDistance(bool bConversationFromDistance)
	{
		m_bConversationFromDistance = bConversationFromDistance;	
	}	

	/// <summary>
	/// Builds the foot rectangle shrunk to 80% and pushes it about 10 pixels toward the target.
	/// Dividing the difference by a tenth of the distance gives ten times the unit direction.
	/// Example: a target 100 px to the right gives a divisor of 10 and fDiffX of 10. A 40 by 20
	/// foot rectangle becomes 32 by 16.
	/// </summary>
	public override Rect collisionRect()
	{
		Vector2 kPosition1 = Calculator.UnityToPixel(m_kTransform.position);
		Vector2 kPosition2 = Calculator.UnityToPixel(m_kMovement.TargetPosition);
		
		float fDistance = Vector2.Distance(kPosition1, kPosition2) * 0.1f;
		
		float fDiffX = (kPosition2.x - kPosition1.x) / fDistance;
		float fDiffY = (kPosition2.y - kPosition1.y) / fDistance;
		
		Rect kRect = footRect();
		
		float fHeight = kRect.height *0.8f;
		float fWidth = kRect.width * 0.8f;
		
		Rect kTestRect = new Rect(kRect.x + fDiffX + kRect.height * 0.05f, kRect.y + fDiffY + kRect.width * 0.05f, fWidth, fHeight);
		
		DebugDraw.rectangle(kTestRect, Color.cyan);
		
		return kTestRect;
	}
	
	public string Name
	{
		get {
			return m_sName;
		}
	}		
	
	public MovementNpc Movement
	{
		get {
			return m_kMovement;	
		}
	}
	
	/// <summary>
	/// Used when the waypoints run out: it draws an exit spawn point and walks there.
	/// </summary>
	protected virtual IEnumerator moveToSpawnpoint()
	{
		int nTargetIndex = endScreenIndex();
		
		yield return StartCoroutine(moveToSpawnpoint(nTargetIndex));
	}
	
	/// <summary>
	/// With m_bCanLeaveAtSpawnedpoint set, any spawn point may be drawn. Otherwise it redraws until
	/// the index differs from the entry, for up to 100 tries. With a single spawn point every draw
	/// is 0, so the entry index comes back after 100 tries. Range excludes its upper bound.
	/// </summary>
	private int endScreenIndex()
	{
		int nTargetIndex = m_nSpawnedIndex;
		
		int nFailCounter = 0;
			
		if (m_bCanLeaveAtSpawnedpoint) {
			nTargetIndex = UnityEngine.Random.Range(0, m_akSpawnPoints.Length);
		}
			
		else {
			while(nTargetIndex == m_nSpawnedIndex && nFailCounter < 100) {
				
				++nFailCounter;
				
				nTargetIndex = UnityEngine.Random.Range(0, m_akSpawnPoints.Length);
			}
		}
		
		return nTargetIndex;
	}
	
	/// Adds this gameobjects name with value true to the parser value manager
	/// true means that this character is active in this scene 
	protected void addToParser()
	{
		ParserValues.addCondition(m_sName, true);	
	}

	public virtual void spawn()
	{ 
		// Random.Range with int arguments excludes Length, so every spawn point index is possible.
		m_nSpawnedIndex = UnityEngine.Random.Range(0, m_akSpawnPoints.Length);

		// Entering at the last of several spawn points reverses the waypoints so the route starts
		// from that end. Example: with 3 points, index 2 flips them.
		if (m_nSpawnedIndex == m_akSpawnPoints.Length - 1 && m_akSpawnPoints.Length > 1) {
			flipWaypoints();
		}
		
		Vector2 kPixelPosition = m_akSpawnPoints[m_nSpawnedIndex];
		kPixelPosition = Calculator.HdPixelToScreenPixel(kPixelPosition);
		Vector3 kSpawnPosition = Tools.outOfScreenPosition(Calculator.PixelToUnity(kPixelPosition));
		
		// The height comes from PositionY for the spawn depth z rather than from the converted
		// point.
		m_kTransform.position = new Vector3(kSpawnPosition.x, Calculator.PositionY(kSpawnPosition.z), kSpawnPosition.z);
		
		// Called after the move so the depth-based scale matches the new position.
		m_kDynamicObjects.updateScale();
		
		StartCoroutine(moveIntoScene());
	}
	
	/// <summary>
	/// Spawns at a given index and does not flip the waypoints.
	/// </summary>
	public virtual void spawn(int nIndex, bool bCanLeaveAtSpawnedPoint)
	{		
		m_bCanLeaveAtSpawnedpoint = bCanLeaveAtSpawnedPoint;
		
		m_nSpawnedIndex = nIndex;
		
		Vector2 kPixelPosition = m_akSpawnPoints[nIndex];
			
		// Covers a call arriving before Awake has cached the transform.
		if (m_kTransform == null) {
			m_kTransform = gameObject.transform;
		}
		
		Vector2 kSpawnPositionPixel = m_akSpawnPoints[m_nSpawnedIndex];
		
		kSpawnPositionPixel = Calculator.HdPixelToScreenPixel(kSpawnPositionPixel);
		
		Vector3 kSpawnPosition = Tools.outOfScreenPosition(Calculator.PixelToUnity(kSpawnPositionPixel));
		
		m_kTransform.position = new Vector3(kSpawnPosition.x, Calculator.PositionY(kSpawnPosition.z), kSpawnPosition.z);
		
		m_kDynamicObjects.updateScale();
		
		StartCoroutine(moveIntoScene());
	}
	
	/// <summary>
	/// Walks from off screen onto the entry spawn point, shifted by the DynamicObjects depth
	/// offset. WalkIntoScene is set only for this walk. Afterwards it continues with the waypoints,
	/// or goes straight to an exit when there are none.
	/// </summary>
	protected virtual IEnumerator moveIntoScene()
	{
		Vector2 kPixelPosition = Calculator.HdPixelToScreenPixel(m_akSpawnPoints[m_nSpawnedIndex]);
		
		Vector3 kTargetPosition = Calculator.PixelToUnity(kPixelPosition);
		
		DynamicObjects kDynamicObject = (DynamicObjects) gameObject.GetComponent(typeof(DynamicObjects));
		
		kTargetPosition.z += kDynamicObject.OffsetZ;	
				
		m_kMovement.WalkIntoScene = true;

		yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));
		
		m_kMovement.WalkIntoScene = false;
		
		if (m_akWaypoints.Length >= 1) {
			StartCoroutine(startMoveWithWaypoints());
		}
		
		else {
			int nSpawnIndex = endScreenIndex();
			
			StartCoroutine(moveToSpawnpoint(nSpawnIndex));
		}
	}	
	
	/// <summary>
	/// Fresh routes start at the first waypoint. load sets the index itself and calls
	/// moveWithWaypoints directly.
	/// </summary>
	public virtual IEnumerator startMoveWithWaypoints()
	{
		m_nWaypointIndex = 0;
		
		yield return StartCoroutine(moveWithWaypoints());
	}
	
	/// <summary>
	/// Each call walks to one waypoint, advances the index and starts itself again as a new
	/// coroutine instead of looping. Example: with 2 waypoints it visits 0, then 1, and at index 2
	/// it goes to the exit.
	/// </summary>
	protected virtual IEnumerator moveWithWaypoints()
	{ 
		if (m_nWaypointIndex < m_akWaypoints.Length) {
			Vector3 kTargetPosition = Calculator.HdPixelToUnity(m_akWaypoints[m_nWaypointIndex]);
	
			yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));
		}	

		else {		
			StartCoroutine(moveToSpawnpoint());
			yield break;
		}
		
		m_nWaypointIndex ++;
		
		StartCoroutine(moveWithWaypoints());
	}
		
	/// <summary>
	/// Walks to the exit spawn point on screen, then moveOutOfScene carries the character off
	/// screen.
	/// </summary>
	protected virtual IEnumerator moveToSpawnpoint(int nSpawnIndex)
	{	
		Vector2 kPixelPosition = Calculator.HdPixelToScreenPixel(m_akSpawnPoints[nSpawnIndex]);
		
		Vector3 kTargetPosition = Calculator.PixelToUnity(kPixelPosition);
			
		yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));		
		
		StartCoroutine(moveOutOfScene());
	}
	
	/// <summary>
	/// Reverses the array in place by swapping mirrored pairs; the middle element of an odd length
	/// stays put.
	/// </summary>
	private void flipWaypoints()
	{		
		for (int i = 0; i < m_akWaypoints.Length / 2; ++i) {
			int temp = m_akWaypoints.Length - 1 - i;
			
			Vector2 kBuffer = m_akWaypoints[temp];
			
			m_akWaypoints[m_akWaypoints.Length - 1 - i] = m_akWaypoints[i];
			
			m_akWaypoints[i] = kBuffer;
		}
	}
	
	/// <summary>
	/// When no game manager is set, it finds the spawner by object name, unregisters from it and
	/// destroys the object. Otherwise it starts the scene timer under this name, unregisters from
	/// the spawner, and removes the parser condition that addToParser added. Both paths unregister
	/// before Destroy, so the spawner drops the entry.
	/// </summary>
	public virtual void die()
	{
		if (m_kGameManager == null) {
			if (gameObject != null) {
				NPCSpawner kNpcSpawner = Tools.findGameObject<NPCSpawner>("NPCSpawner");
				
				if (kNpcSpawner != null) {
	            	kNpcSpawner.clear(this.gameObject);
				}
				
				Destroy(gameObject);
			}
			return;
		}
        
		m_kGameManager.Scene.startTimer(m_sName);

		m_kGameManager.NPCSpawner.clear(this.gameObject);	
  
		ParserValues.removeCondition(m_sName);
				
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Display name from the dictionary, unlike Name, which is the raw object name.
	/// </summary>
	public string name()
	{
		return LayerNpcDictionary.translateNpc(m_sName);
	}
	
	public Vector2[] SpawnPoints
	{
		get {
			return m_akSpawnPoints;	
		}
		
		set {
			m_akSpawnPoints = value;	
		}
	}
	
	public Vector2[] Waypoints
	{
		get {
			return m_akWaypoints;	
		}
		
		set {
			m_akWaypoints = value;
		}
	}
	
	public bool CanTalk
	{
		get {
			return m_bCanTalk;	
		}
		
		set {
			m_bCanTalk = value;	
		}
	}
	
	/// <summary>
	/// The base version returns true whatever CanTalk holds.
	/// </summary>
	public virtual bool canTalk()
	{
		return true;
	}
	
	public bool IsSitting
	{
		get {
			return m_bIsSitting;	
		}
	}
	
	public string SittingSpeakAnimation
	{
		get {
			return m_sSittingSpeakAnimation;
		}
	}
	
	public string SittingListenAnimation
	{
		get {
			return m_sSittingListenAnimation;	
		}
	}
	
	public bool ReactToConversation
	{
		get {
			return m_bReactToConversation;	
		}
	}

	public override bool IsTalking
	{
		get {
			return m_bIsTalking;	
		}
		
		set {			
			// When talking ends and the character is neither paused nor sitting, it turns back
			// toward its movement target.
			if (value == false && m_kMovement.Paused == false && m_bIsSitting == false) {
				m_kMovement.lookAtTargetDirection();
			}
			
			m_bIsTalking = value;
		}
	}	

}
