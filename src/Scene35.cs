/*
 * Plays a map cutscene on one of two parallax lines, chosen by the AfterScene40 condition. Update
 * compares the active line's x offset with fixed thresholds. Each threshold crossed in turn raises
 * a message condition, pauses the line and increments m_unShownMessages, and the ResumeLine events
 * restart the line and clear the message values. The first line ends by loading level 40, the
 * second by changing to scene 41.
 */
using UnityEngine;

public class Scene35 : Map {
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
		
		GameData.cutScene(true);
		// Stops whatever sound is playing before the looping music starts.
		m_kGameManager.Sound.stop();
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.08f, true);
		
		// remove unwanted values
		Tools.removeBrooklynConditions();
		
		// enable/ pause paralax
		if(!ParserValues.getCondition("AfterScene40")){
			m_akLines[0].renderer.enabled = true;
			m_akLines[0].resume();
		}
		else{
			m_akLines[1].renderer.enabled = true;
			m_akLines[1].resume();
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		if(!ParserValues.getCondition("AfterScene40"))
			updateLine();
		else
			updateSecondLine();
	}
	
	void updateLine(){
		// m_unShownMessages makes the thresholds fire once each, in order. For example, an offset
		// of -0.10 with the count at 0 raises Message1 and pauses the line, and -0.16 is then
		// checked only once the count is 1.
		if(m_akLines[0].offset().x <= -0.08f && m_unShownMessages == 0){
			m_unShownMessages++;
			ParserValues.addCondition("Message1", true);
			m_akLines[0].pause();
		}
		// MESSAGE 2
		else if(m_akLines[0].offset().x <= -0.16f && m_unShownMessages == 1){
			m_unShownMessages++;
			ParserValues.addCondition("Message2", true);
			m_akLines[0].pause();
		}
		// MESSAGE 3
		else if(m_akLines[0].offset().x <= -0.39f && m_unShownMessages == 2){
			m_unShownMessages++;
			ParserValues.addCondition("Message3", true);
			m_akLines[0].pause();
		}
		// MESSAGE 4
		else if(m_akLines[0].offset().x <= -0.43f && m_unShownMessages == 3){
			m_unShownMessages++;
			ParserValues.addCondition("Message4", true);
			m_akLines[0].pause();
		}
		// MESSAGE 5
		else if(m_akLines[0].offset().x <= -0.485f && m_unShownMessages == 4){
			m_unShownMessages++;
			ParserValues.addCondition("Message5", true);
			m_akLines[0].pause();
		}
		// END OF SCENE
		else if(m_akLines[0].offset().x <= -0.50f && m_unShownMessages == 5){
			// After this step the count is 6, so no branch matches again and the level load runs
			// once.
			m_unShownMessages++;
			m_akLines[0].pause();
			Application.LoadLevel(40);
		}
	}
	
	void updateSecondLine(){
		Debug.Log("X: " + m_akLines[1].offset().x);
		
		// MESSAGE 1
		if(m_akLines[1].offset().x <= -0.06f && m_unShownMessages == 0){
			m_unShownMessages++;
			m_akLines[1].pause();
			ParserValues.addCondition("Message6", true);
		}
		// MESSAGE 2
		else if(m_akLines[1].offset().x <= -0.19f && m_unShownMessages == 1){
			m_unShownMessages++;
			m_akLines[1].pause();
			ParserValues.addCondition("Message7", true);
		}
		// END OF SCENE
		else if(m_akLines[1].offset().x <= -0.5f && m_unShownMessages == 2){
			m_unShownMessages++;
			m_akLines[1].pause();
			// After this step the count is 3 and no branch of updateSecondLine matches again.
			StartCoroutine(changeScene(41));
		}
	}
	
	// start event
	public override void startEvent(string sEvent){
		// RESUME LINE 1
		if(sEvent == "ResumeLine1"){
			// Resumes the first line and removes the message values in the range 1 to 5;
			// ResumeLine2 does the same for the second line with 6 to 7.
			StartCoroutine(resumeLine(0));
			removeMessageValues(1, 5);
		}
		// RESUME LINE 2
		else if(sEvent == "ResumeLine2"){
			StartCoroutine(resumeLine(1));
			removeMessageValues(6, 7);
		}
	}
}
