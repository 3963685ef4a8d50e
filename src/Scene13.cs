/*
 * Sets up a town street with two automatic doors. Awake places a poster plane once GoldRush is
 * set, shrinks the NPC index range once ShipLeft is set, and registers both doors as usable
 * objects. A light blue spawn opens the grocery door at once, and using a closed door walks the
 * player to it.
 */
using UnityEngine;

public class Scene13 : Scene {
	
	public AutomaticDoor m_kHardwareDoor;
	public AutomaticDoor m_kGroceryDoor;
	
	protected override void Awake() {
		base.Awake();
		
		if(ParserValues.getCondition("GoldRush")) {
			placePoster();
		}
		
		// End index is 1 after ShipLeft, otherwise 3.
		m_nNpcStartIndex = 0;
		if(ParserValues.getCondition("ShipLeft"))
			m_nNpcEndIndex = 1;
		else
			m_nNpcEndIndex = 3;
		
		m_akUseObjects.Add(m_kHardwareDoor);
		m_akUseObjects.Add(m_kGroceryDoor);
		
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	}
	
	protected override void Update() {
		base.Update();
	}
	
	protected override void spawnNpc() {
		base.spawnNpc();
	}
	
	/// <summary>
	/// Only light blue and pink spawns are fixed; getSpawnPosition treats every other color as
	/// pink.
	/// </summary>
	public override bool isSpawnPositionFixed(Color kSpawnColor) {
		if(PixelCheck.compare(kSpawnColor, PixelCheck.LightBlue))
			return true;
		else if(PixelCheck.compare(kSpawnColor, PixelCheck.Pink))
			return true;
		else
			return false;
	}
	
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent) {
		if(PixelCheck.compare(kColor, PixelCheck.LightBlue)) {
			m_kGroceryDoor.openInstantly();
			return Calculator.HdPixelToUnity(Defines.Scene13.LightBlueSpawnPosition);
		} else {
			return Calculator.HdPixelToUnity(Defines.Scene13.PinkSpawnPosition);
		}
	}
	
	public override void use(string sCommand) {
		if(sCommand == Defines.Scene13.GroceryDoor && !m_kGroceryDoor.IsOpen) {
			StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kGroceryDoor.goToPosition()));
		} else if(sCommand == Defines.Scene13.HardwareDoor && !m_kHardwareDoor.IsOpen) {
			StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kHardwareDoor.goToPosition()));
		}
	}
	
	public override void startEvent(string sEvent) {
		
	}
	
	public Texture2D m_kPoster;
	
	/// <summary>
	/// One plane is placed at position 240 and registered with touch input under index 0.
	/// </summary>
	private void placePoster() {
		PlanePositioning kPlane = new PlanePositioning();
		kPlane.setTextures(new Texture2D[] { m_kPoster });
		kPlane.Positions = new float[] { 240f };
		kPlane.placePlanes();
		
		m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
	}
}
