using UnityEngine;

public class Scene36 : Map
{
	protected override void Awake()
	{
		base.Awake();
		
		GameData.cutScene(true);
		Tools.removeBrooklynConditions();

		m_kGameManager.Sound.stop();
		m_kGameManager.Sound.playMusic("7. Leaving on the Ship - long and looped", 0.08f, true);
		
		m_akLines[0].renderer.enabled = true;
		m_akLines[0].resume();
	}

	protected override void Update()
	{
		// Each branch needs both its offset threshold and m_unShownMessages equal to its stage, so
		// each message fires once, in order, and at most one per frame. For example, at x = -0.10
		// with count 0 only Message1 fires, and Message2 waits until x <= -0.120.
		if(m_akLines[0].offset().x <= -0.072f && m_unShownMessages == 0) {
			m_unShownMessages++;
			ParserValues.addCondition("Message1", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.120f && m_unShownMessages == 1) {
			m_unShownMessages++;
			ParserValues.addCondition("Message2", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.17f && m_unShownMessages == 2) {
			m_unShownMessages++;
			ParserValues.addCondition("Message3", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.21f && m_unShownMessages == 3) {
			m_unShownMessages++;
			ParserValues.addCondition("Message4", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.26f && m_unShownMessages == 4) {
			m_unShownMessages++;
			ParserValues.addCondition("Message5", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.32f && m_unShownMessages == 5) {
			m_unShownMessages++;
			ParserValues.addCondition("Message6", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.380f && m_unShownMessages == 6) {
			m_unShownMessages++;
			ParserValues.addCondition("Message7", true);
			m_akLines[0].pause();
		}
		else if(m_akLines[0].offset().x <= -0.420f && m_unShownMessages == 7) {
			m_unShownMessages++;
			ParserValues.addCondition("Message8", true);
			m_akLines[0].pause();
		}
	}

	public override void startEvent(string sEvent)
	{
		if(sEvent == "ResumeLine1") {	
			StartCoroutine(resumeLine(0));
			removeMessageValues(1, 8);
		}
		else if(sEvent == "ChangeScene") {
			removeMessageValues(1, 8);
			ParserValues.addCityCondition("FirstShipScene");
			StartCoroutine(changeScene(43));
		}
	}
}
