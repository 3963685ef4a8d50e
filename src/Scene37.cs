/*
 * Runs a ship-map cut scene in one of three stages, chosen by the SecondMap, ThirdMap or SixMap
 * condition, and each stage has its own route line. Awake draws the lines of finished stages at
 * their end offsets and sets the current line moving. Update sends each frame to the matching
 * stage method, which pauses the line at thresholds to raise message conditions. The first stage
 * hands over to the second in place by swapping conditions, the second and third end by loading
 * scenes 38 and 39, and startEvent resumes whichever line was paused.
 */
using UnityEngine;

public class Scene37 : Map
{
	protected override void Awake()
	{
		base.Awake();
		
		GameData.cutScene(true);

		m_kGameManager.Sound.stop();
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.08f, true);

		if(ParserValues.getCondition("SecondMap")) {
			m_akLines[0].renderer.enabled = true;
			m_akLines[0].resume();
		}
		else if(ParserValues.getCondition("ThirdMap")) {
			m_akLines[0].renderer.enabled = true;
			m_akLines[0].offset(-0.498f, 0);
			
			m_akLines[1].renderer.enabled = true;
			m_akLines[1].resume();
		}
		else if(ParserValues.getCondition("SixMap")) {
			m_akLines[0].renderer.enabled = true;
			m_akLines[0].offset(-0.498f, 0);

			m_akLines[1].renderer.enabled = true;
			m_akLines[1].offset(-0.460f, 0);

			m_akLines[2].renderer.enabled = true;
			m_akLines[2].resume();
		}
	}

	protected override void Update()
	{
		Debug.Log("OffsetX : " + m_akLines[2].offset().x);

		if(ParserValues.getCondition("SecondMap")) {
			updateFirstLine();
		}
		else if(ParserValues.getCondition("ThirdMap")) {
			updateSecondLine();
		}
		else if(ParserValues.getCondition("SixMap")) {
			updateThirdLine();
		}
	}

	private void updateFirstLine()
	{
		if(m_akLines[0].offset().x <= -0.100f && m_unShownMessages == 0) {
			m_unShownMessages++;
			ParserValues.addCondition("Message1", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.18f && m_unShownMessages == 1) {
			m_unShownMessages++;
			ParserValues.addCondition("Message2", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.245f && m_unShownMessages == 2) {
			m_unShownMessages++;
			ParserValues.addCondition("Message3", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.280f && m_unShownMessages == 3) {
			m_unShownMessages++;
			ParserValues.addCondition("Message4", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.326f && m_unShownMessages == 4) {
			m_unShownMessages++;
			ParserValues.addCondition("Message5", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.383f && m_unShownMessages == 5) {
			m_unShownMessages++;
			ParserValues.addCondition("Message6", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.424f && m_unShownMessages == 6) {
			m_unShownMessages++;
			ParserValues.addCondition("Message7", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.498f && m_unShownMessages == 7) {
			m_unShownMessages++;
			m_akLines[0].pause();
			ParserValues.removeCondition("SecondMap");
			ParserValues.addCondition("ThirdMap");
			m_unShownMessages = 0;
			m_akLines[1].renderer.enabled = true;
			m_akLines[1].resume();
		}
	}

	private void updateSecondLine()
	{
		if(m_akLines[1].offset().x <= -0.250f && m_unShownMessages == 0) {
			m_unShownMessages++;
			ParserValues.addCondition("Message8", true);
			m_akLines[1].pause();
		}
		else if(m_akLines[1].offset().x <= -0.459f && m_unShownMessages == 1) {
			m_unShownMessages++;
			// FourthMap is the condition Scene38 checks in Awake to start its first line.
			ParserValues.addCityCondition("FourthMap");
			Application.LoadLevel(38);
		}
	}

	private void updateThirdLine()
	{
		// Uses <= 0 rather than == 0, so a negative count also starts this stage.
		if(m_akLines[2].offset().x <= -0.050f && m_unShownMessages <= 0) {
			m_unShownMessages++;
			ParserValues.addCondition("Message9", true);
			m_akLines[2].pause();
		}
		else if(m_akLines[2].offset().x <= -0.12f && m_unShownMessages == 1) {
			m_unShownMessages++;
			ParserValues.addCondition("Message10", true);
			m_akLines[2].pause();
		}
		else if(m_akLines[2].offset().x <= -0.258f && m_unShownMessages == 2) {
			m_unShownMessages++;
			ParserValues.addCondition("Message11", true);
			m_akLines[2].pause();
		}
		else if(m_akLines[2].offset().x <= -0.420f && m_unShownMessages == 3) {
			m_unShownMessages++;
			ParserValues.addCondition("Message12", true);
			m_akLines[2].pause();
		}
		else if(m_akLines[2].offset().x <= -0.458f && m_unShownMessages == 4) {
			m_unShownMessages++;
			m_akLines[2].pause();

			ParserValues.removeCityCondition("SixMap");
			Application.LoadLevel(39);
		}
	}


	public override void startEvent(string sEvent)
	{
		if(sEvent == "ResumeLine1") {
			StartCoroutine(resumeLine(0));
			// Each resume clears Message1 to Message12, the full range used across the three
			// stages, whichever line is running.
			removeMessageValues(1, 12);
		}
		else if(sEvent == "ResumeLine2") {
			StartCoroutine(resumeLine(1));
			removeMessageValues(1, 12);
		}
		else if(sEvent == "ResumeLine3") {
			StartCoroutine(resumeLine(2));
			removeMessageValues(1, 12);
		}
	}
}
