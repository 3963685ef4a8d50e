/*
 * Drives the first map line, pausing it at four negative x offsets to show numbered messages and
 * setting ResumeScene60 once the offset reaches -0.5. The ResumeLine1 event clears the message
 * conditions and restarts the line.
 */
using UnityEngine;

public class Scene111 : Map
{
	public Texture2D m_kMapTexture;

	#region MonoBehaviour
	protected override void Awake()
	{
		base.Awake();

		Transform kMap = this.gameObject.transform.parent;
		kMap.localScale = new Vector3(1f, 0.7f, 1f);
		StartCoroutine(create(m_kMapTexture, kMap));
	}

	protected override void Update()
	{
		Debug.Log("OffsetX: " + m_akLines[0].offset().x);
		// m_unShownMessages gates each step, so the messages fire once and in order. The last step
		// raises it to 5, so nothing repeats.
		if (m_akLines[0].offset().x <= -0.05f && m_unShownMessages == 0) {
			showMessage(1);
		}
		else if (m_akLines[0].offset().x <= -0.169f && m_unShownMessages == 1) {
			showMessage(2);
		}
		else if (m_akLines[0].offset().x <= -0.25f && m_unShownMessages == 2) {
			showMessage(3);
		}
		else if (m_akLines[0].offset().x <= -0.43f && m_unShownMessages == 3) {
			showMessage(4);
		}
		else if (m_akLines[0].offset().x <= -0.5f && m_unShownMessages == 4) {
			ParserValues.addCityCondition("ResumeScene60");
			m_unShownMessages++;
		}
	}

	private void showMessage(uint unId)
	{
		m_unShownMessages = unId;
		ParserValues.addCondition("Message" + unId, true);
		m_akLines[0].pause();
	}

	public override void startEvent(string sEvent)
	{
		if (sEvent == "ResumeLine1") {
			removeMessageValues(1, 11);
			StartCoroutine(resumeLine(0));
		}
	}
	#endregion //MonoBehaviour
}
