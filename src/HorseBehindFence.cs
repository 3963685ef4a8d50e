/*
 * A horse variant whose spawn places it at its spawn point, offsets it by -3 in depth and starts
 * its moving coroutine.
 */
using UnityEngine;

public class HorseBehindFence : Horse
{	
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();        
    }
	
	protected override void spawn()
	{
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        m_kDynamicObjects.offsetZ(-3);
		StartCoroutine(moving());
	}
}
