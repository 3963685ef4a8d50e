/*
 * Runs a scene tied to river cell east 20, south 1, the cell Scene121 redirects here. Awake pins
 * the river coordinates to that cell, places the player according to spawn color, and starts the
 * bird timer. Update plays bird sounds and autosaves the first time the player stands inside a
 * central rectangle. Uses of the hitching post, railing and doors become parser commands or walks,
 * and events handle climbing the railing and mule actions.
 */
using System.Collections;
using UnityEngine;

public class Scene136 : Scene {
	
	public AutomaticDoor m_kEntranceDoor;
	public AutomaticDoor m_kBalconyDoor;

	private int m_nBirdSingingTime = 0;
	private Timer m_kBirdSingingTimer = new Timer();
	
	private bool m_bAutoSaved = false;
	/// <summary>
	/// Covers x 100..1820 and y 100..980 in HD pixels.
	/// </summary>
	private Rect m_kAutoSaveRect = new Rect(100f, 100f, 1720f, 880f);
	
	protected override void Awake() {
		base.Awake();
		
		m_bDrawMap = true;
		m_kGameManager.Sound.playMusic("Wind", 0.25f, true);

		m_akUseObjects.Add(m_kEntranceDoor);
		m_akUseObjects.Add(m_kBalconyDoor);
		
		// Pinning the cell means that leaving through a river edge starts counting from east 20,
		// south 1.
		GameData.AmericanRiverEastCoordinate = 20;
		GameData.AmericanRiverSouthCoordinate = 1;
		ParserValues.addCityCondition("MineOutOfRange");
		ParserValues.removeCityCondition("SuttersFort");
		
		// Each known spawn color gets a fixed HD position and facing, and Red also opens the
		// balcony door at once. Any other color keeps the default placement.
		if(GameData.spawnColor() == PixelCheck.Red) {
			m_kGameManager.Jerrod.stopMovement();
			m_kBalconyDoor.openInstantly();
			m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(540f, 545f)));
			Tools.lookDown(m_kGameManager.Jerrod.Transform);
		} else if(GameData.spawnColor() == PixelCheck.DarkBlue) {
			m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1500, 525f)));
			Tools.lookLeft(m_kGameManager.Jerrod.Transform);
		} else if(GameData.spawnColor() == PixelCheck.Pink) {
			m_kGameManager.Jerrod.stopMovement();
			m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1040, 158f)));
			Tools.lookDown(m_kGameManager.Jerrod.Transform);
		}
		
		m_nBirdSingingTime = Random.Range(1, 7);
		m_kBirdSingingTimer.start();
	}
	
	protected override void Update() {
		base.Update();
		
		if(m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime) {
			float fTime = Random.Range(0.3f, 0.55f);
			m_kGameManager.Sound.playSfx("BirdSinging", false, fTime);
			
			m_nBirdSingingTime = Random.Range(1, 7);
			// Later waits are 8..13 seconds; the first was 1..6.
			m_nBirdSingingTime += 7;
			m_kBirdSingingTimer.start();
		}
		
		// The flag limits autosave to one per load.
		if(!m_bAutoSaved && m_kAutoSaveRect.Contains(m_kGameManager.Jerrod.getHdPosition())) {
			m_bAutoSaved = true;
			m_kGameManager.autosave();
		}
	}

	public override void use(string sCommand) {
		// Toggles the mule: it is untied if tied at the bar, otherwise tied. Nothing happens when
		// neither mule exists.
		if(sCommand == "hitching post") {
			Mule kMule = Tools.findGameObject<Mule>("Mule");
			if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
				kMule = Tools.findGameObject<Mule>("MuleJames");
			
			if(kMule != null) {
				if(kMule.status() == Mule.Status.TiedAtBar)
					m_kGameManager.ParserInput.parse("untie donkey");
				else
					m_kGameManager.ParserInput.parse("tie donkey");
			}
		} else if(sCommand == "railing") {
			m_kGameManager.ParserInput.parse("climb rail");
		} else if(sCommand.ToLower() == "door") {
			StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kEntranceDoor.goToPosition()));
		} else if(sCommand.ToLower() == "door2") {
			StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(m_kBalconyDoor.goToPosition()));
		}
	}
	
	/// <summary>
	/// When the player is below HD y 400, MoveToSceneEnd is turned off before the base coroutine is
	/// returned.
	/// </summary>
	public override IEnumerator moveToSceneEnd(Vector2 kMousePosition) {
		if(m_kGameManager.Jerrod.getHdPosition().y > 400f)
			m_kGameManager.Jerrod.MovementMouse.MoveToSceneEnd = false;
		
		return base.moveToSceneEnd(kMousePosition);
	}
	
	public override void startEvent(string sEvent) {
		// Sets the DarkBlue spawn color before changing to scene 243.
		if(sEvent == "ClimbRailing") {
			GameData.spawnColor(PixelCheck.DarkBlue);
			StartCoroutine(changeScene(243));
		}
		
		// The mule is looked up the same way as in Scene121: Mule, unless it is missing or tied in
		// the barn, otherwise MuleJames.
		Mule kMule = Tools.findGameObject<Mule>("Mule");
		if(kMule == null || kMule.status() == Mule.Status.TiedInBarn)
			kMule = Tools.findGameObject<Mule>("MuleJames");
		
		if(kMule != null) {
			if(sEvent == "PauseMule") {
				kMule.pause();
			} else if(sEvent == "ResumeMule") {
				kMule.resume();
			} else if(sEvent == "TieMuleAtBar") {
				kMule.tieAtBar();
			} else if(sEvent == "TieMule") {
				kMule.tie();
			}
		}
	}
}
