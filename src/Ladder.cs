/*
 * Moves the player along z while climbing a ladder, using four rectangles that are compared
 * against m_kJerrodHdPosition. Entering the top start rectangle climbs down and entering the
 * bottom one climbs up. Each step changes z at a fixed rate until the player enters a stop
 * rectangle outside the matching start rectangle, which ends the climb and frees the ladder.
 * Ladders flagged with an end animation also play a climb-off clip near the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Ladder : ShiftObject
{
    /// <summary>
    /// Latch so the climb-off animation starts only once per climb; it is reset when the climb
    /// stops.
    /// </summary>
    private bool m_bStartedClimbFromLadder;
    private bool m_bHasEndAnimation;
    public void initialize(UnityEngine.Rect kStartTopRect, UnityEngine.Rect kStartBottomRect, UnityEngine.Rect kStopTopRect, UnityEngine.Rect kStopBottomRect, bool bHasEndAnimation)
    {
        m_kStartTopRect = kStartTopRect;
        m_kStartBottomRect = kStartBottomRect;
        m_kStopTopRect = kStopTopRect;
        m_kStopBottomRect = kStopBottomRect;
        m_bHasEndAnimation = bHasEndAnimation;
    }
    public override void Start()
    {
        base.Start();
    }
    public override void Update()
    {
        // Outside game state 0 the base update is skipped as well.
        if (m_kGameManager.Gamestate != 0)
        {
            return;
        }
        base.Update();
        DebugDraw.hdRectangle(m_kStartTopRect, PixelCheck.Orange, 0.1f);
        DebugDraw.hdRectangle(m_kStartBottomRect, PixelCheck.Orange, 0.1f);
        DebugDraw.hdRectangle(m_kStopTopRect, PixelCheck.DarkGreen, 0.1f);
        DebugDraw.hdRectangle(m_kStopBottomRect, PixelCheck.DarkGreen, 0.1f);
        if (m_bHasEndAnimation)
        {
            checkEndAnimation();
        }
    }
    protected override void checkStart()
    {
        // With mouse movement, a climb starts only when the ladder is active; with keyboard
        // movement, the player can start one by walking in.
        if (!m_bIsActive && !GameData.keyboardMovement())
        {
            return;
        }
        if (m_kStartTopRect.Contains(m_kJerrodHdPosition) && !m_bInUse)
        {
            // A keyboard player must have stopped walking before the climb starts, unless the
            // ladder is active.
            if (m_kJerrod.MovementKeyboard.walkDirection() == WalkDirection.None || m_bIsActive)
            {
                m_bInUse = true;
                startMoving(WalkDirection.Down, UnityEngine.Vector3.up);
                if (m_bHasEndAnimation)
                {
                    // Top entries with an end animation first play the climb-off clip backwards.
                    // Bottom entries always go straight to the climbing loop.
                    StartCoroutine(startClimbingAnimations());
                }
                else
                {
                    m_kJerrod.Animation.start("ClimbDownLadder", true);
                }
            }
        }
        else if (m_kStartBottomRect.Contains(m_kJerrodHdPosition) && !m_bInUse && (m_kJerrod.MovementKeyboard.walkDirection() == WalkDirection.None || m_bIsActive))
        {
            m_bInUse = true;
            startMoving(WalkDirection.Up, UnityEngine.Vector3.up);
            m_kJerrod.Animation.start("ClimpUpLadder", true);
        }
    }
    private IEnumerator startClimbingAnimations()
    {
        yield return StartCoroutine(m_kJerrod.Animation.startOnceBackwards("ClimbFromLadder"));
        // The direction is read after the reversed clip ends, so input during the clip decides
        // which loop plays.
        if (m_eWalkDirection == WalkDirection.Down)
        {
            m_kJerrod.Animation.start("ClimbDownLadder", true);
        }
        else
        {
            m_kJerrod.Animation.start("ClimpUpLadder", true);
        }
    }
    private void checkEndAnimation()
    {
        // Example: with the stop-top centre at (400, 100) and the player at (400, 220), the
        // distance is 120, under 150, so the clip starts if the player is not moving.
        if (UnityEngine.Vector2.Distance(m_kStopTopRect.center, m_kJerrodHdPosition) < 150f && !m_bStartedClimbFromLadder && m_eWalkDirection == WalkDirection.None)
        {
            m_kJerrod.Animation.start("ClimbFromLadder", false);
            m_bStartedClimbFromLadder = true;
        }
    }
    protected override void updateMoving()
    {
        // Excluding the start rectangle stops a climb from ending at once where start and stop
        // rectangles overlap.
        if ((m_kStopTopRect.Contains(m_kJerrodHdPosition) && !m_kStartTopRect.Contains(m_kJerrodHdPosition)) || (m_kStopBottomRect.Contains(m_kJerrodHdPosition) && !m_kStartBottomRect.Contains(m_kJerrodHdPosition)))
        {
            stopMoving();
            m_bStartedClimbFromLadder = false;
            m_bInUse = false;
            return;
        }
        UnityEngine.Vector3 realPosition = m_kJerrod.getRealPosition();
        float z = realPosition.z;
        // Down lowers z at 1.05 units per second and Up raises it.
        if (m_eWalkDirection == WalkDirection.Down)
        {
            // With a smoothDeltaTime of 0.02, each step moves 0.021 units.
            z = realPosition.z - 1.05f * UnityEngine.Time.smoothDeltaTime;
        }
        else if (m_eWalkDirection == WalkDirection.Up)
        {
            z = realPosition.z + 1.05f * UnityEngine.Time.smoothDeltaTime;
        }
        m_kJerrod.setPosition(new UnityEngine.Vector3(realPosition.x, realPosition.y, z));
    }
    private void inputUp()
    {
        // Pressing the current direction again pauses the climb and its animation; the other
        // direction resumes the animation and switches direction.
        if (m_eWalkDirection == WalkDirection.Up)
        {
            m_eWalkDirection = WalkDirection.None;
            m_kJerrod.Animation.stop();
        }
        else
        {
            m_kJerrod.Animation.resume();
            m_eWalkDirection = WalkDirection.Up;
        }
    }
    private void inputDown()
    {
        if (m_eWalkDirection == WalkDirection.Down)
        {
            m_eWalkDirection = WalkDirection.None;
            m_kJerrod.Animation.stop();
        }
        else
        {
            m_kJerrod.Animation.resume();
            m_eWalkDirection = WalkDirection.Down;
        }
    }
}
