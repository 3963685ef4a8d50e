using UnityEngine;
using Xunit;

/// <summary>
/// Command-line play through the host as a player, after choosing "Command-line" in the Options:
/// typed commands answered from the level's text, F3, a yes/no question, the arrow keys, the exits,
/// the AGI inventory list and info bar, "sgload"; and the rules they rest on (the Options control
/// list, a verb typed in capitals).
/// </summary>
public class CommandLineTests
{
    /// <summary>
    /// The title menu's Options: the control list set to "Command-line" and OK, then a new game up to
    /// the hero standing in level 1 (a key on the tutorial page, a key for the first message).
    /// </summary>
    public static GameHost commandLineGame()
    {
        GameHost kHost = TestHost.start();
        kHost.command("click Options");
        kHost.command("click Point&Click");
        kHost.command("click Command-line");
        kHost.command("click Ok");
        kHost.command("click Start new game");
        kHost.command("key Space");
        kHost.command("key Space");
        kHost.command("wait 3");
        return kHost;
    }

    [Fact]
    public void TheOptionsControlListSwitchesToCommandLineOnOkShowsItAgainAndSwitchesBack()
    {
        GameHost kHost = TestHost.start();
        kHost.command("click Options");
        kHost.command("click Point&Click");
        kHost.command("click Command-line");
        kHost.command("click Cancel");
        Assert.False(GameData.keyboardMovement());

        kHost.command("click Options");
        kHost.command("click Point&Click");
        kHost.command("click Command-line");
        kHost.command("click Ok");
        Assert.True(GameData.keyboardMovement());

        // Reopened, the list shows the mode in use, so OK alone keeps it.
        Assert.Contains("button: Command-line", kHost.command("click Options"));
        kHost.command("click Ok");
        Assert.True(GameData.keyboardMovement());

        kHost.command("click Options");
        kHost.command("click Command-line");
        kHost.command("click Point&Click");
        kHost.command("click Ok");
        Assert.False(GameData.keyboardMovement());
    }

    [Fact]
    public void ALetterOpensTheInputLineAndLookLookAtAndTakeAreAnsweredInTheMessageBox()
    {
        GameHost kHost = commandLineGame();

        Assert.Contains("textfield: l", kHost.command("type l"));
        Assert.Equal(PauseState.Parser, gameManager().PauseState);
        kHost.command("type ook");
        Assert.Contains("label: You stand at the harbor of Brooklyn. Ships rock at the pier, and the street leads east into town.", kHost.command("key Return"));
        Assert.True(Tools.findGameObject<MessageBox>("MessageBox").isVisible());
        kHost.command("key Space");
        Assert.False(Tools.findGameObject<MessageBox>("MessageBox").isVisible());
        Assert.Equal(GameState.Running, gameManager().Gamestate);

        kHost.command("type look at ship");
        Assert.Contains("label: A tall sailing ship is moored at the pier. Sailors carry crates aboard.", kHost.command("key Return"));
        kHost.command("key Space");

        // The info bar, not the touch bar, shows the points out of 250.
        Assert.Contains("label: POINTS: 0 of 250", kHost.screenLines());
        Assert.DoesNotContain("label: 0 of 250", kHost.screenLines());
        kHost.command("type take shell");
        string sShell = kHost.command("key Return");
        Assert.Contains("label: You pick up a pretty shell from the cobbles and keep it as a lucky charm.", sShell);
        Assert.Contains("label: POINTS: 2 of 250", sShell);
    }

    [Fact]
    public void AVerbTypedWithCapitalsIsUnderstood()
    {
        GameHost kHost = commandLineGame();
        kHost.command("type Look at SHIP");
        Assert.Contains("label: A tall sailing ship is moored at the pier. Sailors carry crates aboard.", kHost.command("key Return"));
    }

    [Fact]
    public void InputTheTextDoesNotKnowIsNotUnderstood()
    {
        GameHost kHost = commandLineGame();
        kHost.command("type dance");
        Assert.Contains("label: \"dance\" Is not understood.", kHost.command("key Return"));
    }

    [Fact]
    public void F3BringsBackThePreviousCommand()
    {
        GameHost kHost = commandLineGame();
        kHost.command("type look at ship");
        kHost.command("key Return");
        kHost.command("key Space");

        Assert.Contains("textfield: look at ship", kHost.command("key F3"));
        Assert.Contains("label: A tall sailing ship is moored at the pier. Sailors carry crates aboard.", kHost.command("key Return"));
    }

    [Fact]
    public void AYesNoQuestionAndAChoiceTakeTheTypedAnswer()
    {
        GameHost kHost = commandLineGame();
        kHost.command("type sgload 3");
        kHost.command("key Return");
        kHost.command("type buy ticket");
        kHost.command("key Return");

        // Level 3's ticket row asks through Scene3's "AskForTicket": yes or no, then the routes.
        Assert.Contains("label: yes or no?:", kHost.command("key Space"));
        kHost.command("type yes");
        Assert.Contains("label: \"By which route? Across Panama or around Cape Horn?\"", kHost.command("key Return"));
        Assert.Contains("label: Panama or Cape Horn:", kHost.command("key Space"));
        kHost.command("type panama");
        Assert.Contains("label: \"The Panama route costs 900 dollars.\"", kHost.command("key Return"));
    }

    [Fact]
    public void TheArrowKeysWalkTheHeroUntilAWallStopsHim()
    {
        GameHost kHost = commandLineGame();
        Vector2 kStart = hero();

        // Level 1's floor ends at HD y 520, under the harbour wall.
        kHost.command("key UpArrow");
        kHost.command("wait 5");
        Assert.True(hero().y > 450 && hero().y < 520 && hero().x == kStart.x, "stopped under the wall: " + hero());
        float fStopped = hero().y;
        kHost.command("wait 1");
        Assert.Equal(fStopped, hero().y);

        kHost.command("key LeftArrow");
        kHost.command("wait 1");
        Assert.True(hero().x < kStart.x - 100, "walks left: " + hero());
    }

    [Fact]
    public void WalkingIntoTheYellowExitTakesHimToLevelTwo()
    {
        GameHost kHost = commandLineGame();
        kHost.command("key RightArrow");
        for (int i = 0; i < 20 && Application.loadedLevel == 1; i++)
        {
            kHost.command("wait 0.5");
        }
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(hero().x < 300, "he comes in at the left: " + hero());
    }

    [Fact]
    public void TabOpensTheAgiInventoryListAndClosesIt()
    {
        GameHost kHost = commandLineGame();
        string sList = kHost.command("key Tab");
        Assert.Contains("label: You are carrying:", sList);
        Assert.Contains("label: Money$15", sList);
        Assert.Equal(PauseState.AgiInventory, gameManager().PauseState);

        kHost.command("key Tab");
        Assert.DoesNotContain("label: You are carrying:", kHost.screenLines());
        Assert.Equal(GameState.Running, gameManager().Gamestate);
    }

    [Fact]
    public void SgloadLoadsTheLevel()
    {
        GameHost kHost = commandLineGame();
        kHost.command("type sgload 3");
        kHost.command("key Return");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(GameState.Running, gameManager().Gamestate);
    }

    private static GameManager gameManager()
    {
        return Tools.findGameObject<GameManager>("GameManager");
    }

    private static Vector2 hero()
    {
        Vector2 kHd = Calculator.UnityToHd(gameManager().Jerrod.getPosition());
        return new Vector2(Mathf.RoundToInt(kHd.x), Mathf.RoundToInt(kHd.y));
    }
}
