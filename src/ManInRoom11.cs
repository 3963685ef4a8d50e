/*
 * Places an NPC at its HD-pixel spawn point, clears the parser condition named after it and starts
 * the breathing idle clip.
 */
using UnityEngine;
using DigitalRuby.SoundManagerNamespace;

public class ManInRoom11 : NPC {
	
	public Vector2 m_kSpawnpoint = new Vector2(0, 0);
	
	protected override void Awake() {
		base.Awake();
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		ParserValues.removeCondition(m_sName);
		m_kAnimation.MeshNode.animation.Play("BreathA");
	}
	
	protected override void FixedUpdate () {
		base.FixedUpdate();
	}
}
