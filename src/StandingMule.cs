/*
 * Mule that stands at its spawn point and drinks at random intervals. Its FixedUpdate only draws
 * debug markers for its position, foot rect and hover rect.
 */
using UnityEngine;
using System.Collections;

public class StandingMule : Animal
{
    protected override void Awake()
    {
        base.Awake();
        m_kAnimation.initialize(m_kMovement, "Mule_Stand", "Mule_Walk" );
    }

    protected override void FixedUpdate()
    {
        DebugDraw.point(Calculator.UnityToPixel(getPosition()), PixelCheck.Orange);
        DebugDraw.rectangle(footRect(), PixelCheck.DarkGreen);
        DebugDraw.rectangle(hoverRect(), PixelCheck.Pink);
    }

    protected override void spawn()
    {
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
        StartCoroutine( drinking() );
    }

    IEnumerator drinking()
    {
        // Waits 2 to 12 seconds, plays the drinking clip once and resumes the previous clip, then
        // starts a fresh copy of this coroutine, so the cycle repeats indefinitely.
        yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 12f));
        yield return StartCoroutine(m_kAnimation.startOnceAndResume("Mule_Drinking") );
        StartCoroutine( drinking() );
    }
}
