/*
 * Each test resets what it reads before checking it. Conditions and items live in the static
 * ParserValues store and are read back through a Conditions subclass. The exit colours need
 * TestHost.start before PixelCheck and Database are used. The Timer runs on Engine.run after
 * Engine.reset.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The rules of the project's own classes that the jobs rest on: the condition store as the text
/// rows see it, the mask colours against the database, the game-time stopwatch.
/// </summary>
public class ProjectClassesTests
{
    /// <summary>
    /// Conditions.removeIrregularIds is how every text row is filtered by its condition column.
    /// </summary>
    private class RowFilter : Conditions
    {
        /// <summary>
        /// Builds one fake text row for each condition string, keyed and named by its index, and
        /// returns the indices that removeIrregularIds keeps. So a result of "0", "2" means the
        /// first and third conditions held.
        /// </summary>
        public List<string> kept(params string[] asConditions)
        {
            List<string> asIds = new List<string>();
            Dictionary<string, string[]> akBlocks = new Dictionary<string, string[]>();
            for (int i = 0; i < asConditions.Length; i++)
            {
                // The 21 columns with the condition at index 13 match the column order of the text
                // header in SlipsTests, where Conditions is the fourteenth field.
                string[] asRow = new string[21];
                asRow[13] = asConditions[i];
                akBlocks[i.ToString()] = asRow;
                asIds.Add(i.ToString());
            }
            removeIrregularIds(asIds, akBlocks);
            return asIds;
        }
    }

    [Fact]
    public void AreaConditionsAreSeenByTheTextRowsAndOutliveTheLevelWhileItemsAreHeldOnce()
    {
        ParserValues.initialize();
        // Clearing both the level and the area conditions keeps conditions left over from other
        // tests out of the filter.
        ParserValues.clearConditions();
        ParserValues.clearCity();
        ParserValues.addCityCondition("GoldRush");
        ParserValues.addCondition("DoorOpen");

        // With GoldRush and DoorOpen both set, row 0 passes, the negation in row 1 fails, and the
        // && row 2 passes.
        Assert.Equal(new List<string> { "0", "2" }, new RowFilter().kept("GoldRush", "!GoldRush", "GoldRush && DoorOpen"));
        // removeConditions drops DoorOpen, a level condition, but keeps GoldRush, which was added
        // with addCityCondition.
        ParserValues.removeConditions();
        Assert.True(ParserValues.getCondition("GoldRush"));
        Assert.False(ParserValues.getCondition("DoorOpen"));
        Assert.Equal(new List<string> { "0" }, new RowFilter().kept("GoldRush", "DoorOpen"));
        ParserValues.removeCityCondition("GoldRush");
        Assert.Equal(new List<string> { "1" }, new RowFilter().kept("GoldRush", "!GoldRush"));

        // Two adds followed by one remove leave no Rope, so the item is held once, not counted per
        // add.
        ParserValues.addItem("Rope");
        ParserValues.addItem("Rope");
        ParserValues.removeItem("Rope");
        Assert.DoesNotContain("Rope", ParserValues.Items);
    }

    [Fact]
    public void AMaskPixelNearAnExitColourFindsThatExitsAreaInTheDatabase()
    {
        TestHost.start();
        // A pixel a few steps off the mask's yellow (250, 255, 12) must still resolve to
        // PixelCheck.Yellow.
        Color kPixel = new Color(250 / 255f, 1f, 12 / 255f);
        Assert.Equal(PixelCheck.Yellow, PixelCheck.GetSceneColor(kPixel));
        Assert.True(PixelCheck.IsSceneColor(kPixel));
        Assert.False(PixelCheck.IsSceneColor(PixelCheck.White));

        // Level 1's yellow exit: the right edge, rows 0 to 130 of the mask.
        List<string> asRow = new Database().collisionColor(kPixel, 1);
        Assert.Equal("470", asRow[Defines.Database.ColorScene.PositionX]);
        Assert.Equal("131", asRow[Defines.Database.ColorScene.Height]);
        Assert.Equal("1", asRow[Defines.Database.ColorScene.LeftRight]);
        // Pink has no exit row in level 1, so the lookup yields an empty list.
        Assert.Empty(new Database().collisionColor(PixelCheck.Pink, 1));
    }

    [Fact]
    public void TheTimerCountsGameTimeButNotWhilePausedAndKeepsItWhenStopped()
    {
        // The timeline runs 1 s, is paused for 2 s, then runs 1 s, giving 2 s. After stop, one
        // more second adds nothing and the value can still be read.
        Engine.reset();
        Timer kTimer = new Timer();
        kTimer.start();
        Engine.run(1f);
        kTimer.pause();
        Engine.run(2f);
        kTimer.resume();
        Engine.run(1f);
        Assert.Equal(2f, kTimer.timeElapsedInSeconds(), 1);
        kTimer.stop();
        Engine.run(1f);
        Assert.False(kTimer.IsRunning);
        Assert.Equal(2f, kTimer.timeElapsedInSeconds(), 1);
    }
}
