/*
 * Drives a map line and pauses it as its x offset passes set negative values, to show numbered
 * messages or to trigger a death when animal or grass conditions hold. m_unShownMessages records
 * the last message shown, so each threshold fires once. The ResumeLine1 event clears the message
 * conditions and either resumes the line, branches to scene 120, or queues a points summary. On a
 * return after AfterScene120, the map is built instantly and the line restarts past the second
 * message.
 */
using UnityEngine;

public class Scene113 : Map
{
	public Texture2D m_kMapTexture;
	private bool m_bShowPoints;

	#region MonoBehaviour
	protected override void Awake()
	{
		base.Awake();

		Transform kMap = this.gameObject.transform.parent;
		kMap.localScale = new Vector3(1f, 0.7f, 1f);
		// AfterScene120 selects instant construction here, and startLine later consumes the
		// condition.
		if (ParserValues.getCondition("AfterScene120")) {
			StartCoroutine(createInstant(m_kMapTexture, kMap));
		}
		else {
			StartCoroutine(create(m_kMapTexture, kMap));
		}
	}

	protected override void Update()
	{
		Debug.Log("OffsetX: " + m_akLines[0].offset().x);
		if (!m_akLines[0].isRunning()) {
			return;
		}

		// The else-if order matters. At offset -0.21, with one message shown and HasYoungOxen set,
		// the young-oxen death fires before message 2 is checked.
		if (m_akLines[0].offset().x <= -0.1f && m_unShownMessages == 0) {
			showMessage(1);
		}
		else if (m_akLines[0].offset().x <= -0.190f && ParserValues.getCondition("HasYoungOxen")) {
			ParserValues.addCondition("DieMiddleLongGrassAndYoungOxen");
			m_akLines[0].pause();
		}
		else if (m_akLines[0].offset().x <= -0.205f && m_unShownMessages == 1) {
			showMessage(2);
		}
		else if (m_akLines[0].offset().x <= -0.235f && ParserValues.getCondition("LongGrass")) {
			ParserValues.addCondition("DieLongGrass");
			m_akLines[0].pause();
		}
		else if (m_akLines[0].offset().x <= -0.32f && m_unShownMessages == 2) {
			showMessage(3);
		}
		else if (m_akLines[0].offset().x <= -0.43f && m_unShownMessages == 3) {
			showMessage(4);
		}
		else if (m_akLines[0].offset().x <= -0.48f && m_unShownMessages == 4) {
			showMessage(5);
		}
		else if (m_akLines[0].offset().x <= -0.5f && m_unShownMessages == 5) {
			// At -0.5, after message 5, the scene ends directly through LoadLevel instead of
			// pausing.
			change();
			ParserValues.addCityCondition("AfterScene113");
			m_kGameManager.changeJerrod();
			Application.LoadLevel(76);
		}
	}

	private void showMessage(uint unId)
	{
		m_unShownMessages = unId;
		ParserValues.addCondition("Message" + unId, true);
		m_akLines[0].pause();
	}

	protected override void startLine()
	{
		if (ParserValues.getCondition("AfterScene120")) {
			ParserValues.removeCityCondition("AfterScene120");
			// Resuming after scene 120 puts the line at -0.205 with the counter at 3, so the next
			// message is 4 at -0.43. The death checks still apply.
			m_akLines[0].offset(-0.205f, 0.0f);
			m_unShownMessages = 3;
		}
		m_akLines[0].renderer.enabled = true;
		m_akLines[0].resume();
	}

	public override void startEvent(string sEvent)
	{
		if (sEvent == "DieLongGrass") {
			ParserValues.removeCondition("DieLongGrass");
			StartCoroutine(m_kGameManager.jerrodDies());
		}
		else if (sEvent == "DieMiddleLongGrassAndYoungOxen") {
			ParserValues.removeCondition("DieMiddleLongGrassAndYoungOxen");
			StartCoroutine(m_kGameManager.jerrodDies());
		}
		else if (sEvent == "ResumeLine1") {
			removeMessageValues(1, 11);
			// A counter of 2 means message 2 was just dismissed: Jerrod gets the snowstorm
			// animations and the scene changes to 120 without resuming the line.
			if (m_unShownMessages == 2) {
				Jerrod kJerrod = m_kGameManager.Jerrod;
				kJerrod.Animation.initialize(
					"SnowstormIdle",
					"SnowstormWalk",
					"Talking",
					"SnowstormIdle");
				StartCoroutine(changeScene(120));
			}
			else if (m_unShownMessages == 5) {
				// m_bShowPoints lets the points text be queued only once. With Points106 set, the
				// text is skipped but the line still resumes. A later ResumeLine1 at counter 5
				// does nothing.
				if (!m_bShowPoints) {
					m_bShowPoints = true;
					if (!ParserValues.getCondition("Points106")) {
						string[,] strArray;
						if (GameData.English) {
							strArray = new string[,] {
								{ "7_200", "You have " + GameData.points() + " out of 106 points!", "Story-Teller", string.Empty, string.Empty, string.Empty }
							};
						}
						else {
							strArray = new string[,] {
								{ "7_200", "Du hast " + GameData.points() + " von 106 Punkten!", "Story-Teller", string.Empty, string.Empty, string.Empty }
							};
						}
						m_kGameManager.MessageHandler.addText(strArray);
					}
					StartCoroutine(resumeLine(0));
				}
			}
			else {
				StartCoroutine(resumeLine(0));
			}
		}
	}
	#endregion //MonoBehaviour
}
