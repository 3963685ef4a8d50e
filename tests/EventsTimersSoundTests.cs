/*
 * Each test drives the game through a GameHost from TestHost.start or TestHost.newGame, sending
 * clicks, keys, taps, typed text and waits, and checks the screen text each command returns. It
 * also checks game statics such as ParserValues conditions, Timings.GoldRushTimer and
 * GameData.points. Because that state lives in statics, every test starts its own host. The sound
 * checks read private fields by reflection: the GameObject's m_akComponents list for the sound
 * object and Sound's m_akSource list.
 */
using UnityEngine;
using Xunit;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Scene events, Brooklyn's gold-rush timer, the score and the sound through the host, on the
/// shipped level 1 (Brooklyn) and its data.
/// </summary>
public class EventsTimersSoundTests
{
    /// <summary>
    /// These are matched as whole lines of the text a command returns, so a text anywhere on screen
    /// counts.
    /// </summary>
    private const string ms_sGulls = "label: Gulls cry over the harbor.";
    private const string ms_sGoldRush = "label: We interrupt this game for a very important announcement:";

    [Fact]
    public void TheOneShotEventRowOfLevelOneShowsItsTextOnceAndItsEventReachesTheScene()
    {
        GameHost kHost = TestHost.start();
        kHost.command("click Start new game");

        string sArrival = kHost.command("key Space");

        // The text shows in the answer to this key, and the Pause/Message state shows the message
        // box holds the game.
        Assert.Contains(ms_sGulls, sArrival);
        Assert.Contains("Pause/Message", sArrival);
        // The row's event "Scene1" reached Scene.startEvent, which removes the row's condition.
        Assert.False(ParserValues.getCondition("Scene1"));
        // With the condition gone, ten more seconds bring no second showing, and the game is back
        // in Running.
        string sLater = kHost.command("wait 10");
        Assert.DoesNotContain(ms_sGulls, sLater);
        Assert.Contains("Running/None", sLater);
    }

    [Fact]
    public void EventRowsWaitWhileTheMenuPausesTheGame()
    {
        GameHost kHost = TestHost.newGame();
        kHost.command("click inventory_options");

        // Setting the condition by hand arms the row again while the menu is open; it must only
        // fire once Resume unpauses the game.
        ParserValues.addCondition("Scene1");
        Assert.DoesNotContain(ms_sGulls, kHost.command("wait 2"));

        Assert.Contains(ms_sGulls, kHost.command("click Resume game"));
    }

    [Fact]
    public void TheGoldRushIsAnnouncedInBrooklynAfterEighteenMinutes()
    {
        GameHost kHost = TestHost.newGame();

        // 1060 waited seconds stay short of the 1080 of eighteen minutes; the next 20 bring the
        // waiting to 1080.
        Assert.DoesNotContain(ms_sGoldRush, kHost.command("wait 1060"));

        string sAnnouncement = kHost.command("wait 20");
        Assert.Contains(ms_sGoldRush, sAnnouncement);
        Assert.Contains("label: Property values in town are dropping. Ticket prices for passages to California are rising dramatically.", sAnnouncement);
        Assert.True(ParserValues.getCondition("GoldRush"));
    }

    [Fact]
    public void TheGoldRushTimerStandsStillWhileTheMenuOrTheItemInspectorPausesTheGame()
    {
        GameHost kHost = TestHost.newGame();

        kHost.command("click inventory_options");
        // 1100 seconds in the menu would pass the 1080 mark if the timer ran, so a missing
        // announcement after resuming shows it stood still.
        kHost.command("wait 1100");
        kHost.command("click Resume game");
        Assert.DoesNotContain(ms_sGoldRush, kHost.command("wait 20"));

        // The house key in the inventory strip opens the item inspector.
        kHost.command("tap 441 1030");
        Assert.DoesNotContain(ms_sGoldRush, kHost.command("wait 1100"));
        kHost.command("tap 200 500");
        // Over 2200 paused seconds in all, under a minute counted means only the running waits and
        // the start-up reached the timer.
        Assert.True(Timings.GoldRushTimer.timeElapsedInSeconds() < 60f);
    }

    [Fact]
    public void TheGoldRushTimerGoesOnInTheNextBrooklynLevel()
    {
        GameHost kHost = TestHost.newGame();
        float fLeaving = Timings.GoldRushTimer.timeElapsedInSeconds();
        // A tap at the right edge sends the hero to the exit; six seconds are enough for level 2
        // to load.
        kHost.command("tap 1910 200");
        kHost.command("wait 6");
        Assert.Equal(2, Application.loadedLevel);
        float fArrival = Timings.GoldRushTimer.timeElapsedInSeconds();

        // Level 2's Brooklyn does not start it again, and it runs on once the hero is in.
        kHost.command("wait 1");
        // A larger value at arrival shows the time was kept, not reset; more than 0.9 seconds
        // added over a one-second wait shows it runs again.
        Assert.True(fArrival > fLeaving && Timings.GoldRushTimer.timeElapsedInSeconds() > fArrival + 0.9f);
    }

    [Fact]
    public void AnExitColourWithoutALevelLeavesTheTimersRunning()
    {
        GameHost kHost = TestHost.newGame();
        float fBefore = Timings.GoldRushTimer.timeElapsedInSeconds();

        // The floor's colour is no exit colour.
        Tools.findGameObject<GameManager>("GameManager").changeScene(PixelCheck.White);
        kHost.command("wait 2");

        Assert.Equal(1, Application.loadedLevel);
        // Two waited seconds against a 1.5 second margin show the timer kept counting after the
        // failed scene change.
        Assert.True(Timings.GoldRushTimer.timeElapsedInSeconds() > fBefore + 1.5f);
    }

    [Fact]
    public void ASavedGameKeepsTheGoldRushTimer()
    {
        GameHost kHost = TestHost.newGame();
        // The save is made about 600 seconds into the game; the 300 seconds after it are undone by
        // the load.
        kHost.command("wait 600");
        kHost.command("click inventory_options");
        kHost.command("click Save Game");
        kHost.command("click - empty -");
        kHost.command("click Save");
        kHost.command("type Timer");
        kHost.command("click Save");
        kHost.command("click Resume game");
        kHost.command("wait 300");

        kHost.command("click inventory_options");
        kHost.command("click Load Game");
        // The slot button's text holds more than the typed name, so slotText finds the full label
        // to click.
        kHost.command("click " + slotText(kHost, "Timer"));
        kHost.command("click Load");

        // Back at about 610 seconds: without the load it would come in 170 seconds, from zero in 1080.
        Assert.DoesNotContain(ms_sGoldRush, kHost.command("wait 440"));
        Assert.Contains(ms_sGoldRush, kHost.command("wait 40"));
    }

    [Fact]
    public void ATextRowWithPointsAddsThemOnceAndTheInventoryStripShowsThem()
    {
        GameHost kHost = TestHost.newGame();
        InputParser kParser = Tools.findGameObject<GameManager>("GameManager").ParserInput;

        // The input a typed "take shell" hands to the parser; level 1 has no shell to touch.
        kParser.parse("take shell");
        string sFirst = kHost.command("wait 0.1");

        Assert.Contains("label: You pick up a pretty shell from the cobbles and keep it as a lucky charm.", sFirst);
        Assert.Contains("label: 2 of 250", sFirst);
        Assert.Contains(clip("Sound/SFX/GetPoints"), playingClips());
        kHost.command("wait 3");
        // The same row run a second time must add nothing: the total stays at 2 and the strip
        // still shows it.
        kParser.parse("take shell");
        kHost.command("wait 3");
        Assert.Equal(2, GameData.points());
        Assert.Contains("label: 2 of 250", kHost.screenLines());
    }

    [Fact]
    public void VoiceAndMusicPlayTheirClipsAndTheMenuPausesTheMusicUntilResume()
    {
        GameHost kHost = TestHost.start();
        kHost.command("click Start new game");
        kHost.command("key Space");
        Assert.Contains(clip("Sound/Voices/1_50"), playingClips());
        kHost.command("wait 8");
        AudioClip kMusic = clip("Sound/Music/Wind_Harbor");
        Assert.Contains(kMusic, playingClips());

        kHost.command("click inventory_options");
        kHost.command("wait 5");
        Assert.DoesNotContain(kMusic, playingClips());

        kHost.command("click Resume game");
        Assert.Contains(kMusic, playingClips());
    }

    [Fact]
    public void AFadeOutStopsItsSoundWhileAnotherEndsAndNoEndedSoundKeepsItsSource()
    {
        GameHost kHost = TestHost.newGame();
        Sound kSound = Tools.findGameObject<GameManager>("GameManager").Sound;
        // The private list of sources Sound keeps is read so it can be compared with the
        // components left on the object.
        List<AudioSource> akSources = (List<AudioSource>)typeof(Sound).GetField("m_akSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kSound);

        // The bell's two-second clip ends and leaves the list while the coach fades out.
        kSound.playSfx("Bell");
        kSound.playSfx("Coach", true, 1f);
        kSound.stop("Coach", 3f);
        // Five seconds cover both the bell's two-second clip and the three-second fade of the
        // coach.
        kHost.command("wait 5");

        Assert.DoesNotContain(clip("Sound/SFX/Coach"), playingClips());
        // Only the listed sources and the voice source stay on the sound object.
        List<Component> akComponents = (List<Component>)typeof(GameObject).GetField("m_akComponents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("Sound"));
        Assert.Equal(akSources.Count + 1, akComponents.FindAll(kComponent => kComponent is AudioSource).Count);
    }

    /// <summary>
    /// The clip the stand-in's Resources gives for that path (the same object Sound loads).
    /// </summary>
    private static AudioClip clip(string sPath)
    {
        return (AudioClip)Resources.Load(sPath, typeof(AudioClip));
    }

    /// <summary>
    /// The clips of the Sound object's audio sources that are playing.
    /// </summary>
    private static List<AudioClip> playingClips()
    {
        FieldInfo kComponents = typeof(GameObject).GetField("m_akComponents", BindingFlags.NonPublic | BindingFlags.Instance);
        List<AudioClip> akClips = new List<AudioClip>();
        foreach (Component kComponent in (List<Component>)kComponents.GetValue(GameObject.Find("Sound")))
        {
            AudioSource kSource = kComponent as AudioSource;
            // Only sources with isPlaying count, so a paused or ended source drops out; this is
            // how the menu's pause of the music shows.
            if (kSource != null && kSource.isPlaying)
            {
                akClips.Add(kSource.clip);
            }
        }
        return akClips;
    }

    private static string slotText(GameHost kHost, string sName)
    {
        foreach (string sLine in kHost.screenLines())
        {
            // The space after the name keeps a longer slot name that begins with the same text
            // from matching; without a match the bare name is returned.
            if (sLine.StartsWith("selectiongrid: " + sName + " "))
            {
                return sLine.Substring("selectiongrid: ".Length);
            }
        }
        return sName;
    }
}
