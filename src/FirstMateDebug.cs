/*
 * Once spawn is called, moves a character back and forth along a line, alternating between 8.5
 * units left and 8.5 units right of where it stands. m_bReached records which way the next leg
 * goes and flips after each leg.
 */
using UnityEngine;
using System.Collections;

public class FirstMateDebug : NPC
{
	bool m_bReached = false;
	
	/// spawn position (HD Pixel)
	private Vector2 m_kSpawnpoint = new Vector2(0,0);

	    protected override void Awake() 
	    {
            base.Awake();
	    }

        protected override void FixedUpdate()
        {
        }

        /// public: spawn aktiv
        public override void spawn()
        {
            StartCoroutine(moveAlongSide());
        }
       
		private IEnumerator moveAlongSide(){
			Vector3 kTargetPoint;		
			if(m_bReached)
			    kTargetPoint = new Vector3(m_kTransform.position.x+8.5f, m_kTransform.position.y, m_kTransform.position.z);
			else
				kTargetPoint = new Vector3(m_kTransform.position.x-8.5f, m_kTransform.position.y, m_kTransform.position.z);
			
			yield return StartCoroutine(m_kMovement.moveTo(kTargetPoint));
			
			m_bReached = !m_bReached;
			
			// Restarts itself after each leg, so the pacing goes on until its coroutines are
			// stopped.
			StartCoroutine(moveAlongSide());
		}		
}
