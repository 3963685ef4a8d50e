/*
 * Plays the binoculars cutscene with a Jerrod assigned to this scene instead of the game
 * manager's. Awake initializes him with collision, path movement and a new scene changer, sizes
 * him to the scene's character bounds, then walks him to the railing. There he either plays the
 * binocular animation backwards and talks, or falls.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Cutscene lookthrough Binoculars - Class
/// </summary>
public class IntroScene44 : Scene
{
    public Jerrod m_kJerrod;
    public bool m_bJerrodDontJump;

    public IntroScene44()
    {        
    }
    
    protected override void Awake()
    {
		base.Awake();
		
        GameData.cutScene(true);
        GameData.preventInteraction(true);
		
		m_kJerrod.initialize(new Collision(m_kGameManager.CollisionMask),
		                      m_kGameManager,
		                      m_kGameManager.AStarMouseMovement,
		                      new SceneChanger());

		// Uses the character size bounds from Scene, so he scales like other characters in this
		// scene.
		m_kJerrod.DynamicObjects.changeSize(m_fCharacterMinSize, m_fCharacterMaxSize);

        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(810, 754)));
        Tools.lookRight(m_kJerrod.Transform);
		
		StartCoroutine(moveOverRailing());
	}

	protected override void Update()
    {	
		
	}
	
	private IEnumerator moveOverRailing()
	{
		Vector3 kTargetPosition = Calculator.HdPixelToUnity(new Vector2(1250, 754));
		yield return StartCoroutine(m_kJerrod.Movement.moveTo(kTargetPosition));
		
		m_kJerrod.Animation.start("Intro_LookThroughBinoculars", true);

        if (m_bJerrodDontJump)
        {
            yield return new WaitForSeconds(5.0f);

            Debug.Log("Start Backwards");
            // Negative speeds play the clip backwards, first at normal rate, then 1.5 times
            // faster.
            m_kJerrod.Animation.speedFor(-1f, "Intro_LookThroughBinoculars");

            yield return new WaitForSeconds(0.75f);

            m_kJerrod.Animation.speedFor(-1.5f, "Intro_LookThroughBinoculars");

            yield return new WaitForSeconds(3.0f);

            StartCoroutine(m_kJerrod.Movement.lookAtPosition(m_kJerrod.transform.position + Vector3.back));
            m_kJerrod.Animation.start("Talking", true);

            yield return new WaitForSeconds(2.5f);

            m_kJerrod.Animation.start("BreathA", true);

            // Ends here so the falling branch below never runs.
            yield break;
        }

        // Crossfades at 90% of the clip length; e.g. a 4 s clip switches after 3.6 s.
        yield return new WaitForSeconds(m_kJerrod.Animation.time("Intro_LookThroughBinoculars") * 0.9f);
        m_kJerrod.Animation.MeshNode.animation.CrossFade("Intro_Falling");
		
		yield return new WaitForSeconds(1.5f);

        DynamicObjects kDynamicObject = (DynamicObjects)m_kJerrod.gameObject.GetComponent(typeof(DynamicObjects));

        yield return new WaitForSeconds(0.2f);

        yield return null;
	}
	
	private IEnumerator moveJerrodDown()
	{
		// Loops without end, lowering z by 8 units/s, so it only stops when its coroutine is
		// stopped or its object is destroyed.
		while(true)
		{			
			float fSpeed = 8.0f * Time.smoothDeltaTime;
			m_kJerrod.Transform.position = new Vector3(
				m_kJerrod.transform.position.x,				
				m_kJerrod.transform.position.y,
				m_kJerrod.transform.position.z - fSpeed);
			
			yield return null;
		}
	}
}
