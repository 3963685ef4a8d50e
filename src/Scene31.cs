/*
 * Runs the ticket seller's counter. speak opens the choice dialog only when Jerrod stands inside
 * JerrodBuyRect and TicketsellerAtBar holds, and otherwise walks him to BuyPosition. Event names
 * set the price (200 or 950) and OfferTicket, and using money on the ticket seller while
 * OfferTicket holds parses "contribute money". GetTicket then buys a stage ticket through
 * GameData. MoveBehindBar and RemoveValues clear the conversation conditions, and only
 * MoveBehindBar also sends the seller back to work.
 */
using UnityEngine;

public class Scene31 : Scene {
	// member variables
	public GameObject m_kTicketsellerObject;
	
	/// <summary>
	/// Taken from m_kTicketsellerObject in Awake; goToJerrod, resumeWork and the hand-over
	/// animation all go through it.
	/// </summary>
	Ticketseller m_kTicketseller;
	
	ChoiceDialog m_kChoiceDialog;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		
		// init member vars
		m_kTicketseller = (Ticketseller) m_kTicketsellerObject.GetComponent(typeof(Ticketseller));
		
		m_kChoiceDialog = Tools.findGameObject<ChoiceDialog>("ChoiceDialog");
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
	
	protected override void spawnNpc(){
		base.spawnNpc();
	}
	
	public override string speak(string sNpc){
		if(sNpc == "Ticketseller"){
			// Jerrod's position is tested in HD coordinates. Both the rect and the bar condition
			// must hold; otherwise Jerrod walks to BuyPosition, even if the seller is away from
			// the bar.
			if(Defines.Scene31.JerrodBuyRect.Contains(m_kGameManager.Jerrod.getHdPosition()) &&
				ParserValues.getCondition("TicketsellerAtBar")){
				m_kGameManager.ChoiceDialog.show(Text.Scene31.TicketsellerChoices());
			}
			else
				StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene31.BuyPosition));
			
			return string.Empty;
		}
		return base.speak(sNpc);
	}
	
	public override bool isSpawnPositionFixed(Color kSpawnColor){
		return true;
	}
	
	public override Vector3 getSpawnPosition(Color kColor, Vector2 kPercent){
		return Calculator.HdPixelToUnity(Defines.Scene31.SpawnPosition);
	}
	
	public override void useItemWith(string sItem, string sObject){		
		// All three checks must pass: the money item, the Ticketseller as target, and a ticket
		// currently on offer.
		if(sItem == Defines.Items.Names[Defines.Items.MoneyID].ToLower() && sObject == "Ticketseller" 
				&& ParserValues.getCondition("OfferTicket"))
			m_kGameManager.ParserInput.parse("contribute money");
	}
	
	public override void translateChoice(ref string sChoice){
		// Only entry 1 of the seller's choices is translated. All text, translated or not, then
		// goes to base.translateChoice.
		if(sChoice == Text.Scene31.TicketsellerChoices()[1])
			sChoice = "go coach";
		base.translateChoice(ref sChoice);
	}
	
	public override void startEvent(string sEvent){
		// START SPEAKING
		if(sEvent == "TicketsellerStartSpeaking"){
			ParserValues.addCondition("TicketsellerReachedJerrod", false);
			
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene31.TicketsellerChoices());
		}
		// GO TO JERROD
		else if(sEvent == "GoToJerrod")
			m_kTicketseller.goToJerrod();
		// OFFER TICKET 200
		else if(sEvent == "OfferTicket200"){
			// Stores the price for a later GetTicket, marks a ticket as offered and ends the
			// yes/no question state.
			GameData.itemPrice(200);
			ParserValues.addCondition("OfferTicket", true);
			ParserValues.addCondition("AskForTicket", false);
			
			GameData.preventInteraction(false);
		}
		// OFFER TICKET 950
		else if(sEvent == "OfferTicket950"){
			GameData.itemPrice(950);
			ParserValues.addCondition("OfferTicket", true);
			ParserValues.addCondition("AskForTicket", false);
			
			GameData.preventInteraction(false);
		}
		// ASK FOR TICKET
		else if(sEvent == "AskForTicket"){
			ParserValues.addCondition("AskForTicket", true);
			
			m_kChoiceDialog.showYesNo();
		}
		// GET TICKET
		else if(sEvent == "GetTicket"){			
			// The stage ticket is added and OfferTicket removed only when buyItem succeeds. After
			// a failed purchase the offer stays open.
			if(GameData.buyItem()){
				StartCoroutine(m_kGameManager.Jerrod.Animation.startTakeAnimation("GiveSthToChar"));
				m_kTicketseller.Animation.start("GiveSthToChar", false);
				new ItemHandler().addItem(Defines.Items.StageTicketId, 1);
				
				ParserValues.removeCondition("OfferTicket");
			}
		}
		// MOVE BEHIND THE BAR
		else if(sEvent == "MoveBehindBar"){
			// remove parser values
			ParserValues.removeCondition("TicketsellerReachedJerrod");
			ParserValues.removeCondition("OfferTicket");
			ParserValues.removeCondition("AskForTicket");
			// Clears all three conversation conditions before the seller goes back behind the bar.
			m_kTicketseller.resumeWork();
		}
		else if(sEvent == "RemoveValues"){
			ParserValues.removeCondition("AskForTicket");
			ParserValues.removeCondition("OfferTicket");
			GameData.preventInteraction(false);
		}
		else if(sEvent == "ShowChoices"){
			// show choice dialog
			if(!GameData.keyboardMovement())
				m_kGameManager.ChoiceDialog.show(Text.Scene31.TicketsellerChoices());
			else
				GameData.preventInteraction(false);
		}
	}
}
