using UnityEngine;

public class Scene40 : Map {
	
	protected override void Awake() {
		base.Awake();
		GameData.cutScene(true);
		m_akLines[0].renderer.enabled = true;
		m_akLines[0].resume();
		
		// Only the first matching condition applies. For example, AfterScene51 puts the offset at
		// 0.098 and the counter at 4, so Update next waits for 0.15 to raise Message5.
		if(ParserValues.getCondition("AfterScene51") == true) {
			ParserValues.removeCityCondition("AfterScene51");
			m_akLines[0].offset(0.098f, 0f);
			m_unShownMessages = 4;
		}
		else if(ParserValues.getCondition("AfterScene92") == true) {
			ParserValues.removeCityCondition("AfterScene92");
			m_akLines[0].offset(0.3285f, 0f);
			m_unShownMessages = 9;
		}
		else if(ParserValues.getCondition("AfterScene95") == true) {
			ParserValues.removeCityCondition("AfterScene95");
			// This entry also clears FinishedPlantTask and awards 15 points before resuming at
			// step 11.
			ParserValues.removeCityCondition("FinishedPlantTask");
			m_kGameManager.Sound.playSfx("GetPoints");
			GameData.addPoints(15);
			m_akLines[0].offset(0.37f, 0f);
			m_unShownMessages = 11;
		}
		else if(ParserValues.getCondition("AfterScene96") == true) {
			ParserValues.removeCityCondition("AfterScene96");
			m_akLines[0].offset(0.45f, 0f);
			m_unShownMessages = 12;
		}
	}
	
	protected override void Update() {
		Debug.Log("X: " + m_akLines[0].offset().x);
		// The else-if chain fires at most one step per frame. The counter check keeps a passed
		// threshold from firing again on later frames while the offset stays above it.
		if((m_akLines[0].offset().x >= 0.03f) && (m_unShownMessages == 0)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message1");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.05f) && (m_unShownMessages == 1)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message2");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.098f) && (m_unShownMessages == 2)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message3");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.12) && (m_unShownMessages == 3)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message4");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.15f) && (m_unShownMessages == 4)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message5");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.224f) && (m_unShownMessages == 5)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message6");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.269f) && (m_unShownMessages == 6)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message7");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.307f) && (m_unShownMessages == 7)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message8");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.3285f) && (m_unShownMessages == 8)) {
			// Step 8 raises no message and instead ends this pass by marking AfterScene40 and
			// switching to scene 52. AfterScene92 later re-enters at this same offset with the
			// counter at 9.
			m_unShownMessages++;
			m_akLines[0].pause();
			ParserValues.addCityCondition("AfterScene40");
			StartCoroutine(changeScene(52));
		}
		else if((m_akLines[0].offset().x >= 0.34f) && (m_unShownMessages == 9)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message9");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.37f) && (m_unShownMessages == 10)) {
			m_unShownMessages++;
			ParserValues.addCityCondition("AfterScene40");
			StartCoroutine(changeScene(93));
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x >= 0.45f) && (m_unShownMessages == 11)) {
			m_unShownMessages++;
		}
		else if((m_akLines[0].offset().x >= 0.52f) && (m_unShownMessages == 12)) {
			m_unShownMessages++;
			ParserValues.addCityCondition("AfterScene40");
			StartCoroutine(changeScene(35));
			m_akLines[0].pause();
		}
	}
	
	public override void startEvent(string sEvent) {
		// Any other event name is ignored.
		if(sEvent == "ResumeLine1") {
			StartCoroutine(resumeLine(0));
			removeMessageValues(1, 10);
		}
	}
}
