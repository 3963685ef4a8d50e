/*
 * Walks an NPC in an endless loop between a fixed HD point and its spawn point, hammering with
 * sound at the spawn point for 6 to 10 seconds. Speaking stops the loop and the sound. The loop
 * restarts once the message box closes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Blacksmith : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

	protected override void Awake()
    {
        base.Awake();

		// The array is built here rather than in a field initializer, so index 1 takes the
		// inspector-set m_kSpawnpoint.
		m_akWaypoints = new Vector2[] { new Vector2(1310, 430), m_kSpawnpoint }; 

		m_bConversationFromDistance = true;
		m_bCanSave = false;
		
		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		Tools.findGameObject<NPCSpawner>("NPCSpawner").NPCs.Add(0, this.gameObject);

        m_kAnimation.MeshNode.animation.Play("BreathA");

		StartCoroutine(moveAround());
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}

    IEnumerator moveAround()
    {
        yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[0]));
        yield return new WaitForSeconds(UnityEngine.Random.Range(1.0f, 3.0f));
        yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[1]));
		m_kGameManager.Sound.playSfx("HammerOnIron", .8f);
        yield return new WaitForSeconds(UnityEngine.Random.Range(6.0f, 10.0f));
		m_kGameManager.Sound.stop("HammerOnIron", .2f);
		yield return new WaitForSeconds(.2f);
        // The coroutine restarts itself, so the loop only ends through StopAllCoroutines.
        StartCoroutine(moveAround());
    }

	IEnumerator resumeWork()
	{
		while (m_kGameManager.MessageHandler.IsVisible)
			yield return new WaitForEndOfFrame();

		StartCoroutine(moveAround());
		yield return null;
	}

    public void startSpeaking()
    {
        // This stops moveAround wherever it is, whether mid-walk or mid-wait.
        StopAllCoroutines();
		m_kGameManager.Sound.stop("HammerOnIron", .2f);

        // resumeWork polls every frame until MessageHandler is hidden. It then starts a fresh
        // moveAround from the first waypoint.
        StartCoroutine(resumeWork());
    }
}
