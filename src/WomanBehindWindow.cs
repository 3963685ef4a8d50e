/*
 * Woman who paces behind a window between her spawn point and a second waypoint, and who can push
 * Jerrod off a ledge. FixedUpdate raises the ManAtWindow condition while she is inside the push
 * rect close to Jerrod. pushJerrod stops her pacing, plays the pull clip, blocks interaction and
 * runs jerrodFlyDown. That coroutine drops Jerrod at a growing speed and starts the game manager's
 * death sequence. Nothing in this class restarts her pacing afterwards.
 */
using UnityEngine;
using System.Collections;

public class WomanBehindWindow : NPC
{
    public Vector2 m_kSpawnpoint = new Vector2(0f, 0f);
    float m_fJerrodFallDownSpeed = 7f;

	/// <summary>
	/// A rect in HD pixels, tested against her HD position in FixedUpdate.
	/// </summary>
	Rect m_kPushJerrodRect = new Rect(590f, 409f, 150f, 120f);

	protected override void Awake()
	{
		base.Awake();

		m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);

		// define walking area 
		m_akWaypoints = new Vector2[2];
		m_akWaypoints[0] = m_kSpawnpoint;
		m_akWaypoints[1] = new Vector2(820f, 475f);

		m_kDynamicObjects.offsetZ(2.5f);
    
		StartCoroutine(moveAlongsideWindow());

		// The breathing clip is played only if her mesh has one.
		if (m_kAnimation.MeshNode.animation["BreathA"] != null)
			m_kAnimation.MeshNode.animation.Play("BreathA");
	}

	IEnumerator moveAlongsideWindow()
	{
		uint unWaypoint = 0;
		yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[unWaypoint]));

		// The integer Range excludes its maximum, so pauses last 2, 3 or 4 seconds.
		yield return new WaitForSeconds(Random.Range(2, 5));

		unWaypoint++;
		yield return StartCoroutine(m_kMovement.moveToHd(m_akWaypoints[unWaypoint]));
		yield return new WaitForSeconds(Random.Range(2, 5));

		StartCoroutine(moveAlongsideWindow());
	}

    public void pushJerrod()
    {
        // Stopping coroutines on both her and her movement component halts the pacing loop and any
        // walk in progress before the pull animation starts.
        StopAllCoroutines();
        m_kMovement.StopAllCoroutines();

        StartCoroutine(m_kMovement.lookAtPosition(m_kTransform.position + Vector3.back));

        m_kAnimation.start("PullFromLedge", true);
        GameData.preventInteraction(true);

        Jerrod kJerrod = m_kGameManager.Jerrod;
        kJerrod.stopMovement();

        StartCoroutine(jerrodFlyDown());
    }

	public override Rect footRect()
	{
		// no other character can walk in front of this one.
		return new Rect();
	}

    public override Rect collisionRect() { return new Rect(); }
    IEnumerator jerrodFlyDown()
    {
        Jerrod kJerrod = m_kGameManager.Jerrod;

        // Jerrod starts his fall clip 0.22 s after the push and begins to drop 1.1 s after that.
        yield return new WaitForSeconds(0.22f);
        kJerrod.Animation.start("FallFromLedge", true);

        yield return new WaitForSeconds(1.1f);

        // acceleration
        float fGravity = 0;
        

        while (true)
        {
            // The speed grows by 0.04 each frame. At 0.02 s per frame, the first step moves 0.14
            // units down along z, and after 50 frames the speed is 9 units per second.
            float fSpeed = ((m_fJerrodFallDownSpeed + fGravity) * Time.smoothDeltaTime) * -1;
            m_kGameManager.Jerrod.setPosition(m_kGameManager.Jerrod.getPosition() + new Vector3(0f, 0f, fSpeed) );

            // Once his HD y is below 0, the death sequence starts, and he keeps dropping at the
            // base speed until his HD y is below -400.
            if (m_kGameManager.Jerrod.getHdPosition().y < 0)
            {
                break;
            }

            fGravity += 0.04f;

            yield return null;
        }

        StartCoroutine( m_kGameManager.jerrodDies());

        while (true)
        {
            float fSpeed = (m_fJerrodFallDownSpeed * Time.smoothDeltaTime) * -1;
            m_kGameManager.Jerrod.setPosition(m_kGameManager.Jerrod.getPosition() + new Vector3(0f, 0f, fSpeed));

            if (m_kGameManager.Jerrod.getHdPosition().y < -400)
            {
                break;
            }

            yield return null;
        }

        yield return null;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (m_kPushJerrodRect.Contains(getHdPosition()) && Vector2.Distance( getHdPosition(), m_kGameManager.Jerrod.getHdPosition() ) < 35 )
        {
            // Only while Jerrod is alive. Messages are cleared and ManAtWindow is set on every
            // step he stays close; otherwise the condition is removed every step.
            if (! ParserValues.getCondition("JerrodDied"))
            {
                m_kGameManager.MessageHandler.clear();
                ParserValues.addCondition("ManAtWindow", true);
            }
        }
        else
        {
            ParserValues.removeCondition("ManAtWindow");
        }
    }
}
