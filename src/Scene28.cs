/*
 * Runs a shop scene around a Rand shopkeeper. Talking to him either opens the main choice dialog,
 * if Jerrod stands within 100 HD pixels of him, or walks Jerrod toward the buy position. Dialog
 * text the player picks is rewritten by translateChoice into commands such as "acquire shovel".
 * Event names reaching startEvent then drive the sale: "Take ..." events go to addItem, which
 * plays a hand-over animation, adds one item and reopens the dialog. The ParserValues conditions
 * RandAtBar and RandReachedJerrod are the state shared with the rest of the game, and
 * RandStartWorking clears them and lets Rand walk again.
 */
using UnityEngine;

public class Scene28 : Scene {
	public GameObject m_kRandObject;
	
	/// <summary>
	/// The Rand component taken from m_kRandObject in Awake. speak, startEvent and addItem all
	/// dereference it, so Awake must have run before any of them is called.
	/// </summary>
	Rand m_kRand;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		
		// init vars
		m_kRand = (Rand) m_kRandObject.GetComponent(typeof(Rand));
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
	
	protected override void spawnNpc(){
		base.spawnNpc();
	}
	
	/// <summary>
	/// Rand spawns at one fixed point for every spawn colour. getSpawnPosition ignores both of its
	/// arguments and converts the HD pixel point in Defines into Unity coordinates.
	/// </summary>
	public override bool isSpawnPositionFixed(Color kSpawnColor){
		return true;
	}
	
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent){
		return Calculator.HdPixelToUnity(Defines.Scene28.SpawnPosition);
	}
	
	public override string speak(string sNpc){
		if(sNpc == "Rand"){
			// Both positions are converted from Unity to HD pixel space, so the threshold of 100
			// is measured in HD pixels. For example, 60 pixels apart opens the dialog, while 150
			// pixels apart sends Jerrod walking.
			float fDistance = Vector2.Distance(Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition()), Calculator.UnityToHd(m_kRand.position()));
			if(fDistance < 100) {
				//  speak to
				m_kGameManager.ChoiceDialog.show(Text.Scene28.RandChoices());
				
				// add parser values
				ParserValues.addCondition("RandAtBar", true);
			}
			else {
				// When Rand is too far away, Jerrod walks to the buy position. That point is
				// converted from HD pixels to screen pixels for the mouse-movement helper, and no
				// dialog opens.
				m_kGameManager.Jerrod.MovementMouse.start(Calculator.HdPixelToScreenPixel(Defines.Scene28.JerrodBuyPosition));
			}
			// Both branches return an empty string for Rand. Every other NPC name falls through to
			// base.speak.
			return string.Empty;
		}
		return base.speak(sNpc);
	}
	
	public override void translateChoice(ref string sChoice){
		// Compares the chosen text with entries 1 to 14 of RandBuyChoices and with entry 1 of
		// RandChoices, then replaces it with a parser command. Text matching none of these,
		// including entry 0 of either list, is left unchanged, and base.translateChoice is not
		// called.
		if(sChoice == Text.Scene28.RandBuyChoices()[1])
			sChoice = "acquire shovel";
		else if(sChoice == Text.Scene28.RandBuyChoices()[4])
			sChoice = "acquire lantern";
		else if(sChoice == Text.Scene28.RandBuyChoices()[5])
			sChoice = "acquire net";
		else if(sChoice == Text.Scene28.RandBuyChoices()[6])
			sChoice = "acquire chain";
		else if(sChoice == Text.Scene28.RandBuyChoices()[7])
			sChoice = "acquire bucket";
		else if(sChoice == Text.Scene28.RandBuyChoices()[9])
			sChoice = "acquire rope";
		else if(sChoice == Text.Scene28.RandBuyChoices()[10])
			sChoice = "acquire beam";
		else if(sChoice == Text.Scene28.RandBuyChoices()[11])
			sChoice = "acquire bull manure";
		else if(sChoice == Text.Scene28.RandBuyChoices()[12])
			sChoice = "acquire pick";
		else if(sChoice == Text.Scene28.RandBuyChoices()[13])
			sChoice = "acquire nail";
		else if(sChoice == Text.Scene28.RandChoices()[1])
			sChoice = "speak rand";
		else if(sChoice == Text.Scene28.RandBuyChoices()[14])
			sChoice = "acquire wheelbarrow";
		else if(sChoice == Text.Scene28.RandBuyChoices()[3])
			sChoice = "acquire butter churn";
		else if(sChoice == Text.Scene28.RandBuyChoices()[8])
			sChoice = "acquire calendar";
		else if(sChoice == Text.Scene28.RandBuyChoices()[2])
			sChoice = "acquire pipe";
	}
	
	public override void startEvent(string sEvent){
		// Clears RandReachedJerrod, marks Rand as at the bar, turns both characters to face each
		// other, stops Jerrod and pauses Rand. Rand stays paused until RandStartWorking resumes
		// him.
		if(sEvent == "SpeakToJerrod"){
			ParserValues.addCondition("RandReachedJerrod", false);
			ParserValues.addCondition("RandAtBar", true);
			
			// start rotations
			StartCoroutine(m_kRand.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
			// The two rotations run as coroutines, so they turn while the stop and pause below
			// take effect in the same frame.
			StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kRand.getPosition()));
			
			// stop jerrods movement
			m_kGameManager.Jerrod.stopMovement();
			m_kRand.Movement.pause();
		
			// show choice dialog
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene28.RandChoices());
		}
		else if(sEvent == "Take Nail")
			addItem("Nail");
		else if(sEvent == "Take Pick")
			addItem("Pick");
		else if(sEvent == "Take Manure")
			addItem("Manure");
		else if(sEvent == "Take Beam")
			addItem("Beam");
		else if(sEvent == "Take Rope")
			addItem("Rope");
		else if(sEvent == "Take Bucket")
			addItem("Bucket");
		else if(sEvent == "Take Chain")
			addItem("Chain");
		else if(sEvent == "Take Net")
			addItem("Net");
		else if(sEvent == "Take Lantern")
			addItem("Lantern");
		else if(sEvent == "Take Shovel")
			addItem("Shovel");
		else if(sEvent == "Take Pipe")
			addItem("Pipe");
		else if(sEvent == "StartBuy") {
			// In this branch, and in SpeakToJerrod and StartConversation, no dialog is shown while
			// keyboard movement is active.
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene28.RandBuyChoices());
		}
		else if(sEvent == "RandStartWorking"){
			// Undoes the state that SpeakToJerrod set up: both conditions are removed and Rand's
			// paused movement resumes.
			ParserValues.removeCondition("RandAtBar");
			ParserValues.removeCondition("RandReachedJerrod");
			m_kRand.Movement.resume();
		}
		else if(sEvent == "StartConversation"){
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene28.RandChoices());
		}
		else if(sEvent == "Resume")
			GameData.preventInteraction(false);

	}
	
	void chargeAccount(){
	}
	
	/// <summary>
	/// Plays the hand-over animation on both characters, adds one unit of the item that matches
	/// sItem, turns them to face each other and reopens the main RandChoices list rather than the
	/// buy list. An unknown name still gets the animations, rotations and dialog, but no item.
	/// </summary>
	void addItem(string sItem){
		// start animation
		m_kGameManager.Jerrod.Animation.start("GiveSthToChar", false);
		m_kRand.Animation.start("GiveSthToChar", false);
		
		// add item
		if(sItem == "Nail"){		
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.NailId, 1);
		}
		else if(sItem == "Pick"){			
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.PickId, 1);
		}
		else if(sItem == "Manure"){			
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.ManureId, 1);
		}
		else if(sItem == "Beam"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.BeamId, 1);
		}
		else if(sItem == "Rope"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.RopeId, 1);
		}
		else if(sItem == "Bucket"){			
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.BucketId, 1);
		}
		else if(sItem == "Chain"){			
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.ChainId, 1);
		}
		else if(sItem == "Net"){
			// Net is the one item that skips chargeAccount and sets the city condition
			// HardwareAccountEven instead.
			ParserValues.addCityCondition("HardwareAccountEven");
			new ItemHandler().addItem(Defines.Items.NetId, 1);
		}
		else if(sItem == "Lantern"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.LanternId, 1);
		}
		else if(sItem == "Shovel"){			
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.ShovelId, 1);
		}
		else if(sItem == "Pipe"){			
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.PipeId, 1);
		}
		
		// start rotations
		StartCoroutine(m_kRand.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
		StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kRand.getPosition()));
		
		// show choices
		if(!GameData.keyboardMovement())
			m_kGameManager.ChoiceDialog.show(Text.Scene28.RandChoices());
	}
}
