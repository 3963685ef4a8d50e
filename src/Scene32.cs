/*
 * Runs the grocery counter scene. walkTo turns clicks on the stair area into a "climb stair"
 * command. speak either opens the grocery choices, parses "acquire something" when the
 * GroceryAccountEven condition is set, or moves Jerrod to the buy position first. Choices are
 * translated into "acquire ..." commands, and "Take..." events reach addItem, which hands over one
 * item. Fruit sets GroceryAccountEven, and the AskJerrodAboutGold flag is raised until the gold
 * question has been asked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene32 : Scene {
	// member variables
	public GameObject m_kGroceryManObject;
	
	GroceryMan m_kGroceryMan;
	
	int m_nChargeAccount;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		
		// init member vars
		m_kGroceryMan = (GroceryMan) m_kGroceryManObject.GetComponent(typeof(GroceryMan));
	
		if(ParserValues.getCondition("GroceryStoreCharged1")){
		}
		else if(ParserValues.getCondition("GroceryStoreCharged2")){
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
	
	protected override void spawnNpc(){
		base.spawnNpc();
	}
	
	/// <summary>
	/// Converts the click from screen to HD coordinates to test it against StairRect. Clicks
	/// elsewhere are passed on unconverted, because MovementMouse.start takes screen pixels. The
	/// method yields once and ends.
	/// </summary>
	public override IEnumerator walkTo(Vector2 kMousePosition){
		Vector2 kHdMousePosition = Calculator.ScreenToHd(kMousePosition);
		
		// STAIR
		if(Defines.Scene32.StairRect.Contains(kHdMousePosition)){
			m_kGameManager.ParserInput.parse("climb stair");
		}
		else
			m_kGameManager.Jerrod.MovementMouse.start(kMousePosition);
		
		yield return null;
	}
	
	public override string speak(string sNpc){
		if(sNpc == "GroceryMan"){
			// Selling needs both Jerrod inside the buy rect and the grocer behind the desk.
			if(Defines.Scene32.JerrodBuyRect.Contains(Calculator.UnityToHd(m_kGameManager.Jerrod.getPosition())) &&
				ParserValues.getCondition("GroceryManBehindDesk")){
				// error choice
				if(ParserValues.getCondition("GroceryAccountEven")){
					// Once the account is even, the choice list is skipped and this fixed command
					// is parsed instead.
					m_kGameManager.ParserInput.parse("acquire something");
				}
				else
					m_kGameManager.ChoiceDialog.show(Text.Scene32.GroceryChoices());
			}
			else if(ParserValues.getCondition("SpeakToJerrod")){
				// When the grocer has already spoken to Jerrod, Jerrod walks to the buy position
				// and the dialog follows once the walk ends.
				StartCoroutine(moveToBuyPosition());
			}
			else
				m_kGameManager.Jerrod.MovementMouse.start(Calculator.HdPixelToScreenPixel(Defines.Scene32.JerrodBuyPosition));
			
			return string.Empty;
		}
		return base.speak(sNpc);
	}
	
	public override void translateChoice(ref string sChoice){
		// Maps entries 5 down to 1 of the grocery choices. Entry 0 and any other text stay
		// unchanged.
		if(sChoice == Text.Scene32.GroceryChoices()[5])
			sChoice = "acquire citrus fruit";
		else if(sChoice == Text.Scene32.GroceryChoices()[4])
			sChoice = "acquire vegetable";
		else if(sChoice == Text.Scene32.GroceryChoices()[3])
			sChoice = "acquire flour";
		else if(sChoice == Text.Scene32.GroceryChoices()[2])
			sChoice = "acquire pea";
		else if(sChoice == Text.Scene32.GroceryChoices()[1])
			sChoice = "acquire bean";
	}
	
	public override void startEvent(string sEvent){
		// GROCERY MAN SPEAKS TO JERROD
		if(sEvent == "SpeakToJerrod"){
			// add parser value
			ParserValues.addCondition("SpeakToJerrod", true);

			// start rotations
			StartCoroutine(m_kGroceryMan.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
			StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGroceryMan.getPosition()));
			
			// stop jerrods movement
			m_kGameManager.Jerrod.stopMovement();
		
		
			// show choices
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene32.GroceryChoices());
		}
		else if(sEvent == "TakeFruit")
			addItem("Fruit");
		else if(sEvent == "TakeVegetables")
			addItem("Vegetables");
		else if(sEvent == "TakeBean")
			addItem("Bean");
		else if(sEvent == "TakePea")
			addItem("Pea");
		else if(sEvent == "TakeFlour")
			addItem("Flour");
		else if(sEvent == "AskJerrodAboutGold"){
			// Clears the flag and records the city condition, so addItem stops raising the gold
			// question.
			ParserValues.addCondition("AskJerrodAboutGold", false);
			ParserValues.addCityCondition("AskedJerrodAboutGold");
		}
		else if(sEvent == "ShowBuyChoices"){
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene32.GroceryChoices());
		}
	}
	
	/// <summary>
	/// Raises AskJerrodAboutGold only while neither GoldRush nor AskedJerrodAboutGold holds. Fruit
	/// returns early: it sets GroceryAccountEven, re-enables interaction and does not reopen the
	/// dialog. Every other item reopens the choices unless keyboard movement is active.
	/// </summary>
	void addItem(string sItem){
		// start rotations
		StartCoroutine(m_kGroceryMan.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
		StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGroceryMan.getPosition()));
		
		if(!ParserValues.getCondition("GoldRush") && !ParserValues.getCondition("AskedJerrodAboutGold"))
			ParserValues.addCondition("AskJerrodAboutGold", true);
		
		// add item
		if(sItem == "Fruit"){	
			ParserValues.addCityCondition("GroceryAccountEven");
        	
			m_kGroceryMan.Animation.start("GiveSthToChar", false);
			m_kGameManager.Jerrod.Animation.start("GiveSthToChar", false);
			new ItemHandler().addItem(Defines.Items.CitrusFruitId, 1);
			
			GameData.preventInteraction(false);
			return;
		}
		else if(sItem == "Vegetables"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.VegetablesId, 1);
		}
		else if(sItem == "Bean"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.BeansId, 1);
		}
		else if(sItem == "Pea"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.PeaId, 1);
		}
		else if(sItem == "Flour"){
			chargeAccount();
			new ItemHandler().addItem(Defines.Items.FlourId, 1);
		}
		
		// show choices
		if(!GameData.keyboardMovement())
			m_kGameManager.ChoiceDialog.show(Text.Scene32.GroceryChoices());
		
	}
	
	/// <summary>
	/// Plays the hand-over animation on the grocer and on Jerrod.
	/// </summary>
	void chargeAccount(){
		// make animation
		m_kGroceryMan.Animation.start("GiveSthToChar", false);
		m_kGameManager.Jerrod.Animation.start("GiveSthToChar", false);
	}
	
	IEnumerator moveToBuyPosition(){
		// Waits until the walk ends. With keyboard movement nothing more happens. Otherwise an
		// even account parses "acquire something" and stops there, while any other account shows
		// the choices and turns both characters to face each other.
		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene32.JerrodBuyPosition));
		
		if(!GameData.keyboardMovement()){
			if(ParserValues.getCondition("GroceryAccountEven")){
				m_kGameManager.ParserInput.parse("acquire something");
				yield break;
			}
			else
				m_kGameManager.ChoiceDialog.show(Text.Scene32.GroceryChoices());
			
			// start rotations
			StartCoroutine(m_kGroceryMan.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
			StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kGroceryMan.getPosition()));
		}
	}
}
