/*
 * Adds the "Storm" city condition before the base Awake runs. It then enters cutscene mode, blocks
 * interaction, and places the hero at HD (850,430) facing down. ringBell only yields one frame.
 */
using UnityEngine;
using System.Collections;

public class OuttakeScene44 : Scene
{
    private Jerrod m_kJerrod = null;
	
	public OuttakeScene44() : base()
	{
	}

    protected override void Awake()
    {
		ParserValues.addCityCondition("Storm");
        base.Awake();
		GameData.cutScene(true);
		GameData.preventInteraction(true);
        m_kJerrod = m_kGameManager.Jerrod;
        m_kJerrod.setPosition(Calculator.HdPixelToUnity(new Vector2(850, 430)));
		Tools.lookDown(m_kJerrod.Transform);
    }
	
    private IEnumerator ringBell()
    {
		yield return null;
    }
}
