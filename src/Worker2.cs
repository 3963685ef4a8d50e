/*
 * Worker who hammers his way along a line. work moves him in ten steps toward m_kWaypoint's x and
 * ten steps back. Each step plays the hammering clip with four hammer sounds, followed by a short
 * shift. The coroutine then starts itself again. He is registered under key 1 in the NPC spawner
 * and cannot be talked to or saved.
 */
using UnityEngine;
using System.Collections;

public class Worker2 : NPC 
{
    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);
	/// <summary>
	/// Only its x is used: work divides the x distance from the spawn point into ten steps.
	/// </summary>
	private Vector2 m_kWaypoint = new Vector2(1120f, 810f);

    protected override void Awake()
    {
        base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
		m_bCanSave = false;
		m_bCanTalk = false;
		m_bConversationFromDistance = true;
		Tools.lookLeft(m_kTransform);
		m_kDynamicObjects.offsetZ(-8f);
        m_kMovement.Speed = 12f;

        m_akWaypoints = new Vector2[2];
		m_akWaypoints[0] = m_kSpawnpoint;
		m_akWaypoints[1] = new Vector2(1120f, 810f);

        NPCSpawner kSpawner = Tools.findGameObject<NPCSpawner>( "NPCSpawner");
        kSpawner.NPCs.Add(1, gameObject);

        StartCoroutine(work());

		m_kAnimation.MeshNode.animation.Play("HammeringLoop");
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    IEnumerator work()
    {
        // first walk right, then back left. 
        int nMove = 10;
        // Per step, a 0.25 s wait and then three 0.55 s gaps place the four sounds at 0.25, 0.8,
        // 1.35 and 1.9 s, before the move.
        while (nMove > 0)
        {
            m_kAnimation.start("HammeringLoop", true );

            yield return new WaitForSeconds(0.25f);
            m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			yield return new WaitForSeconds(0.55f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			yield return new WaitForSeconds(0.55f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			yield return new WaitForSeconds(0.55f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			m_kAnimation.start("HammeringGoBack", true);

			// Each step is measured from his current position, with y unchanged. Example: spawn x
			// 1020 and waypoint x 1120 give 10 HD pixels per step, or 100 after ten steps.
			Vector2 kTargetPoint = Calculator.UnityToHd(getRealPosition()) + new Vector2( (m_kWaypoint.x - m_kSpawnpoint.x) / 10, 0);
			yield return StartCoroutine(m_kMovement.moveWithoutAnimation(kTargetPoint));

            yield return null;

            nMove--;
        }

        nMove = 10;
        while (nMove > 0)
        {
            m_kAnimation.start("HammeringLoop", true);

			yield return new WaitForSeconds(0.25f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			yield return new WaitForSeconds(0.55f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			yield return new WaitForSeconds(0.55f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			yield return new WaitForSeconds(0.55f);
			m_kGameManager.Sound.playSfx("HammersOnWood_A", false, 0.25f);
			m_kAnimation.start("HammeringGoBack", true);

			// The same step is subtracted, walking him back toward the spawn x.
			Vector2 kTargetPoint = Calculator.UnityToHd(getRealPosition()) - new Vector2((m_kWaypoint.x - m_kSpawnpoint.x) / 10, 0);
			yield return StartCoroutine(m_kMovement.moveWithoutAnimation(kTargetPoint));

            yield return null;

            nMove--;
        }

        // Restarting the coroutine repeats the walk back and forth indefinitely.
        StartCoroutine(work());
    }
}
