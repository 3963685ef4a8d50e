using UnityEngine;

/// <summary>
/// Stopwatch on game time (Time.time). start begins again from zero; pause and resume freeze and
/// continue it, and time spent paused does not count; stop ends it and keeps the elapsed time
/// readable. A paused timer still counts as running: it was started and not stopped, so code that
/// starts a timer only when it is not running (Camp, Scene11) does not restart a paused one.
/// </summary>
public class Timer
{
    /// <summary>
    /// Seconds counted before the current running stretch began.
    /// </summary>
    private float m_fElapsedSeconds = 0.0f;

    /// <summary>
    /// Time.time at the start of the current running stretch.
    /// </summary>
    private float m_fStartTime = 0.0f;

    private bool m_bIsRunning = false;
    private bool m_bIsPaused = false;

    public Timer()
    {
    }

    /// <summary>
    /// Starts from zero, also when the timer is running or paused.
    /// </summary>
    public void start()
    {
        startFrom(0.0f);
    }

    /// <summary>
    /// Starts running as if fSeconds had already passed; Timings uses it to restore a saved timer.
    /// </summary>
    public void startFrom(float fSeconds)
    {
        m_fElapsedSeconds = fSeconds;
        m_fStartTime = Time.time;
        m_bIsRunning = true;
        m_bIsPaused = false;
    }

    /// <summary>
    /// Ends the timer; the time counted so far stays readable until the next start.
    /// </summary>
    public void stop()
    {
        m_fElapsedSeconds = timeElapsedInSeconds();
        m_bIsRunning = false;
        m_bIsPaused = false;
    }

    /// <summary>
    /// Freezes a running timer. Does nothing when it is stopped or already paused.
    /// </summary>
    public void pause()
    {
        if (!m_bIsRunning || m_bIsPaused)
        {
            return;
        }

        m_fElapsedSeconds = timeElapsedInSeconds();
        m_bIsPaused = true;
    }

    /// <summary>
    /// Continues a paused timer. Does nothing when it is stopped or not paused.
    /// </summary>
    public void resume()
    {
        if (!m_bIsRunning || !m_bIsPaused)
        {
            return;
        }

        m_fStartTime = Time.time;
        m_bIsPaused = false;
    }

    public bool IsRunning
    {
        get { return m_bIsRunning; }
    }

    public bool IsPaused
    {
        get { return m_bIsPaused; }
    }

    public float timeElapsedInSeconds()
    {
        if (m_bIsRunning && !m_bIsPaused)
        {
            return m_fElapsedSeconds + (Time.time - m_fStartTime);
        }

        return m_fElapsedSeconds;
    }

    public float timeElapsedInMinutes()
    {
        return timeElapsedInSeconds() / 60.0f;
    }

    public float timeElapsedInMilliseconds()
    {
        return timeElapsedInSeconds() * 1000.0f;
    }
}
