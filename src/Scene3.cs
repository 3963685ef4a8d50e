/*
 * Runs the ticket sale at Leonard's gate and the scene's ambient bird song. startEvent receives
 * event names and moves the conversation on by setting ParserValues flags (AskTicketBuy, AskRoute,
 * Panama, CapeHorn, OfferTicket) and showing yes/no or route dialogs. offerTicket stores the price
 * in GameData and the route in m_bPanama, and GetTicket later reads both to charge and to add the
 * matching ticket and city condition. Update polls a waiting timer, which raises LeonardGoOutside
 * after Defines.Scene3.LeonardWaitingTime seconds, and a bird timer that replays a song at random
 * intervals. parserValues removes the short-lived conversation flags from the saved conditions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scene3 : Scene {
	// member variables
	public Texture2D m_kPoster;
	/// <summary>
	/// The Leonard reference used for rotations and hand-over animations. The walks outside and
	/// inside instead use the instance returned by leonard().
	/// </summary>
	public LeonardBHuge m_kLeonard;
	/// <summary>
	/// Runs only between StartWaiting and either the timeout in Update or AbortWaiting.
	/// </summary>
	Timer m_kWaitingTimer;
	
	// KAP HORN or PANAMA
	ChoiceDialog m_kChoiceDialog;
	bool m_bStartYesNo;
	/// <summary>
	/// Written by offerTicket and read by GetTicket: true means the Panama ticket, false means the
	/// Cape Horn ticket.
	/// </summary>
	bool m_bPanama;
	
	// bird singing
	Timer m_kBirdSingingTimer = new Timer();
	/// <summary>
	/// Seconds until the next bird song. The integer Random.Range excludes its upper bound, so the
	/// first value is 1 to 6.
	/// </summary>
	int m_nBirdSingingTime;
	
	ItemHandler m_kItemHandler;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		
		// if gold rush playing, place poster
		if(ParserValues.getCondition("GoldRush"))
			placePoster();
		
		m_kItemHandler = new ItemHandler();
		
		// init vars
		m_kWaitingTimer = new Timer();
		
		// init bird singing
		m_nBirdSingingTime = Random.Range(1, 7);
		m_kBirdSingingTimer.start();
		
		// item handler
		m_kItemHandler = new ItemHandler();
		
		// init spawn indexes
		m_nNpcStartIndex = 0;
		m_nNpcEndIndex = 3;
		
		// find choice dialog
		m_kChoiceDialog = Tools.findGameObject<ChoiceDialog>("ChoiceDialog");
		
		// start musik
		m_kGameManager.Sound.playMusic("Wind", 0.15f, true);
	}
	
	// spawn saved npcs
	protected override void spawnSavedNpcs() {

	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		
		// LAKE WAITING
		if(m_kWaitingTimer.IsRunning && m_kWaitingTimer.timeElapsedInSeconds() > Defines.Scene3.LeonardWaitingTime){
			// The timer is stopped right after the condition is set, so the timeout fires only
			// once for each StartWaiting.
			ParserValues.addCondition("LeonardGoOutside", true);
			m_kWaitingTimer.stop();
		}
		
		// BIRD
		if(m_kBirdSingingTimer.timeElapsedInSeconds() > m_nBirdSingingTime){
			// play sound
			float fVolume = Random.Range(0.3f, 0.55f);
			m_kGameManager.Sound.playSfx("BirdSinging", false, fVolume);
			
			// set new interval time
			m_nBirdSingingTime = Random.Range(1, 7);
			// Later gaps are 1 to 6 seconds plus 7, which is 8 to 13 seconds. A roll of 3, for
			// example, gives 10 seconds.
			m_nBirdSingingTime += 7;
			
			// start timer
			m_kBirdSingingTimer.start();
		}
	}
	
	/// <summary>
	/// The bird timer is paused and resumed together with the scene.
	/// </summary>
	public override void pause(){
		base.pause();
		
		// pause bird singing
		m_kBirdSingingTimer.pause();
	}
	
	public override void resume(){
		base.resume();
		
		// resume bird singing
		m_kBirdSingingTimer.resume();
	}
	
	// spawn miners
	protected override void spawnNpc(){
		base.spawnNpc();
	}
	
	// return the spawnpoints
	public override Vector2[] getSpawnpoints(int nIndex){
		// nIndex is ignored and the same array is returned to every caller. getWaypoints below
		// returns a clone instead, so a caller that edits its waypoints leaves the shared array
		// unchanged.
		return m_akNpcSpawnpoints;
	}
	
	// return the waypoints the NPC should use
	public override Vector2[] getWaypoints(int nIndex){
		return m_akNpcWaypoints.Clone() as Vector2[];
	}
	
	// return the text
	public override string speak(string sNpc){
		if(sNpc == "LeonardBHuge")
			return "go boat";
		else
			return base.speak(sNpc);
	}
	
	/// <summary>
	/// The item name is compared with the lower-cased money name. Using any other item, or using
	/// money on any other object, does nothing.
	/// </summary>
	public override void useItemWith(string sItem, string sObject){
		// Handing the cash to Leonard only pays while a ticket is on offer.
		if(sItem == Defines.Items.Names[Defines.Items.MoneyID].ToLower() && sObject == "LeonardBHuge"
			&& ParserValues.getCondition("OfferTicket"))
				m_kGameManager.ParserInput.parse("contribute money");
	}
	
	public override void translateChoice(ref string sChoice){
		if(sChoice == "Kap Horn")
			sChoice = "cape horn";
		
		// "Kap Horn" is rewritten before the base call, so base.translateChoice receives "cape
		// horn".
		base.translateChoice(ref sChoice);
	}
	
	// start event
	public override void startEvent(string sEvent){
		// LEONARD G OUTSIDE
		if(sEvent == "LeonardGoOutside")
			StartCoroutine(leonard().goOutside());
		// LOEONARD GO INSIDE
		else if(sEvent == "LeonardGoInside")
			StartCoroutine(leonard().goInside());
		// START WAITING
		else if(sEvent == "StartWaiting"){
			// The IsRunning guard keeps a repeated StartWaiting from restarting the countdown.
			if(!m_kWaitingTimer.IsRunning){
				ParserValues.addCondition("StartWaiting", true);
				m_kWaitingTimer.start();
			}
		}
		// STOP WAITING
		else if(sEvent == "AbortWaiting"){
			m_kWaitingTimer.stop();
			ParserValues.addCondition("StartWaiting", false);
		}
		// START SPEAK
		else if(sEvent == "LeonardStartSpeaking"){
			// rotate
			StartCoroutine(m_kLeonard.Movement.lookAtPosition(m_kGameManager.Jerrod.getPosition()));
			StartCoroutine(m_kGameManager.Jerrod.Movement.lookAtPosition(m_kLeonard.getPosition()));
			
			ParserValues.addCondition("LeonardStartSpeaking", false);
		}
		// SHOW TICKET YES/NO
		else if(sEvent == "AskForTicket"){
			// Clears any earlier answer flags before the yes/no question opens.
			endQuestions();
			m_kChoiceDialog.showYesNo();
			ParserValues.addCondition("AskTicketBuy", true);
		}
		// SHOW ROUTE CHOICES
		else if(sEvent == "AskForRoute"){
			// Shows the route list and swaps the yes/no flag for the route flag.
			m_kChoiceDialog.show(Text.Scene3.TicketChoices());
			
			ParserValues.addCondition("AskRoute", true);
			ParserValues.addCondition("AskTicketBuy", false);
		}
		// ANSWER PANAMA
		else if(sEvent == "AnswerPanama"){
			endQuestions();
			ParserValues.addCondition("Panama", true);
			m_kChoiceDialog.showYesNo();
		}
		// ANSWER KAP HORN
		else if(sEvent == "AnswerCape"){
			endQuestions();
			ParserValues.addCondition("CapeHorn", true);
			m_kChoiceDialog.showYesNo();
		}
		// GET TICKET
		else if(sEvent == "GetTicket"){
			// Charges the price stored by the last offerTicket call. If GameData.buyItem returns
			// false, no animation runs and no ticket is added.
			if(GameData.buyItem()){
				StartCoroutine(takeTicket());
				
				// set parser values
				if(m_bPanama){
					m_kItemHandler.addItem(Defines.Items.PanamaTicketId, 1);
					ParserValues.addCityCondition("PanamaTicket");
				}
				else{
					m_kItemHandler.addItem(Defines.Items.CapeHornTicketId, 1);
					ParserValues.addCityCondition("CapeHornTicket");
				}
			}
		}
		// OFFER TICKET 650
		else if(sEvent == "OfferTicket650"){
			// 650 and 1800 offer Cape Horn tickets (bPanama false), while 900 and 2300 offer
			// Panama tickets.
			offerTicket(650, false);
		}
		// OFFER TICKET 1800
		else if(sEvent == "OfferTicket1800")
			offerTicket(1800, false);
		// OFFEW TICKET 900
		else if(sEvent == "OfferTicket900")
			offerTicket(900, true);
		// OFFER TICKET 2300
		else if(sEvent == "OfferTicket2300")
			offerTicket(2300, true);
		// GO TO GATE
		else if(sEvent == "GoToGate"){
			ParserValues.addCondition("LeonardReachedGate", false);
			// Clears LeonardReachedGate and walks Jerrod to the HD speaking point, converted to
			// Unity coordinates.
			StartCoroutine(m_kGameManager.Jerrod.Movement.moveTo(Calculator.HdPixelToUnity(Defines.Scene3.SpeakWithLeonardPoint)));
		}
		// LEONARD FINISHED SPEAKING
		else if(sEvent == "LeonardConversationEnd"){
			endQuestions();
			GameData.preventInteraction(false);
		}
		// GOTO LEONARD
		else if(sEvent == "GoToLeonard")
			StartCoroutine(goToLeonard());
	}
	
	/// <summary>
	/// Blocks interaction for the 2.5 seconds of the hand-over animation, then allows it again.
	/// </summary>
	IEnumerator takeTicket(){
		// prevent interaction
		GameData.preventInteraction(true);
		
		// start animation
		m_kGameManager.Jerrod.Animation.start("TakeStand", false);
		m_kLeonard.Animation.start("TakeStand", false);
		
		// wait 2.5 s
		yield return new WaitForSeconds(2.5f);
		
		GameData.preventInteraction(false);
	}
	
	IEnumerator goToLeonard(){
		// Waits for the walk coroutine to finish, so "contribute money" is parsed only after
		// Jerrod reaches the speaking point.
		yield return StartCoroutine(m_kGameManager.Jerrod.MovementMouse.startHd(Defines.Scene3.SpeakWithLeonardPoint));

		m_kGameManager.ParserInput.parse("contribute money");
	}
	
	void endQuestions(){
		ParserValues.addCondition("AnswerTicket", false);
		ParserValues.addCondition("AskRoute", false);
		ParserValues.addCondition("CapeHorn", false);
		ParserValues.addCondition("Panama", false);
	}
	
	void offerTicket(int nPrice, bool bPanama){
		GameData.itemPrice(nPrice);
		m_bPanama = bPanama;
		
		if(bPanama)
			ParserValues.addCondition("OfferTicket", true);
		else
			ParserValues.addCondition("OfferTicket", true);
		
		GameData.preventInteraction(false);
	}
	
	LeonardBHuge leonard(){
		// Leonard is looked up by fixed index 4 in the spawner's NPC list.
		return (LeonardBHuge) m_kGameManager.NPCSpawner.NPCs[4].GetComponent(typeof(LeonardBHuge));
	}
	
	/// <summary>
	/// Places the poster as a single plane at position 338 and registers the same texture with
	/// touch input at index 0.
	/// </summary>
	void placePoster(){
		PlanePositioning kTmp = new PlanePositioning();
		kTmp.setTextures(new Texture2D[]{m_kPoster});
		kTmp.Positions = new float[]{338f};
		kTmp.placePlanes();
		
		m_kGameManager.InputTouch.addTexture(m_kPoster, 0);
	}
	
	// return the values for the parser which should be saved
	public override Dictionary<string, bool> parserValues(){
		// Collects the conversation and movement keys that should not persist and removes each one
		// present in the dictionary. The ContainsKey check means a key listed twice, or never set,
		// is skipped.
		Dictionary<string, bool> dicConditions = ParserValues.Conditions;
		
		List<string> lstNotSavedConditions = new List<string>();
		lstNotSavedConditions.Add("AnswerTicket");
		lstNotSavedConditions.Add("AskRoute");
		lstNotSavedConditions.Add("CapeHorn");
		lstNotSavedConditions.Add("Panama");
		lstNotSavedConditions.Add("LeonardGoOutside");
		lstNotSavedConditions.Add("LeonardGoingOutside");
		lstNotSavedConditions.Add("LeonardGoingInside");
		lstNotSavedConditions.Add("LeonardAtGate");
		lstNotSavedConditions.Add("LeonardOutside");
		lstNotSavedConditions.Add("LeonardReachedGate");
		lstNotSavedConditions.Add("LeonardAtGate");
		lstNotSavedConditions.Add("LeonardStartSpeaking");
		
		for(int i = 0; i < lstNotSavedConditions.Count; ++i){
			if(dicConditions.ContainsKey(lstNotSavedConditions[i]))
				dicConditions.Remove(lstNotSavedConditions[i]);
		}
		
		return dicConditions;
	}
}
