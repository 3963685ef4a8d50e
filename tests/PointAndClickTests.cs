using UnityEngine;
using Xunit;

/// <summary>
/// Point-and-click play through the host as a player: tap to walk, hold for the verbs, the exits,
/// the inventory strip and its options button; and the rules they rest on (A* around a wall of the
/// mask, the spawn point on the matching exit area).
/// </summary>
public class PointAndClickTests
{
    [Fact]
    public void ATapWalksAroundTheWallAndATapOnTheWallStopsOnTheNearestFreeTile()
    {
        GameHost kHost = TestHost.newGame();

        // Level 1's mask has a pillar (HD x 1120-1203, y 120-519) between the hero at (750, 100)
        // and the tap; the straight line would cross it at y 250-280.
        kHost.command("tap 1500 400");
        for (int i = 0; i < 60; i++)
        {
            kHost.run(0.1f);
            Vector2 kHero = hero();
            Assert.False(kHero.x > 1130 && kHero.x < 1193 && kHero.y > 120, "the hero passes below the pillar: " + kHero);
        }
        Assert.True(Vector2.Distance(new Vector2(1500, 400), hero()) < 20, "the hero stops at the tap: " + hero());

        // A tap in the middle of the pillar walks to the first free tile beside it.
        kHost.command("tap 1160 300");
        kHost.command("wait 3");
        Assert.True(Vector2.Distance(new Vector2(1160, 300), hero()) < 60, "the hero stops beside the pillar: " + hero());
        Assert.True(PixelCheck.IsWhite(Tools.collisionColor(hero(), gameManager().m_kCollisionMask)), "on the floor: " + hero());
    }

    [Fact]
    public void HoldingOnAnObjectLooksAtItWithTheAnswerOfTheLevelTextAndItsPointsOnce()
    {
        GameHost kHost = TestHost.newGame();

        // Held and let go on the preselected icon: the caption names the ship, then its text row.
        string sShip = kHost.command("touch 1500 800 0.5");
        Assert.Contains("label: Ship", sShip);
        Assert.Contains("label: A tall sailing ship is moored at the pier. Sailors carry crates aboard.", sShip);
        kHost.command("wait 3");

        // Slid onto the Look icon left of the finger: crates that the text has no row for.
        Assert.Contains("label: You see nothing important here now.", kHost.command("touch 1160 300 0.5 1110 300"));
        kHost.command("wait 3");

        Assert.Contains("label: A fat gull eyes you from a mooring post, hoping for bread.", kHost.command("touch 470 850 0.5"));
        Assert.Equal(1, GameData.points());
        kHost.command("wait 3");
        Assert.Contains("label: A fat gull eyes you from a mooring post, hoping for bread.", kHost.command("touch 470 850 0.5"));
        Assert.Equal(1, GameData.points());
        Assert.Equal(new Vector2(750, 100), hero());
    }

    [Fact]
    public void ATapOnTheExitColourLeadsToTheNeighbouringLevelAtTheMatchingSpotAndBack()
    {
        GameHost kHost = TestHost.newGame();

        kHost.command("tap 1910 400");
        runUntilLevel(kHost, 2);
        kHost.command("wait 0.5");
        Assert.Equal(new Vector2(20, 402), hero());

        kHost.command("tap 5 400");
        runUntilLevel(kHost, 1);
        Assert.True(hero().x > 1900 && Mathf.Abs(hero().y - 402) < 2, "at the right edge, same height: " + hero());
    }

    [Fact]
    public void UsingTheDoorAndDroppingTheKeyOnItAreAnsweredByTheLevelText()
    {
        GameHost kHost = TestHost.newGame();
        kHost.command("tap 1910 400");
        runUntilLevel(kHost, 2);
        kHost.command("wait 2");
        kHost.command("tap 1910 400");
        runUntilLevel(kHost, 4);
        kHost.command("wait 0.5");

        // The door's own action is Use: Scene4.use parses "open door".
        Assert.Contains("label: The door is locked.", kHost.command("touch 1175 450 0.5"));
        kHost.command("wait 3");
        // The house key dragged from the strip onto the door: Scene4.useItemWith parses "unlock door".
        Assert.Contains("label: You turn the house key in the lock.", kHost.command("touch 441 1030 0.4 1175 450"));
        Assert.Equal(1, GameData.points());
    }

    [Fact]
    public void TheSpawnPointKeepsTheHerosPlaceAcrossTheMatchingExitArea()
    {
        TestHost.newGame();
        // Level 2's yellow area (collision x 0, top 131, 9 x 131) leads to level 1's (x 470, same
        // rows); the hero comes in at the same height, pushed past the right edge; heights
        // nearer the ends than 10 % of the area are held at 10 %.
        GameData.PreviousScene = 2;
        SceneSpawner kSpawner = new SceneSpawner();

        Vector2 kSpawn = Calculator.UnityToHd(kSpawner.spawnPosition(PixelCheck.Yellow, Calculator.CollisionToUnity(new Vector2(4, 100))));
        Assert.True(kSpawn.x >= 1920, "past the right edge: " + kSpawn);
        Assert.True(Mathf.Abs(kSpawn.y - 400) < 2, "at the same height: " + kSpawn);

        kSpawn = Calculator.UnityToHd(kSpawner.spawnPosition(PixelCheck.Yellow, Calculator.CollisionToUnity(new Vector2(4, 2))));
        Assert.True(Mathf.Abs(kSpawn.y - 4 * 13.1f) < 2, "10 % above the bottom of the area: " + kSpawn);
    }

    [Fact]
    public void TheInventoryStripShowsTheItemsOpensTheInspectorTakesADropAndOpensTheMenu()
    {
        GameHost kHost = TestHost.newGame();
        Assert.Contains("label: $15", kHost.screenLines());
        Assert.True(drawn("206") && drawn("202"), "the icons of cash and the house key");

        string sInspector = kHost.command("tap 441 1030");
        Assert.Contains("label: This is the key to my residence, 10 Front Street.", sInspector);
        Assert.True(drawn("big_202"), "the big picture of the key");
        Assert.Equal(PauseState.ItemInspector, gameManager().PauseState);
        kHost.command("tap 200 500");
        Assert.Equal(GameState.Running, gameManager().Gamestate);
        Assert.DoesNotContain("label: This is the key to my residence, 10 Front Street.", kHost.screenLines());

        // The key held, dragged onto the ship and let go: Scene1 has no use for the pair, the key
        // goes back into its slot and the hero stays.
        kHost.command("touch 441 1030 0.4 1500 800");
        Assert.False(gameManager().Inventory.item(0).isGrabbed);
        Assert.True(drawn("202"), "the key is back in the strip");
        Assert.Equal(new Vector2(750, 100), hero());

        Assert.Contains("button: Resume game", kHost.command("click inventory_options"));
        Assert.Equal(PauseState.Menu, gameManager().PauseState);
        kHost.command("click Resume game");
        Assert.Equal(GameState.Running, gameManager().Gamestate);
        Assert.DoesNotContain("button: Resume game", kHost.screenLines());
    }

    /// <summary>
    /// The hero's walk into a level blocks the controls until he arrives; a scene change or a load
    /// that stops the walk first gives them back.
    /// </summary>
    [Fact]
    public void StoppingTheWalkIntoALevelGivesTheControlsBack()
    {
        GameHost kHost = TestHost.newGame();
        Jerrod kJerrod = gameManager().Jerrod;
        kJerrod.Movement.preventInteractionWhileMoving();
        gameManager().StartCoroutine(kJerrod.Movement.moveTo(Calculator.HdPixelToUnity(new Vector2(750, 400))));
        kHost.command("wait 0.5");

        kJerrod.stopMovement();

        Assert.False(GameData.preventInteraction());
        kHost.command("tap 1500 400");
        kHost.command("wait 6");
        Assert.True(Vector2.Distance(new Vector2(1500, 400), hero()) < 20, "the hero walks to the tap: " + hero());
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

    private static void runUntilLevel(GameHost kHost, int nLevel)
    {
        for (int i = 0; i < 200 && Application.loadedLevel != nLevel; i++)
        {
            kHost.run(0.1f);
        }
        Assert.Equal(nLevel, Application.loadedLevel);
    }

    private static bool drawn(string sTexture)
    {
        return GuiHost.Drawn.Exists(k => k.Kind == "Texture" && k.TextureName == sTexture);
    }
}
