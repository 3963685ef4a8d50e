/*
 * Animates a bird whose behaviour is driven entirely by ParserValues conditions. On each fixed
 * step, if the window is open and Jerrod is outside JerrodAtWindowRect, the bird either flies in
 * to the cage (when not yet visible) or, once BirdDeliver is set, flies back out. Both coroutines
 * set their guard condition before their first yield, so each branch starts once rather than on
 * every step. The bird can be hovered only while visible and used only while caged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BirdRoom12 : Animal
{
    /// <summary>
    /// These are HD pixel waypoints. The bird passes the window point in both directions, and the
    /// cage point is where it perches.
    /// </summary>
    Vector2 m_kWindowPoint = new Vector2(980, 720);
    Vector2 m_kCagePoint = new Vector2(750, 700);

	protected override void Awake()
    {
        base.Awake();

        m_kAnimation.initialize(m_kMovement, "BirdStand", "BirdFly");
        m_kMovement.Speed = 10;
    }

    protected override void FixedUpdate()
    {
        if (ParserValues.getCondition("Window12Open") 
            && !Defines.Scene12.JerrodAtWindowRect.Contains(m_kGameManager.Jerrod.getHdPosition()) 
            && !ParserValues.getCondition("BirdVisible") 
            && !ParserValues.getCondition("BirdDelivering"))
        {
            StartCoroutine(flyIntoCage());
        }
        else if (ParserValues.getCondition("Window12Open")
            && ParserValues.getCondition("BirdDeliver")
            && !ParserValues.getCondition("BirdDelivering")
            && !Defines.Scene12.JerrodAtWindowRect.Contains(m_kGameManager.Jerrod.getHdPosition()))
        {
            StartCoroutine(flyOut());
        }

        DebugDraw.rectangle(footRect(), PixelCheck.DarkGreen);
	}

    protected override void spawn()
    {
        m_kTransform.position = Calculator.HdPixelToUnity(m_kSpawnpoint);
    }

    /// <summary>
    /// BirdVisible is added before the first yield. This makes FixedUpdate's first branch false on
    /// the next step, so no second flight starts.
    /// </summary>
    public IEnumerator flyIntoCage()
    {
        ParserValues.addCondition("BirdVisible");
        ParserValues.addCondition("BirdFlyToCage");
        yield return StartCoroutine(m_kMovement.moveToHd(m_kWindowPoint));
        yield return StartCoroutine(m_kMovement.moveToHd(m_kCagePoint));
        ParserValues.addCondition("BirdInsideCage");
        ParserValues.removeCondition("BirdFlyToCage");
    }

    public IEnumerator flyOut()
    {
        ParserValues.addCondition("BirdFlyOut");
        // BirdDelivering is set here, before any yield. It blocks both FixedUpdate branches for
        // the whole trip and for the five second wait.
        ParserValues.addCondition("BirdDelivering");
        ParserValues.removeCondition("BirdInsideCage");
        yield return StartCoroutine(m_kMovement.moveToHd(m_kWindowPoint));
        // The depth offset is reset before the leg back to the spawn point.
        m_kDynamicObjects.offsetZ(0);
        yield return StartCoroutine(m_kMovement.moveToHd(m_kSpawnpoint));
        ParserValues.removeCondition("BirdFlyOut");
        ParserValues.removeCondition("BirdVisible");
        ParserValues.removeCondition("FotoInCapsule");
        // Delivery completes five seconds after the bird is gone. Only then are BirdDeliver and
        // BirdDelivering cleared and the city-wide conditions set.
        yield return new WaitForSeconds(5);
        ParserValues.removeCondition("BirdDelivering");
        ParserValues.removeCondition("BirdDeliver");
        ParserValues.addCityCondition("BirdDelivered");
        ParserValues.addCityCondition("AerogramInCapsule");
    }

    /// <summary>
    /// Returning an empty Rect while hidden keeps the invisible bird from being hovered.
    /// </summary>
    public override Rect hoverRect()
    {
        if (!ParserValues.getCondition("BirdVisible"))
            return new Rect();

        return base.hoverRect();
    }

    public override bool isUsable()
    {
        // The bird is usable only while it sits in the cage and the aerogram item is not yet in
        // ParserValues.Items.
        if (ParserValues.getCondition("BirdInsideCage") && !ParserValues.Items.Contains(Defines.Items.Names[Defines.Items.AerogrammId]))
            return true;

        return false;
    }
}
