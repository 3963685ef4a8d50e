/*
 * Hides its renderer in an Awake that skips base.Awake. Its startShoveling pauses first and then
 * runs, each for 8.584 seconds, so its cycle is the opposite phase of Coal1's.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Coal2 : NPC
{
	public Vector2 m_kSpawnpoint = new Vector2(0,0);

    protected override void Awake()
    {
		gameObject.renderer.enabled = false;
	}

	IEnumerator startShoveling()
    {
		m_kAnimation.ForcePause = true;
		yield return new WaitForSeconds(8.584f);
		m_kAnimation.ForcePause = false;
		yield return new WaitForSeconds(8.584f);
		StartCoroutine(startShoveling());
	}

	protected override void FixedUpdate()
    {
		base.FixedUpdate();
	}

    public override Rect footRect()
    {
        // The height is cut to 20% and centred on the position's pixel y.
        Rect kFoot = Calculator.CharacterFootRect(getPosition(), m_kTransform.localScale.x);
		kFoot.height *= 0.2f;
		kFoot.y = Calculator.UnityToPixel(getPosition()).y - kFoot.height * 0.5f;

		return kFoot;
	}

    public override Rect collisionRect()
    {
        return new Rect();
    }
}
