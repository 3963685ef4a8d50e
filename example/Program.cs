using System;
using System.IO;

/// <summary>
/// The start: runs the game from level 0 on the engine stand-in and reads commands from standard
/// input (see README). Arguments: [assets folder] [data folder for saves and settings], or
/// --create-color-database [assets folder] to rebuild the database's exit areas from the masks.
/// </summary>
public static class Program
{
    public static int Main(string[] asArgs)
    {
        if (asArgs.Length > 0 && asArgs[0] == "--create-color-database")
        {
            GameHost.createColorDatabase(Path.GetFullPath(asArgs.Length > 1 ? asArgs[1] : findAssets()));
            return 0;
        }
        string sAssets = asArgs.Length > 0 ? asArgs[0] : findAssets();
        string sData = asArgs.Length > 1 ? asArgs[1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "adventure-host");
        GameHost kHost = new GameHost(Path.GetFullPath(sAssets), Path.GetFullPath(sData));
        Console.Write(kHost.start());
        string sLine;
        while (!kHost.QuitRequested && (sLine = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + sLine);
            Console.Write(kHost.command(sLine));
        }
        return 0;
    }

    /// <summary>
    /// The Assets folder of the checkout: from the working folder or above it.
    /// </summary>
    public static string findAssets()
    {
        string sFolder = Directory.GetCurrentDirectory();
        while (sFolder != null && !Directory.Exists(Path.Combine(sFolder, "Assets")))
        {
            sFolder = Path.GetDirectoryName(sFolder);
        }
        return Path.Combine(sFolder ?? ".", "Assets");
    }
}
