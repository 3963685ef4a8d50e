/*
 * Plays the crash-into-the-lantern cutscene. Awake marks a cutscene and blocks interaction, then
 * uses the two inspector flags to choose one of three outcomes: hide Jerrod, walk him to a stop
 * before the lantern and talk, or play the lantern-hit animation while he slides left.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Crashing into Lantern Cutscene-Class
/// </summary>
public class IntroScene1 : Scene
{
	public bool m_bJerrodStopRunning;
    public bool m_bJerrodMissing;

    private Jerrod m_kJerrod;

    public IntroScene1()
    {        
    }
    
    protected override void Awake()
    {
		base.Awake();
		       
        m_kJerrod = m_kGameManager.Jerrod;
        GameData.cutScene(true);
        GameData.preventInteraction(true);

        if (m_bJerrodMissing)
        {
            m_kJerrod.hide();
        }
        else
        {
            // Both moving variants start from HD (1010, 155) facing left.
            m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(1010, 155)));
            Tools.lookLeft(m_kJerrod.Transform);

            if (m_bJerrodStopRunning)
            {
                StartCoroutine(moveInFrontOfLantern());
            }
            else
            {
                StartCoroutine(moveAgainstLantern());
            }
        }
	}

    private IEnumerator moveInFrontOfLantern()
    {
        yield return new WaitForSeconds(2.0f);

        m_kJerrod.movementSpeed(12.0f);
        m_kJerrod.Animation.start("Walking", true);

        yield return new WaitForSeconds(0.1f);

        // Awaited, so the idle animation only starts once he reaches x 570.
        yield return StartCoroutine(
            m_kJerrod.Movement.moveToHd(new Vector2(570, 155)));

        m_kJerrod.Animation.startIdleAnimation();

        yield return new WaitForSeconds(1.0f);

        yield return StartCoroutine(
            m_kJerrod.Movement.lookAtPosition(Calculator.HdPixelToUnity(new Vector2(570, 50))));

        m_kJerrod.Animation.start("Talking", true);

        yield return new WaitForSeconds(3.5f);

        m_kJerrod.Animation.startIdleAnimation();
    }

    protected override void Update()
    {

    }

    private IEnumerator moveAgainstLantern()
    {
        yield return new WaitForSeconds(3.0f);

        m_kJerrod.Animation.start("Intro_HitLantern", true);

        // Not awaited, so the slide runs alongside the hit animation after this coroutine ends.
        StartCoroutine(moveLeft());

        yield return null;
    }

    private IEnumerator moveLeft()
    {
        float fSpeed = m_kJerrod.Movement.Speed;
        float fMoved = 0.0f;

        while (fMoved <= 2.1f)
        {
            // Moves at half the movement speed; e.g. with Speed 6 that is 3 units/s, so covering
            // more than 2.1 units takes about 0.7 s.
            fSpeed = m_kJerrod.Movement.Speed * 0.5f * Time.smoothDeltaTime;

            m_kJerrod.Transform.position = new Vector3(m_kJerrod.Transform.position.x - fSpeed,
                m_kJerrod.Transform.position.y, m_kJerrod.Transform.position.z);

            fMoved += fSpeed;

            yield return null;
        }

        yield return null;
    }


}
