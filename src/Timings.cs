using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game timers that run across levels: Brooklyn's gold rush, letter and ship, the ship's storm
/// and burning coal, the camp's grass and West America's man going back. They live as long as the
/// game, are paused and resumed with the game and are saved by index (see times).
/// </summary>
public static class Timings
{
    private static Timer ms_kGoldRushTimer = new Timer();
    private static Timer ms_kLetterTimer = new Timer();
    private static Timer ms_kShipTimer = new Timer();
    private static Timer ms_kStormTimer = new Timer();
    private static Timer ms_kBurningCoalTimer = new Timer();
    private static Timer ms_kGrassTimer = new Timer();
    private static Timer ms_kManGoBackTimer = new Timer();

    /// <summary>
    /// The index of a timer in this array is its key in a saved game, so new timers go at the end.
    /// </summary>
    private static Timer[] ms_akTimers =
    {
        ms_kGoldRushTimer,
        ms_kLetterTimer,
        ms_kShipTimer,
        ms_kStormTimer,
        ms_kBurningCoalTimer,
        ms_kGrassTimer,
        ms_kManGoBackTimer
    };

    public static Timer GoldRushTimer
    {
        get { return ms_kGoldRushTimer; }
    }

    public static Timer LetterTimer
    {
        get { return ms_kLetterTimer; }
    }

    public static Timer ShipTimer
    {
        get { return ms_kShipTimer; }
    }

    public static Timer StormTimer
    {
        get { return ms_kStormTimer; }
    }

    public static Timer BurningCoalTimer
    {
        get { return ms_kBurningCoalTimer; }
    }

    public static Timer GrassTimer
    {
        get { return ms_kGrassTimer; }
    }

    public static Timer ManGoBackTimer
    {
        get { return ms_kManGoBackTimer; }
    }

    /// <summary>
    /// Freezes every running timer while the game is paused.
    /// </summary>
    public static void pause()
    {
        for (int i = 0; i < ms_akTimers.Length; i++)
        {
            ms_akTimers[i].pause();
        }
    }

    public static void resume()
    {
        for (int i = 0; i < ms_akTimers.Length; i++)
        {
            ms_akTimers[i].resume();
        }
    }

    /// <summary>
    /// Stops every timer (new game, death, end, before a saved game is restored).
    /// </summary>
    public static void stop()
    {
        for (int i = 0; i < ms_akTimers.Length; i++)
        {
            ms_akTimers[i].stop();
        }
    }

    /// <summary>
    /// The elapsed seconds of every timer that is running or paused, by timer index. A stopped
    /// timer is left out, so it stays stopped when the game is loaded again.
    /// </summary>
    public static Dictionary<int, float> times()
    {
        Dictionary<int, float> afTimes = new Dictionary<int, float>();

        for (int i = 0; i < ms_akTimers.Length; i++)
        {
            if (ms_akTimers[i].IsRunning)
            {
                afTimes[i] = ms_akTimers[i].timeElapsedInSeconds();
            }
        }

        return afTimes;
    }

    /// <summary>
    /// Restores the times of a saved game: a listed timer runs on from its saved time (so the area
    /// scripts, which start only timers that are neither running nor paused, leave it alone), and
    /// every other timer is stopped at zero.
    /// </summary>
    public static void setTimes(Dictionary<int, float> afTimes)
    {
        for (int i = 0; i < ms_akTimers.Length; i++)
        {
            if (afTimes != null && afTimes.ContainsKey(i))
            {
                ms_akTimers[i].startFrom(afTimes[i]);
            }
            else
            {
                ms_akTimers[i].start();
                ms_akTimers[i].stop();
            }
        }
    }
}
