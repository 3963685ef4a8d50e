/*
 * Sets up the beach cutscene: Awake marks a cutscene, blocks interaction and turns Jerrod to face
 * left, and Update does nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Cutscene Beach - Intro-Class
/// </summary>
public class IntroScene94 : Scene 
{
	private Jerrod m_kJerrod;
	
	public IntroScene94()
    {        
    }

    protected override void Awake()
    {
		base.Awake();

		m_kJerrod = m_kGameManager.Jerrod;
        GameData.cutScene(true);
        GameData.preventInteraction(true);


        Tools.lookLeft(m_kJerrod.Transform);
	}

	protected override void Update()
    {	
		
	}

    private IEnumerator moveAgainstLantern()
    {
        // Starts SwingVine with false as the second flag, while the other scenes pass true for
        // their loops.
        m_kJerrod.Animation.start("SwingVine", false);

        Vector3 kTargetPosition = Calculator.HdPixelToUnity(new Vector2(750, 200));

        kTargetPosition = Calculator.HdPixelToUnity(new Vector2(600, 275));

        yield return null;
    }
}
