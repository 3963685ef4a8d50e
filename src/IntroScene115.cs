/*
 * Plays the fireplace intro. Jerrod starts left of the screen at HD (-200, 490), walks four
 * awaited waypoints to the fire, then plays the fire-making idle loop.
 */
using UnityEngine;
using System.Collections;

public class IntroScene115 : Scene 
{
	public bool m_bMakingFireIdle;
	public bool m_bAlmostHitMe;
	
	private Jerrod m_kJerrod;

	public IntroScene115()
    {        
    }
    
    protected override void Awake()
    {
		base.Awake();
		
		m_kJerrod = m_kGameManager.Jerrod;
		GameData.cutScene (true);
        GameData.preventInteraction(true);
		
		m_kGameManager.Jerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(-200, 490)));
		StartCoroutine(moveToFireplace());
	}

	protected override void Update()
    {	
		
	}

	private IEnumerator moveToFireplace()
	{					
		Vector3 kTargetPosition = Calculator.HdPixelToUnity(new Vector2(400, 490));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		kTargetPosition = Calculator.HdPixelToUnity(new Vector2(550, 585));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		kTargetPosition = Calculator.HdPixelToUnity(new Vector2(570, 600));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		kTargetPosition = Calculator.HdPixelToUnity(new Vector2(650, 600));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.getPosition() + Vector3.back));
		yield return new WaitForSeconds(0.3f);
		
		m_kJerrod.Animation.start("Intro_MakingFire_Idle", true);
		
		// Stays here while m_bMakingFireIdle is true; nothing in this class clears it.
		while(m_bMakingFireIdle)
		{
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(5.25f);
		// Not awaited; the fixed 3 s wait below paces the jump instead.
		StartCoroutine(m_kJerrod.Animation.startOnceAndResume("Intro_MakingFire_Jumping"));
		
		yield return new WaitForSeconds(3.0f);
		
		// When set, he talks for 10 s before leaving.
		if(m_bAlmostHitMe)
		{
			m_kJerrod.Animation.start("Talking", true);
			yield return new WaitForSeconds(10);
		}
		
		// Halts coroutines running on the animation component before walking resumes.
		m_kJerrod.Animation.StopAllCoroutines();
		
		m_kJerrod.Animation.startWalkingAnimation();
		m_kJerrod.Movement.Speed = 6.0f;
		
		kTargetPosition = Calculator.HdPixelToUnity(new Vector2(710, 600));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		kTargetPosition = Calculator.HdPixelToUnity(new Vector2(1300, 500));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		// The last waypoint lies past x 1920, to the right of the HD frame, so he walks out of
		// view.
		kTargetPosition = Calculator.HdPixelToUnity(new Vector2(2200, 525));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
	}
}
