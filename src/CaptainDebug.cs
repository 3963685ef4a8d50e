/*
 * Holds an NPC whose FixedUpdate does nothing and whose spawn is empty. moveAlongSide shuttles it
 * 6.75 units left, then 6.75 units right, indefinitely.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaptainDebug : NPC
{
	Vector2 m_kSpawnpoint = new Vector2(0, 0);

	bool m_bReached = false;
	
    protected override void Awake()
    {
        base.Awake();
	}
	
    protected override void FixedUpdate()
    {
	}
	
	public override void spawn(){}
	
	IEnumerator moveAlongSide()
    {
        Vector3 kTargetPoint;
		
        // m_bReached starts false, so the first leg goes left. The flag flips after every
        // completed leg.
        if (m_bReached)
			kTargetPoint = new Vector3(m_kTransform.position.x + 6.75f, m_kTransform.position.y, m_kTransform.position.z);
		else
			kTargetPoint = new Vector3(m_kTransform.position.x - 6.75f, m_kTransform.position.y, m_kTransform.position.z);
			
		yield return StartCoroutine(m_kMovement.moveTo(kTargetPoint));

		m_bReached = !m_bReached;
		
        StartCoroutine(moveAlongSide());
	}
}
