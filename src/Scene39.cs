using UnityEngine;

public class Scene39 : Map
{
	protected override void Awake()
	{
		base.Awake();
		
		GameData.cutScene(true);

		m_akLines[0].renderer.enabled = true;
		m_akLines[0].resume();

		m_kGameManager.Sound.stop();
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.08f, true);

		if(ParserValues.getCondition("AfterBurningCoal")) {
			m_akLines[0].offset(-0.05f, 0);
			m_unShownMessages = 1;
			ParserValues.removeCityCondition("AfterBurningCoal");
		}
		else if(ParserValues.getCondition("AfterLowOnFood")) {
			m_akLines[0].offset(-0.21f, 0);
			// Count 5 skips the exit stage at -0.21, so the line continues to Message4 at -0.247.
			m_unShownMessages = 5;
			ParserValues.removeCityCondition("LowOnFood");
		}
	}

	protected override void Update()
	{
		Debug.Log("X: " + m_akLines[0].offset().x);
		// The first stage at -0.050 only advances the counter, with no message and no pause, which
		// is why the AfterBurningCoal entry starts at count 1.
		if(m_akLines[0].offset().x <= -0.050f && m_unShownMessages == 0) {
			m_unShownMessages++;
		}
		else if(m_akLines[0].offset().x <= -0.09f && m_unShownMessages == 1) {
			m_unShownMessages++;
			ParserValues.addCondition("Message1", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.13f && m_unShownMessages == 2) {
			m_unShownMessages++;
			ParserValues.addCondition("Message2", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.17f && m_unShownMessages == 3) {
			m_unShownMessages++;
			ParserValues.addCondition("Message3", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.21f && m_unShownMessages == 4) {
			m_unShownMessages++;
			m_akLines[0].pause();

			m_kGameManager.Sound.stop();

			ParserValues.addCityCondition("LowOnFood");
			Application.LoadLevel(43);
		}
		//start the second line part
		else if(m_akLines[0].offset().x <= -0.247f && m_unShownMessages == 5) {
			m_unShownMessages++;
			ParserValues.addCondition("Message4", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.40f && m_unShownMessages == 6) {
			m_unShownMessages++;
			ParserValues.addCondition("Message5", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.45f && m_unShownMessages == 7) {
			m_unShownMessages++;
			ParserValues.addCondition("Message6", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.495f && m_unShownMessages == 8) {
			m_unShownMessages++;
			ParserValues.addCondition("Message7", true);
			m_akLines[0].pause();
		}
	}


	public override void startEvent(string sEvent)
	{
		if(sEvent == "ResumeLine1") {
			// A count of 9 means the Message7 stage has already fired, so nothing is left on the
			// line.
			if(m_unShownMessages == 9) {
				StartCoroutine(changeScene(41));
			}
			else {
				StartCoroutine(resumeLine(0));
			}

			removeMessageValues(1, 7);
		}
	}
}
