/*
 * Manages a street scene with a gated house. It handles timed spawning of carriages and an
 * Estateman NPC, a gate and a door that lock pathfinding tiles while closed, and the for-sale,
 * sold and poster signs. Awake restores the gate, door and sign state from parser conditions and
 * starts the spawn and bird-song timers. spawnNpc and spawnSavedNpcs choose the NPC type by
 * spawner index (0 and 1 are carriages, 4 is the Estateman), and getSpawnpoints and getWaypoints
 * map the same indexes to their paths. Events and item use go through the parser input to open,
 * unlock or sell, and sellHouse replaces the for-sale sign with a sold one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene4 : Scene
{
	public Vector2[] m_akCarriageSpawnpoints;
	public Vector2[] m_akEstatemanSpawnpoints;
	public Vector2[] m_akEstatemanWaypoints;
	
	public Gate m_kGate;
	public Door m_kDoor;
	public Texture2D m_kForSaleSignEnglish;
	public Texture2D m_kForSaleSignGerman;
	public Texture2D m_kSoldSignEnglish;
	public Texture2D m_kSoldSignGerman;
	public Texture2D m_kPoster;
	private GameObject m_kForSaleSign;
	private GameObject m_kSoldSign;
	/// <summary>
	/// Holds the gate and door, returned by getBlockades.
	/// </summary>
	private List<Blockade> m_akBlockades;
	/// <summary>
	/// Spawn timer for the Estateman; it is stopped when he spawns and restarted only through
	/// startTimer while the house is unsold.
	/// </summary>
	private Timer m_kEstatemanTimer = new Timer();
	private float m_fEstatemanSpawnTime;
	private float m_fCarriageSpawnTime;	
	private Sound m_kSound;
	private int m_nBirdSingingTime;
	private Timer m_kBirdSingingTimer = new Timer();
	/// <summary>
	/// Set by isSpawnPositionFixed for the light-blue spawn and read at the end of Awake to unblock
	/// the gate.
	/// </summary>
	private bool m_bOpenGate;
	
	protected override void Awake()
	{
		base.Awake();
		
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);

		if(ParserValues.getCondition("GoldRush")) {
			placePoster();
		}

		m_akBlockades = new List<Blockade>();

		m_nNpcStartIndex = 2;
		m_nNpcEndIndex = 3;

		m_fEstatemanSpawnTime = Random.Range(15, 36);
		m_fCarriageSpawnTime = Random.Range(2, 9);
		// The int overload of Random.Range excludes its maximum, so the first Estateman wait is 6
		// to 11 seconds and the first carriage wait is 2 to 8. Later Estateman waits, set in
		// spawnNpc, are 15 to 35.
		m_fEstatemanSpawnTime = Random.Range(6, 12);
		m_kEstatemanTimer.start();
		
		// While the door has not been opened, both the gate and door tiles are locked for
		// pathfinding; otherwise only the door is marked non-blocking.
		if(!ParserValues.getCondition("DoorOpened")) {
			m_kGameManager.AStarMouseMovement.lockTilesFor(m_kGate, true);
			m_kGameManager.AStarMouseMovement.lockTilesFor(m_kDoor, true);	
		}
		else {
			m_kDoor.IsBlocking = false;
		}
		
		m_akBlockades.Add(m_kGate);
		m_akBlockades.Add(m_kDoor);
		
		m_kSound = (Sound)GameObject.Find("Sound").GetComponent(typeof(Sound));
		
		if(ParserValues.getCondition("HouseForSale")) {
			putHouseForSale();
		}
		else if(ParserValues.getCondition("HouseSold")) {
			houseSold();
		}
		
		m_nBirdSingingTime = Random.Range(1, 7);
		m_kBirdSingingTimer.start();
		
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
		
		if(m_bOpenGate) {
			m_kGate.IsBlocking = false;
		}
	}
	
	protected override void Update()
	{
		base.Update();
		
		if(m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime) {
			float fSoundVolume = Random.Range(0.30f, 0.55f);
			m_kGameManager.Sound.playSfx("BirdSinging", false, fSoundVolume);
			
			// After the first song, gaps are 1 to 6 seconds plus 7, so 8 to 13 seconds.
			m_nBirdSingingTime = Random.Range(1, 7);
			m_nBirdSingingTime += 7;
			m_kBirdSingingTimer.start();			
		}
	}
	
	protected override void spawnNpc()
	{
		base.spawnNpc();
		
		// Checking IsRunning means a stopped timer spawns nothing until startTimer restarts it.
		if(m_kCarriageTimer.IsRunning && m_kCarriageTimer.timeElapsedInSeconds() > m_fCarriageSpawnTime) {
			m_kCarriageTimer.stop();
			m_fCarriageSpawnTime = Random.Range(2, 9);

			// Random.Range(1, 11) yields 1 to 10, so each carriage type has an even chance.
			if(Random.Range(1, 11) <= 5) {
				m_kNPCSpawner.spawn<Carriage>(0);
			}
			else {
				m_kNPCSpawner.spawn<Carriage2>(1);
			}
		}
		
		if(m_kEstatemanTimer.IsRunning && m_kEstatemanTimer.timeElapsedInSeconds() > m_fEstatemanSpawnTime) {
			m_kEstatemanTimer.stop();
			m_fEstatemanSpawnTime = Random.Range(15, 36);
			
			m_kNPCSpawner.spawn<Estateman>(4);
		}
	}
	
	protected override void spawnSavedNpcs()
	{
		if(!m_bSpawnNpcs) {
			return;
		}

		int nCount = 0;
		// nCount pairs the k-th queued key with the k-th entry of m_afQueueTargetPositions and
		// m_anQueueSpawnIndexes, so those arrays must follow the key enumeration order.
		foreach(int nIndex in m_akQueueNpcs.Keys) {
			// Each restored NPC stops its type's timer, so spawnNpc does not add a second one
			// alongside it.
			if(nIndex == 0) {
				m_kNPCSpawner.spawnWithPosition<Carriage>(nIndex, m_akQueueNpcs[nIndex], m_afQueueTargetPositions[nCount], m_anQueueSpawnIndexes[nCount]);
				m_kCarriageTimer.stop();
			}
			else if(nIndex == 1) {
				m_kNPCSpawner.spawnWithPosition<Carriage2>(nIndex, m_akQueueNpcs[nIndex], m_afQueueTargetPositions[nCount], m_anQueueSpawnIndexes[nCount]);
				m_kCarriageTimer.stop();
			}
			else if(nIndex == 4) {
				m_kNPCSpawner.spawnWithPosition<Estateman>(nIndex, m_akQueueNpcs[nIndex], m_afQueueTargetPositions[nCount], m_anQueueSpawnIndexes[nCount]);
				m_kEstatemanTimer.stop();
			}
			else {
				m_kNPCSpawner.spawnWithPosition<NPC>(nIndex, m_akQueueNpcs[nIndex], m_afQueueTargetPositions[nCount], m_anQueueSpawnIndexes[nCount]);
				m_kNpcTimer.stop();
			}
		
			NPC kNpc = (NPC)m_kNPCSpawner.NPCs[nIndex].GetComponent(typeof(NPC));
			kNpc.resumeMovement();
			
			nCount++;
		}
	}
	
	public void putHouseForSale()
	{
		PlanePositioningBottom kPlanes = new PlanePositioningBottom();
		
		if(GameData.English) {
			kPlanes.setTextures(new Texture2D[]{m_kForSaleSignEnglish});
		}
		else {
			kPlanes.setTextures(new Texture2D[]{m_kForSaleSignGerman});
		}
		
		kPlanes.placePlanes();
		
		// Kept so that houseSold can destroy this sign later.
		m_kForSaleSign = kPlanes.Planes[0];
		
		m_kGameManager.InputTouch.addTexture(m_kForSaleSignEnglish, 0);
	}
		
	public override void pause()
	{
		base.pause();
		
		// Only the carriage and Estateman timers are paused here; the bird-song timer keeps
		// running.
		m_kCarriageTimer.pause();
		m_kEstatemanTimer.pause();
	}
	
	public override void resume()
	{
		base.resume();
		
		m_kCarriageTimer.resume();
		m_kEstatemanTimer.resume();
	}
	
	public override void startTimer(string sName)
	{
		if(sName == "DrivingMan" || sName == "DrivingMan2") {
			startTimer(m_kCarriageTimer);
		}
		else if(sName == "RealEstateman") {
			// Once the house is sold the Estateman timer stays stopped, so he no longer spawns.
			if(!ParserValues.getCondition("HouseSold")) {
				startTimer(m_kEstatemanTimer);
			}
		}
		else {
			startTimer(m_kNpcTimer);
		}
	}
	
	public override Vector2[] getSpawnpoints(int nIndex)
	{
		// Indexes 0 and 1 are the two carriage types and 4 is the Estateman, matching spawnNpc.
		if(nIndex == 0 || nIndex == 1) {
			return m_akCarriageSpawnpoints;
		}

		if(nIndex == 4) {
			return m_akEstatemanSpawnpoints;
		}
		
		return m_akNpcSpawnpoints;
	}
	
	public override Vector2[] getWaypoints(int nIndex)
	{
		if(nIndex == 0 || nIndex == 1) {
			return new Vector2[0];
		}
		
		if(nIndex == 4) {
			return m_akEstatemanWaypoints;
		}
		
		return m_akNpcWaypoints;
	}
	
	public override void change()
	{
		base.change();	
	}
	
	public override bool isSpawnPositionFixed(Color kSpawnColor)
	{
		// A light-blue spawn colour is treated as a fixed spawn: the door opens instantly,
		// DoorOpened is recorded and the gate is flagged to be unblocked in Awake.
		if(PixelCheck.compare(kSpawnColor, PixelCheck.LightBlue)) {
			m_kDoor.openInstantly();
			ParserValues.addCondition("DoorOpened", true);					
			m_bOpenGate = true;			
			return true;
		}
		
		return false;
	}
	
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent)
	{
		// Ignores both arguments and always returns the one light-blue spawn position, converted
		// from HD pixels.
		return Calculator.HdPixelToUnity(Defines.Scene4.LightBlueSpawnPosition);
	}
	
	public override void startEvent(string sEvent)
	{
		if(sEvent == "OpenDoor") {
			openDoor(true);
		}
		else if(sEvent == "OpenGate") {
			openGate(true);	
		}
		else if(sEvent == "CloseGate") {
			openGate(false);
		}
		else if(sEvent == "CloseDoor") {
			openDoor(false);
		}
		else if(sEvent == "TalkWithJerrod") {
			ParserValues.addCondition("TalkedWithJerrod", true);
		}
		else if(sEvent == "SellHouse") {
			sellHouse();
		}
		else if(sEvent == "!SellHouse") {
			// The Estateman paused by AskToSellHouse resumes walking, and interaction is
			// re-enabled.
			Estateman kEstateman = (Estateman)m_kNPCSpawner.npc("RealEstateman");
			kEstateman.Movement.resume();
			GameData.preventInteraction(false);
		}
		else if(sEvent == "AskToSellHouse") {
			ParserValues.addCondition("SellHouseQuestion", true);	
			Estateman kEstateman = (Estateman)m_kNPCSpawner.npc("RealEstateman");
			kEstateman.Movement.pause();
			m_kGameManager.ChoiceDialog.showYesNo();
		}
		else if(sEvent == "PutHouseForSale") {
			putHouseForSale();
		}
	}
	
	public override void use(string sCommand)
	{
		//if jerrod is not next to the object walk there first
		if(sCommand == "Gate") {
			StartCoroutine(goToGate(false));
		}
		else if(sCommand == "Door") {
			m_kGameManager.ParserInput.parse("open door");
		}
	}
	
	/// <summary>
	/// Makes Jerrod walk to the gate and either unlocks or opens it.
	/// </summary>
	/// <param name="bUnlock">
	/// A <see cref="bool"/>
	/// </param>
	/// <returns>
	/// A <see cref="IEnumerator"/>
	/// </returns>
	private IEnumerator goToGate(bool bUnlock)
	{
		// The garden rectangle and the walk targets are in HD pixel coordinates; the rectangle
		// spans x 934 to 1469 and y 565 to 805.
		Vector2 kJerrodHdPosition = m_kGameManager.Jerrod.getHdPosition();
		Rect kGardenRect = new Rect(934, 565, 535, 240);
		
		if(kGardenRect.Contains(kJerrodHdPosition)) {
			// Inside the garden with the gate closed, Jerrod only walks to (1200, 520) and no
			// command is parsed.
			if(!ParserValues.getCondition("GateOpened")) {
				StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(new Vector2(1200, 520)));	
			}
			else {
				m_kGameManager.ParserInput.parse("open gate");
			}
		}
		else {
			if(!ParserValues.getCondition("GateOpened")) {
				// Waits for the walk to finish, so the unlock or open command is parsed only once
				// Jerrod stands at the gate.
				yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(new Vector2(1250, 450)));
				if(bUnlock) {
					m_kGameManager.ParserInput.parse("unlock gate");
				}
				else {
					m_kGameManager.ParserInput.parse("open gate");
				}
			}
			else {
				m_kGameManager.ParserInput.parse("open gate");
			}
		}
		yield return null;
	}
	
	public override void useItemWith(string sItem, string sObject)
	{
		//to lower to allow both Key and key
		sObject = sObject.ToLower();
		
		// Only the key item acts here: on the gate Jerrod walks there first and then unlocks it,
		// and on the door the unlock is parsed directly.
		if(sItem == Defines.Items.Names[Defines.Items.KeyID] && sObject == "gate") {
			StartCoroutine(goToGate(true));
		}	
		else if(sItem == Defines.Items.Names[Defines.Items.KeyID] && sObject == "door") {
			m_kGameManager.ParserInput.parse("unlock door");
		}
	}
	
	private void sellHouse()
	{
		GameData.preventInteraction(false);
		// The Estateman's movement is stopped and resumed before startGoToHouse sends him to the
		// house. The key is taken from the inventory, and the payment is 850, or 750 when GoldRush
		// holds.
		Estateman kEstateman = (Estateman)m_kNPCSpawner.npc("RealEstateman");
		kEstateman.Movement.stop();
		kEstateman.Movement.resume();
		ParserValues.addCondition("HouseForSale", false);
		ParserValues.addCityCondition("HouseSold");
		m_kGameManager.Inventory.dropItem(Defines.Items.KeyID);
		
		kEstateman.startGoToHouse();
		houseSold();
		
		if(!ParserValues.getCondition("GoldRush")) {
			GameData.addMoney(850);
		}
		else {
			GameData.addMoney(750);
		}
	}
	
	private void houseSold()
	{
		// Unity's object test is false for a missing or destroyed sign, so this works whether or
		// not a for-sale sign was placed.
		if(m_kForSaleSign) {
			Destroy(m_kForSaleSign);
		}
					
		PlanePositioningBottom kPlanes = new PlanePositioningBottom();
		
		if(GameData.English) {
			kPlanes.setTextures(new Texture2D[]{m_kSoldSignEnglish});
		}
		else {
			kPlanes.setTextures(new Texture2D[]{m_kSoldSignGerman});
		}
		
		kPlanes.placePlanes();
		
		// The sold sign is stored in the same field, so a later houseSold call replaces it.
		m_kForSaleSign = kPlanes.Planes[0];
		
		m_kGameManager.InputTouch.addTexture(m_kSoldSignEnglish, 0);
	}
	
	public void openGate(bool bOpen)
	{
		if(bOpen) {
			m_kGate.open();	
		}
		else {
			m_kGate.close();
		}
		
		Vector2 kHdPosition = Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition());
		//if Jerrod is not already behind the bars lock everything behind gate
		if(!bOpen && !Defines.Scene4.BehindGateRect.Contains(kHdPosition)) {
			m_kGameManager.AStarMouseMovement.lockTilesFor(m_kGate, true);
		}	
		else if(bOpen) {
			m_kGameManager.AStarMouseMovement.lockTilesFor(m_kGate, false);
		}
		
		// GateOpened is the condition goToGate reads to choose between walking up first and
		// opening directly.
		ParserValues.addCondition("GateOpened", bOpen);
	}
	
	public void openDoor(bool bOpen)
	{
		if(bOpen) {
			m_kDoor.open();
		}
		else {
			m_kDoor.close();
		}
		
		// Unlike the gate, the door's tiles are locked whenever it closes, wherever Jerrod stands.
		m_kGameManager.AStarMouseMovement.lockTilesFor(m_kDoor, !bOpen);
		
		ParserValues.addCondition("DoorOpened", bOpen);
	}
	
	public override List<UseObject> getUseObjects()
	{
		return base.getUseObjects();
	}
	
	public override List<Blockade> getBlockades()
	{
		return m_akBlockades;	
	}
	
	/// <summary>
	/// Places the poster.
	/// </summary>
	private void placePoster()
	{
		PlanePositioning kPlanes = new PlanePositioning();
		kPlanes.setTextures(new Texture2D[]{m_kPoster});
		kPlanes.Positions = new float[]{430};
		kPlanes.placePlanes();
		
		m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
	}
}
