/*
 * Plays the menus as a player would, sending click, key, type, tap and wait commands to a GameHost
 * and checking either the drawn lines it returns or the game's statics in GameData, ParserValues
 * and Timings. Saving goes through saveInFirstSlot, and loading picks a slot by its drawn caption,
 * which caption looks up in GuiHost.Drawn. The load test resets the engine and starts a second
 * host on the same persistent data folder, so the save must come back from disk while the game's
 * statics carry over.
 */
using UnityEngine;
using Xunit;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// The menu jobs through the host as a player: options, credits, quit, save, load (also in a new
/// run on the same data folder), autosave, and the game over of level 11's "HangJerrod".
/// </summary>
public class MenuAndSaveTests
{
    [Fact]
    public void OptionsSwitchTheMenuToGermanOnOkAndBackWhileCancelKeepsTheLanguage()
    {
        GameHost kHost = TestHost.start();

        kHost.command("click Options");
        // Clicking the current language opens the list and clicking the other one picks it.
        // Nothing changes until Ok, so after Cancel the menu is still English.
        kHost.command("click English");
        kHost.command("click German");
        kHost.command("click Cancel");
        Assert.Contains("button: Options", kHost.screenLines());
        Assert.True(GameData.English);

        kHost.command("click Options");
        kHost.command("click English");
        kHost.command("click German");
        string sGerman = kHost.command("click Ok");
        Assert.Contains("button: Optionen", sGerman);
        Assert.Contains("button: Spiel laden", sGerman);

        // The menu is German now, so each click must name the German caption.
        kHost.command("click Optionen");
        kHost.command("click Deutsch");
        kHost.command("click Englisch");
        kHost.command("click Abbrechen");
        Assert.Contains("button: Optionen", kHost.screenLines());

        kHost.command("click Optionen");
        kHost.command("click Deutsch");
        kHost.command("click Englisch");
        Assert.Contains("button: Load Game", kHost.command("click Ok"));
        Assert.True(GameData.English);
    }

    [Fact]
    public void CreditsRollUpAndAKeyReturnsToTheMainMenu()
    {
        GameHost kHost = TestHost.start();

        Assert.Contains("label: Executive Producer", kHost.command("click Credits"));
        // GUI rects grow downward, so a smaller y after a second of waiting means the label has
        // rolled up.
        float fTop = labelRect("Executive Producer").y;
        kHost.command("wait 1");
        Assert.True(labelRect("Executive Producer").y < fTop, "the credits move up");

        Assert.Contains("button: Credits", kHost.command("key Space"));
    }

    [Fact]
    public void QuitGameAsksAndOnlyYesEndsTheProgram()
    {
        GameHost kHost = TestHost.start();

        Assert.Contains("label: Do you really want to leave the game?", kHost.command("click Quit game"));
        // No returns to the main menu, shown by its Credits button, without asking the host to
        // quit.
        Assert.Contains("button: Credits", kHost.command("click No"));
        Assert.False(kHost.QuitRequested);

        kHost.command("click Quit game");
        kHost.command("click Yes");
        Assert.True(kHost.QuitRequested);
    }

    [Fact]
    public void SaveGameWritesTheSlotFileAndTheSlotShowsNameAndDate()
    {
        GameHost kHost = TestHost.newGame();

        saveInFirstSlot(kHost, "Pier");

        // The first slot is saved as one file named 1 somewhere under the data folder. Single
        // fails if there is no such file or more than one.
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "1", SearchOption.AllDirectories));
        kHost.command("click Save Game");
        // The reopened Save menu shows the slot as the typed name followed by a date and time in
        // the form yyyy-MM-dd HH:mm.
        Assert.Contains(kHost.screenLines(), s => Regex.IsMatch(s, @"^selectiongrid: Pier \d{4}-\d\d-\d\d \d\d:\d\d"));
    }

    [Fact]
    public void AFileThatIsNoSlotInTheSavesFolderLeavesTheSaveAndLoadMenusWorking()
    {
        GameHost kHost = TestHost.newGame();
        string sSaves = Application.persistentDataPath + "/Gold Rush! Anniversary/Saves/";
        Directory.CreateDirectory(sSaves);
        // An empty file whose name is no slot, put into the saves folder before saving, must not
        // stop the Load menu from listing the real slot.
        File.WriteAllText(sSaves + "notes.txt", "");

        saveInFirstSlot(kHost, "Pier");
        kHost.command("click Load Game");

        Assert.Contains(kHost.screenLines(), s => s.StartsWith("selectiongrid: Pier "));
    }

    /// <summary>
    /// Every field of the saved game, saved in one run and loaded in a new run on the same data
    /// folder after a new game there has reset them. Scene values and NPCs stay empty: level 1's
    /// script saves no values and its NPC prefabs are placed level content.
    /// </summary>
    [Fact]
    public void LoadGameInANewRunRestoresEverySavedField()
    {
        GameHost kHost = TestHost.newGame();
        kHost.command("tap 900 300");
        kHost.command("wait 3");
        GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
        new ItemHandler().addItem(7, 1);
        new ItemHandler().addItem(34, 3);
        // Added to the new game's starting money, 27 gives the 42 checked after loading, which
        // puts that starting amount at 15.
        GameData.addMoney(27);
        // The points id is expected back as the only entry in GameData.AddedPointsIds.
        GameData.addPoints(4, "1_3");
        GameData.gold(5);
        ParserValues.addCondition("DoorOpen", true);
        ParserValues.addCondition("Draft", false);
        ParserValues.addCityCondition("GoldRush");
        Timings.StormTimer.start();
        GameData.Lit = Lit.Lantern;
        GameData.AmericanRiverEastCoordinate = 3;
        GameData.AmericanRiverSouthCoordinate = 4;
        GameData.AmericanRiverGoldFound = 2;
        // With WestJerrod set, the loaded hero must carry the name Defines.Jerrod.WestName.
        GameData.WestJerrod = true;
        Mule kMule = kGameManager.spawnMule("Mule1", Calculator.HdPixelToUnity(new Vector2(500, 200)));
        Mule kBarnMule = kGameManager.spawnMule("Mule2", Calculator.HdPixelToUnity(new Vector2(1200, 150)));
        // Half a second passes between spawning the mules and tying them. Their positions are read
        // after tying and must match both the loaded positions and the stored tie spots.
        kHost.command("wait 0.5");
        kMule.tieAtBar();
        kBarnMule.tieInBarn();
        GameData.MuleName = "Mule1";

        Vector3 kHero = kGameManager.Jerrod.getPosition();
        Vector3 kMulePosition = kMule.getPosition();
        Vector3 kBarnMulePosition = kBarnMule.getPosition();
        Dictionary<int, int> anItems = kGameManager.Inventory.getItems();
        // Copies are taken because the dictionary and the list are compared again after the second
        // run has changed them.
        Dictionary<string, bool> abConditions = new Dictionary<string, bool>(ParserValues.Conditions);
        List<string> asCityConditions = new List<string>(ParserValues.CityConditions);
        saveInFirstSlot(kHost, "Pier");
        // The timers are read after saving. After loading they may lie from 0.01 below to twice
        // GameHost.SettleSeconds above, which allows only for time passing during the reload.
        Dictionary<int, float> afTimes = Timings.times();
        // A new process starts with the Brooklyn hero; the statics here outlive the engine.
        GameData.WestJerrod = false;

        // Only the engine is reset, so the new host on the same data folder must find the save
        // file on disk.
        kHost = restart(Application.persistentDataPath);
        kHost.command("click Start new game");
        kHost.command("key Space");
        kHost.command("wait 8");
        // Zero points after a new game in the second run shows the values were reset before the
        // load, so the checks below test the loaded data.
        Assert.Equal(0, GameData.points());
        kHost.command("click inventory_options");
        kHost.command("click Load Game");
        // The slot is clicked by its full caption, which includes the save date, so the caption is
        // looked up among the drawn controls.
        kHost.command("click " + caption("Pier"));
        kHost.command("click Load");

        kGameManager = Tools.findGameObject<GameManager>("GameManager");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(Defines.Jerrod.WestName, kGameManager.Jerrod.name);
        Assert.True(Vector3.Distance(kHero, kGameManager.Jerrod.getPosition()) < 0.01f);
        Assert.Equal(anItems, kGameManager.Inventory.getItems());
        Assert.Equal(4, GameData.points());
        Assert.Equal(42, GameData.money());
        Assert.Equal(5, GameData.gold());
        // Each saved condition must come back with the same value. Extra conditions and city
        // conditions set by the new run are allowed.
        Assert.All(abConditions, k => Assert.Equal(k.Value, ParserValues.Conditions[k.Key]));
        Assert.All(asCityConditions, s => Assert.Contains(s, ParserValues.CityConditions));
        Assert.Equal(afTimes.Keys.OrderBy(n => n), Timings.times().Keys.OrderBy(n => n));
        Assert.All(afTimes, k => Assert.InRange(Timings.times()[k.Key], k.Value - 0.01f, k.Value + GameHost.SettleSeconds * 2));
        Assert.Equal(Lit.Lantern, GameData.Lit);
        Assert.Equal(new int[] { 3, 4, 2 }, new int[] { GameData.AmericanRiverEastCoordinate, GameData.AmericanRiverSouthCoordinate, GameData.AmericanRiverGoldFound });
        Assert.Equal(new List<string> { "1_3" }, GameData.AddedPointsIds);

        kMule = Tools.findGameObject<Mule>("Mule1");
        // The bar mule keeps its status, its tie scene 1 and its tie position. The barn mule does
        // likewise, and GameData names it as the mule in the barn.
        Assert.Equal(Mule.Status.TiedAtBar, kMule.status());
        Assert.Equal(1, kMule.tiedAtBarScene());
        Assert.True(Vector3.Distance(kMulePosition, kMule.getPosition()) < 0.01f);
        Assert.True(Vector3.Distance(kMulePosition, kMule.tiedAtBarPosition()) < 0.01f);
        kBarnMule = Tools.findGameObject<Mule>("Mule2");
        Assert.Equal(Mule.Status.TiedInBarn, kBarnMule.status());
        Assert.Equal(1, kBarnMule.TiedInBarnScene);
        Assert.True(Vector3.Distance(kBarnMulePosition, kBarnMule.getPosition()) < 0.01f);
        Assert.True(Vector3.Distance(kBarnMulePosition, kBarnMule.TiedInBarnPosition) < 0.01f);
        Assert.Equal("Mule2", GameData.TiedInBarnMuleName);
    }

    [Fact]
    public void AutosaveWritesSlotZeroWhichTheLoadMenuOffersFirst()
    {
        GameHost kHost = TestHost.newGame();
        GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");
        Vector3 kHero = kGameManager.Jerrod.getPosition();
        // The autosave is taken before the tap, so loading it must put the hero back within 0.01
        // units of this spot.
        kGameManager.autosave();
        kHost.command("tap 900 300");
        kHost.command("wait 3");

        kHost.command("click inventory_options");
        kHost.command("click Load Game");
        // The first selection-grid line must be the autosave, listed above the player's slots.
        Assert.StartsWith("selectiongrid: Autosave ", kHost.screenLines().First(s => s.StartsWith("selectiongrid: ")));
        kHost.command("click " + caption("Autosave"));
        kHost.command("click Load");

        Assert.True(Vector3.Distance(kHero, Tools.findGameObject<GameManager>("GameManager").Jerrod.getPosition()) < 0.01f);
    }

    /// <summary>
    /// Level 11's text row for "speak man" fires its "HangJerrod" event when the message shows;
    /// the game over waits until the message is gone.
    /// </summary>
    [Fact]
    public void HangJerrodInLevelElevenEndsTheGameAfterTheMessage()
    {
        GameHost kHost = TestHost.newGame();
        Application.LoadLevel(11);
        kHost.command("wait 1");
        GameManager kGameManager = Tools.findGameObject<GameManager>("GameManager");

        kGameManager.ParserInput.parse("speak man");
        // The message shows within a tenth of a second, but the game-over texture is not drawn
        // yet.
        Assert.Contains("The townsfolk take you for a thief", kHost.command("wait 0.1"));
        Assert.False(drawn("m_kGameOverScreen"));
        while (kGameManager.MessageHandler.IsVisible)
        {
            kHost.command("wait 0.1");
        }
        // The loop waits until the message has closed, and the game-over screen is checked only
        // 1.3 seconds after that.
        kHost.command("wait 1.3");

        Assert.True(drawn("m_kGameOverScreen"));
        Assert.True(GameData.JerrodDied);
        // Sound's private m_akSource list is read by reflection to find a source that is playing
        // the death song.
        List<AudioSource> akSources = (List<AudioSource>)typeof(Sound).GetField("m_akSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kGameManager.Sound);
        Assert.Contains(akSources, k => k.clip.name == "10. Death Song (You're Dead)" && k.isPlaying);
        // A yellow scene change after the death leaves level 11 loaded, and a key on the game-over
        // screen leads to the main menu with Load Game.
        kGameManager.changeScene(PixelCheck.Yellow);
        kHost.command("wait 2");
        Assert.Equal(11, Application.loadedLevel);
        Assert.Contains("button: Load Game", kHost.command("key Space"));
    }

    /// <summary>
    /// Opens the menu, picks Save Game and the first empty slot, presses Save, types the name, then
    /// presses Save once more.
    /// </summary>
    private static void saveInFirstSlot(GameHost kHost, string sName)
    {
        kHost.command("click inventory_options");
        kHost.command("click Save Game");
        kHost.command("click - empty -");
        kHost.command("click Save");
        kHost.command("type " + sName);
        kHost.command("click Save");
    }

    /// <summary>
    /// A new run of the program on the same data folder.
    /// </summary>
    private static GameHost restart(string sData)
    {
        Engine.reset();
        GameHost kHost = new GameHost(Program.findAssets(), sData);
        kHost.start();
        return kHost;
    }

    /// <summary>
    /// The caption of the save slot with that name: the name, then the date.
    /// </summary>
    private static string caption(string sName)
    {
        // First throws InvalidOperationException if no drawn selection-grid entry starts with the
        // name and a space.
        return GuiHost.Drawn.First(k => k.Kind == "SelectionGrid" && k.Text.StartsWith(sName + " ")).Text;
    }

    private static Rect labelRect(string sText)
    {
        // Gives the rect of the first drawn label with exactly this text, which the credits test
        // uses to follow the roll.
        return GuiHost.Drawn.First(k => k.Kind == "Label" && k.Text == sText).Rect;
    }

    private static bool drawn(string sTextureName)
    {
        return GuiHost.Drawn.Any(k => k.Kind == "Texture" && k.TextureName == sTextureName);
    }
}
