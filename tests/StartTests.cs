/*
 * Runs the start sequence step by step, the same steps TestHost.newGame takes, checking each
 * stage. It checks the title level and its menu, level 1 after the tutorial key, and the hero
 * starting below the screen and walking in. It also checks the starting money and items.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameGoesFromTheTitleMenuToLevelOneWithTheHeroWalkingIn()
    {
        GameHost kHost = TestHost.start();
        Assert.Equal(245, Application.loadedLevel);
        Assert.Contains("button: Start new game", kHost.screenLines());

        kHost.command("click Start new game");
        string sAfterKey = kHost.command("key Space");

        Assert.Equal(1, Application.loadedLevel);
        GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
        Vector2 kHero = Calculator.UnityToHd(kGameManager.Jerrod.getPosition());
        Assert.True(kHero.y < 0, "the hero starts below the screen: " + kHero);
        // Eight seconds is the same wait newGame uses for the walk to reach (750, 100).
        kHost.command("wait 8");
        Assert.True(Vector2.Distance(new Vector2(750, 100), Calculator.UnityToHd(kGameManager.Jerrod.getPosition())) < 1, "the hero stops at his start point");
        Assert.Equal(15, GameData.money());
        Assert.True(new ItemHandler().hasItem(0) && new ItemHandler().hasItem(1));
    }
}
