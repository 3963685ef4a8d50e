/*
 * Plays a cutscene with interaction blocked. The hero starts at HD (200,250) and walks to
 * (1260,325) at its current speed. At speed 6.5 it then walks up to (1260,430) and across to
 * (1450,430).
 */
using UnityEngine;
using System.Collections;

public class OuttakeScene79 : Scene
{
    private Jerrod m_kJerrod = null;
	
	public OuttakeScene79()
	{
	}

    protected override void Awake()
    {
        base.Awake();
		GameData.cutScene(true);
		GameData.preventInteraction(true);
		
		m_kJerrod = m_kGameManager.Jerrod;
        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(200, 250)));
		
		StartCoroutine(ringBell());
    }
	
    private IEnumerator ringBell()
    {
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1260, 325)));
		m_kJerrod.movementSpeed(6.5f);
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1260, 430)));
		yield return StartCoroutine(m_kJerrod.Movement.moveToHd(new Vector2(1450, 430)));
    }
}
