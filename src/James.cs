/*
 * Sets up a character registered as an expert. In the DIAG_TEST_2 level it just faces up and skips
 * the rest of the setup. Otherwise it is placed at its spawn point. If HoleVisible holds, it
 * breathes and faces a fixed point; if not, it faces left, picks for gold and starts pickSound.
 * noticeJerrod and lookToJerrod both stop the sound loop, go idle and turn toward Jerrod.
 * startPickingAgain walks back and restarts picking and sound.
 */
using UnityEngine;
using System.Collections;

public class James : NPC
{	
	public Vector2 m_kSpawnpoint = new Vector2(0,0);
    private Jerrod m_kJerrod;
	
	protected override void Awake() 
	{		
        base.Awake();
        
        m_bCanSave = false;
        Tools.addNpc((int)EXPERTS.JAMES, gameObject);
            
        if (Application.loadedLevel == (int)SCENES.DIAG_TEST_2)                    
        {
            Tools.lookUp(m_kTransform);
            return;
        }

        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		m_kJerrod = m_kGameManager.Jerrod;
		
		if (ParserValues.getCondition("HoleVisible"))
		{
			m_kAnimation.start("BreathA", true);
			m_kAnimation.MeshNode.animation.Play("BreathA");
			Tools.lookAtPosition(m_kTransform, Calculator.HdPixelToUnity(new Vector2(800f, 550f)));	
		}
		else
		{
			Tools.lookLeft(m_kTransform);
			m_kAnimation.start("PickForGold", true);
			m_kAnimation.MeshNode.animation.Play("PickForGold");
			
			// Started by name so that StopCoroutine("pickSound") can stop it later; Unity's string
			// overload does not stop a coroutine started from an IEnumerator.
			StartCoroutine("pickSound");	
		}		
	}
	
	private IEnumerator pickSound()
	{
		yield return new WaitForSeconds(0.6f);
		m_kGameManager.Sound.playSfx("Picking", false, 0.35f);
		
		yield return new WaitForSeconds(0.9f);
		m_kGameManager.Sound.playSfx("Picking", false, 0.35f);
		
		yield return new WaitForSeconds(0.7f);
		StartCoroutine("pickSound");
	}

	public void noticeJerrod()
	{
		StopCoroutine("pickSound");
		m_kAnimation.startIdleAnimation();
		StartCoroutine(m_kMovement.startLookAt(m_kJerrod.getPosition()));	
	}
	
	public void lookToJerrod()
	{
		StopCoroutine("pickSound");
		m_kAnimation.startIdleAnimation();
		StartCoroutine(m_kMovement.startLookAt(m_kJerrod.getPosition()));	
	}

	public IEnumerator startPickingAgain()
	{		
		yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));
		yield return StartCoroutine(m_kMovement.startLookAt(m_kTransform.position + Vector3.left));
		m_kAnimation.start("PickForGold", true);
		
		
		StartCoroutine("pickSound");	
	}
	
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
