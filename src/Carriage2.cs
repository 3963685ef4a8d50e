/*
 * Drives the large carriage named DrivingMan2 from a random spawn point near a screen edge, with a
 * looping Coach sound, and kills Jerrod if he stands in the strip at its front. It uses the
 * LargeCarriage rects and offsets of 3.5 × scale. moveOutOfScene drives it further out, then die
 * fades the sound, clears it from NPCSpawner, starts its scene timer, removes its condition and
 * destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Carriage2 : NPC
{
    bool m_bHittedJerrod = false;

	protected override void Awake()
    {
        base.Awake();

		m_bCanTalk = false;
		m_bConversationFromDistance = true;

        // Scene index 76 uses a faster carriage.
        if (Application.loadedLevel == 76)
            m_kMovement.Speed = 16.0f;
        else
            m_kMovement.Speed = 5.0f;

		m_kAnimation.initialize(m_kMovement, m_bIsFemale);
		// Setting the name here makes the "DrivingMan2" lookup in spawn, the timer and the
		// condition removed in die all use this name.
		m_sName = "DrivingMan2";
		gameObject.name = m_sName;

        m_kGameManager.Sound.playSfx("Coach", true, 1.0f);
	}

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (overrunJerrod())
            m_kGameManager.Jerrod.startDieByCarriage(m_kTransform.position.x);
	}

	/// <summary>
	/// Returns true at most once per carriage, because the first hit sets m_bHittedJerrod.
	/// </summary>
	bool overrunJerrod()
    {
		if (m_bHittedJerrod || isOutOfScreen())
			return false;

		Vector2 kJerrodPosition = Calculator.UnityToPixel(m_kGameManager.Jerrod.getPosition());
        Rect kRect = Calculator.LargeCarriageFootRect(getPosition(), m_kTransform.localScale.x);

		float fX = 0;
		// A y rotation of 180 or less puts the strip at the right edge. Example: a width of 300
		// gives fX = 240, so the strip spans x+240 to x+300.
		if (m_kTransform.eulerAngles.y <= 180)
			fX = kRect.width - (kRect.width * 0.2f);
            

		// The strip is 20% of the foot width and 90% of its height, starting 5% below the foot
		// rect's top.
		kRect = new Rect(kRect.x + fX, kRect.y + (kRect.height * 0.05f), kRect.width * 0.2f, kRect.height * 0.9f);
		DebugDraw.rectangle(kRect, Color.red);
		
		if (kRect.Contains(kJerrodPosition))
		{
			m_bHittedJerrod = true;

			return true;
		}

		return false;
	}

    public override void spawn()
    {
        // The int Range excludes its upper bound, so the index is 0 to Length-1.
        m_nSpawnedIndex = UnityEngine.Random.Range(0, m_akSpawnPoints.Length);
		Vector2 kPosition = m_akSpawnPoints[m_nSpawnedIndex];
		
        m_kTransform.position = Calculator.HdPixelToUnity(kPosition);

		DynamicObjects kDOs = Tools.findGameObject<DynamicObjects>("DrivingMan2");
		kDOs.updateScale();
		
        // Spawn points at or beyond ±5 units are pushed a further 3.5 × scale outward before
        // moveIntoScene runs.
        if (m_kTransform.position.x <= -5)
            Tools.addPositionX(m_kTransform, -(3.5f * m_kTransform.localScale.x));
        else if(m_kTransform.position.x >= 5)
            Tools.addPositionX(m_kTransform, 3.5f * m_kTransform.localScale.x);

		StartCoroutine(moveIntoScene());
	}
	
	/// <summary>
	/// Both arguments are ignored, and the spawn point is picked at random.
	/// </summary>
	public override void spawn(int nIndex, bool bCanLeaveAtSpawnedPoint)
	{ 
        spawn();
    }

	public override bool canTalk()
    {
		return false;
    }

    protected override IEnumerator moveOutOfScene()
    {
        Vector3 kTargetPosition;

        // Beyond ±5.5 units the carriage drives 3.5 × scale further out. Otherwise it stays in
        // place and dies once the move finishes.
        if (m_kTransform.position.x >= 5.5f)
            kTargetPosition = new Vector3(m_kTransform.position.x + 3.5f * m_kTransform.localScale.x, m_kTransform.position.y, getPosition().z);
        else if (m_kTransform.position.x <= -5.5f)
            kTargetPosition = new Vector3(m_kTransform.position.x - 3.5f * m_kTransform.localScale.x, m_kTransform.position.y, getPosition().z);
        else
            kTargetPosition = m_kTransform.position;

        m_bLeaving = true;
        yield return StartCoroutine(m_kMovement.moveTo(kTargetPosition));
        
        die();
    }

    public override Rect collisionRect()
    {
        return new Rect();
    }
	
	public override Rect footRect()
    {
		if (isOutOfScreen())
			return new Rect();
		
        return Calculator.LargeCarriageFootRect(getPosition(), m_kTransform.localScale.x);
	}
	
    public override Rect hoverRect()
    {
        return Calculator.LargeCarriageRect(getPosition(), m_kTransform.localScale.x);
	}

    public override void die()
    {
        m_kGameManager.Sound.stop("Coach", 2.0f);
        m_kGameManager.NPCSpawner.clear(this.gameObject);
        m_kGameManager.m_kScene.startTimer(m_sName);
        ParserValues.removeCondition(m_sName);
        Destroy(this.gameObject);
    }
}
