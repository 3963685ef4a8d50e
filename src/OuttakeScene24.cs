/*
 * Scripts a short cutscene. The hero starts at HD (1650,100), walks to (850,232), faces left and
 * rings the bell three times with waits of 2.5 s, 1.85 s and 1.95 s, about 6.3 s in all. The hero
 * then faces back, talks for 2.65 s and settles into BreathA.
 */
using UnityEngine;
using System.Collections;

public class OuttakeScene24 : Scene
{
    private Jerrod m_kJerrod = null;
	
	public OuttakeScene24()
	{
	}

    protected override void Awake()
    {
        base.Awake();
		
		m_kJerrod = m_kGameManager.Jerrod;
        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1650, 100)));
		
		StartCoroutine(ringBell());
    }
	
    private IEnumerator ringBell()
    {
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(850, 232)));
		yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.left));
		
        m_kGameManager.Jerrod.Animation.start("RingBell", false);
        yield return new WaitForSeconds(2.5f);
        m_kGameManager.Jerrod.Animation.start("RingBell", false);
        yield return new WaitForSeconds(1.85f);
        m_kGameManager.Jerrod.Animation.start("RingBell", false);
        yield return new WaitForSeconds(1.95f);
		
		yield return StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.back));
		
        m_kJerrod.Animation.start("Talking", true);
        yield return new WaitForSeconds(2.65f);
        m_kJerrod.Animation.start("BreathA", true);
    }
}
