using UnityEngine;

/// <summary>
/// Boot
/// </summary>
public class Scene41 : Map {
	/// <summary>
	/// Set on the first ResumeLine1 at step 5, so the points message is added only once.
	/// </summary>
	private bool m_bShowPoints;
	
	protected override void Awake() {
		base.Awake();
		
		GameData.cutScene(true);
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.08f, true);
		
		m_akLines[0].renderer.enabled = true;
		m_akLines[0].resume();
	}
	
	protected override void Update() {
		if((m_akLines[0].offset().x <= -0.07f) && (m_unShownMessages == 0)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message1");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x <= -0.159f) && (m_unShownMessages == 1)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message2");
			m_kGameManager.Sound.playMusic("16. Golden Gate", 0.3f, false);
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x <= -0.157f) && (m_unShownMessages == 2)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message3");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x <= -0.257f) && (m_unShownMessages == 3)) {
			m_unShownMessages++;
			ParserValues.addCondition("Message4");
			m_akLines[0].pause();
		}
		else if((m_akLines[0].offset().x <= -0.48f) && (m_unShownMessages == 4)) {
			m_unShownMessages++;
			m_akLines[0].pause();
			ParserValues.addCondition("Message5");
		}
		else if((m_akLines[0].offset().x <= -0.5f) && (m_unShownMessages == 5)) {
			m_unShownMessages++;
			m_akLines[0].pause();
			ParserValues.addCityCondition("AfterScene41");
			GameData.WestJerrod = true;
			m_kGameManager.changeJerrod();
			StartCoroutine(changeScene(72));
		}
	}
	
	public override void startEvent(string sEvent) {
		if(sEvent == "ResumeLine1") {
			if(m_unShownMessages == 5) {
				// A repeat event at step 5 returns here without resuming the line.
				if(m_bShowPoints == true) return;
				m_bShowPoints = true;
				showPoints();
			}
			StartCoroutine(resumeLine(0));
			removeMessageValues(1, 5);
		}
	}
	
	/// <summary>
	/// The total is 113 when AfterCape is set, and that condition is consumed. Otherwise the total
	/// is 118. The message is skipped when the matching PointsNNN condition is set.
	/// </summary>
	private void showPoints() {
		if(ParserValues.getCondition("AfterCape") == true) {
			ParserValues.removeCityCondition("AfterCape");
			if(ParserValues.getCondition("Points113") == false) {
				// Each message is one row of six strings, with text chosen by GameData.English.
				string[,] akMessage = GameData.English ? new string[,] { { "7_200", "You have " + GameData.points() + " out of 113 points!", "Story-Teller", "", "", "" } } : 
					new string[,] { { "7_200", "Du hast " + GameData.points() + " von 113 Punkten!", "Story-Teller", "", "", "" } };
				m_kGameManager.MessageHandler.addText(akMessage);
			}
		}
		else if(ParserValues.getCondition("Points118") == false) {
			string[,] akMessage = GameData.English ? new string[,] { { "7_200", "You have " + GameData.points() + " out of 118 points!", "Story-Teller", "", "", "" } } : 
				new string[,] { { "7_200", "Du hast " + GameData.points() + " von 118 Punkten!", "Story-Teller", "", "", "" } };
			m_kGameManager.MessageHandler.addText(akMessage);
		}
	}
}
