/*
 * Runs the base setup and then places the character at its public spawn point.
 */
using UnityEngine;

public class Jake : NPC
{
	/// spawn position (HD Pixel)
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

	protected override void Awake() 
	{
        base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
