using UnityEngine;
using System.IO;

/// <summary>
/// Starts the game the way README's start command does: a fresh engine stand-in, the repository's
/// Assets and an empty data folder, level 0, then the title level.
/// </summary>
public static class TestHost
{
    public static GameHost start()
    {
        Engine.reset();
        // A new process starts with the Brooklyn hero (a loaded save may have left the West one).
        GameData.WestJerrod = false;
        string sData = Path.Combine(Path.GetTempPath(), "adventure-tests", Path.GetRandomFileName());
        GameHost kHost = new GameHost(Program.findAssets(), sData);
        kHost.start();
        return kHost;
    }

    /// <summary>
    /// "Start new game", a key on the tutorial page, and the hero's walk into level 1.
    /// </summary>
    public static GameHost newGame()
    {
        GameHost kHost = start();
        kHost.command("click Start new game");
        kHost.command("key Space");
        kHost.command("wait 8");
        return kHost;
    }
}
