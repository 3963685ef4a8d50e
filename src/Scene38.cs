using UnityEngine;

public class Scene38 : Map
{
	protected override void Awake()
	{
		base.Awake();
		
		GameData.cutScene(true);

		m_kGameManager.Sound.stop();
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.08f, true);

		if(ParserValues.getCondition("FourthMap")) {
			m_akLines[0].renderer.enabled = true;
			m_akLines[0].resume();
		}
		else if(ParserValues.getCondition("FifthsMap")) {
			m_akLines[0].renderer.enabled = true;
			m_akLines[0].offset(-0.25f, 0);
			m_akLines[0].resume();	

			// Starting the count at 5 skips stages 0 to 4, including the storm exit at -0.25, so
			// the next branch to match is Message5 at -0.260.
			m_unShownMessages = 5;
		}
	}

	protected override void Update()
	{
		if(ParserValues.getCondition("FourthMap") || ParserValues.getCondition("FifthsMap")) {
			updateFirstLine();
		}
		else {
			updateSecondLine();
		}
	}

	private void updateFirstLine()
	{
		if(m_akLines[0].offset().x <= -0.062f && m_unShownMessages == 0) {
			m_unShownMessages++;
			ParserValues.addCondition("Message1", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.162f && m_unShownMessages == 1) {
			m_unShownMessages++;
			ParserValues.addCondition("Message2", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.22f && m_unShownMessages == 2) {
			m_unShownMessages++;
			ParserValues.addCondition("Message3", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.245f && m_unShownMessages == 3) {
			m_unShownMessages++;
			ParserValues.addCondition("Message4", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.25f && m_unShownMessages == 4) {
			// The count is not increased here because scene 56 is loaded from this branch.
			ParserValues.removeCityCondition("FourthMap");
			ParserValues.addCityCondition("Storm");
			ParserValues.addCityCondition("StartStorm");
			m_akLines[0].pause();

			m_kGameManager.Sound.stop();

			Application.LoadLevel(56);
		}
		else if(m_akLines[0].offset().x <= -0.260f && m_unShownMessages == 5) {
			m_unShownMessages++;
			ParserValues.addCondition("Message5", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.27f && m_unShownMessages == 6) {
			m_unShownMessages++;
			ParserValues.addCondition("Message6", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.32f && m_unShownMessages == 7) {
			m_unShownMessages++;
			ParserValues.addCondition("Message7", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.365f && m_unShownMessages == 8) {
			m_unShownMessages++;
			ParserValues.addCondition("Message8", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.420 && m_unShownMessages == 9) {
			m_unShownMessages++;
			ParserValues.addCondition("Message9", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.50f && m_unShownMessages == 10) {
			m_unShownMessages++;
			ParserValues.addCondition("Message10", true);
			m_akLines[0].pause();
			m_akLines[1].renderer.enabled = true;
			ParserValues.removeCityCondition("FifthsMap");
		}
	}

	private void updateSecondLine()
	{
		if(m_akLines[1].offset().x >= .35f) {
			ParserValues.removeCondition("SecondMap");
			ParserValues.removeCondition("ThirdMap");
			ParserValues.addCityCondition("SixMap");
			Application.LoadLevel(37);
		}
	}


	public override void startEvent(string sEvent)
	{
		if(sEvent == "ResumeLine1") {
			StartCoroutine(resumeLine(0));
			removeMessageValues(1, 10);
		}
		else if(sEvent == "ResumeLine2") {
			ParserValues.removeCityCondition("FifthsMap");
			StartCoroutine(resumeLine(1));
			removeMessageValues(1, 10);
		}
	}
}
