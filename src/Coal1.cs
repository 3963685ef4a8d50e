/*
 * Hides its renderer in an Awake that skips base.Awake. startShoveling alternates 8.584 seconds of
 * running animation with 8.584 seconds of forced pause, restarting itself each cycle. footRect is
 * a thin strip around the position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Coal1 : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

    protected override void Awake()
    {
        gameObject.renderer.enabled = false;
	}
	
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
	}

    IEnumerator startShoveling()
    {
		yield return new WaitForSeconds(8.584f);
		m_kAnimation.ForcePause = true;
		yield return new WaitForSeconds(8.584f);
		m_kAnimation.ForcePause = false;
		StartCoroutine(startShoveling());
	}

    public override Rect footRect()
    {
        Rect kFoot = Calculator.CharacterFootRect(getPosition(), m_kTransform.localScale.x);
		kFoot.height *= 0.2f;
		// Example: a foot rect 50 high becomes 10 high and is centred on the position's pixel y,
		// spanning y-5 to y+5.
		kFoot.y = Calculator.UnityToPixel(getPosition()).y - kFoot.height * 0.5f;

		return kFoot;
	}

    public override Rect collisionRect()
    {
        return new Rect();
    }
}
