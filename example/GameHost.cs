using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// The host's part of the engine: sets up the stand-in, starts level 0 as the game does, runs the
/// frame loop and turns typed commands into touches, keys and clicks. Coordinates are the game's HD
/// pixels (1920x1080, origin bottom left, as the status line prints the hero).
/// </summary>
public class GameHost
{
    /// <summary>
    /// Game time that every command lets pass after its input, so that the screen settles.
    /// </summary>
    public const float SettleSeconds = 0.5f;

    /// <summary>
    /// A tap, well under the 157.5 ms after which a touch on the inventory strip grabs the item.
    /// </summary>
    private const float ms_fTapSeconds = 0.05f;
    private HashSet<string> m_asShown = new HashSet<string>();
    private List<string> m_asNewLines = new List<string>();

    public GameHost(string sAssetPath, string sDataPath)
    {
        Screen.width = 1920;
        Screen.height = 1080;
        UnityEngine.Random.seed = 1;
        Application.dataPath = sAssetPath;
        Application.streamingAssetsPath = Path.Combine(sAssetPath, "StreamingAssets");
        Application.persistentDataPath = sDataPath;
        Directory.CreateDirectory(sDataPath);
        Resources.RootPath = Path.Combine(sAssetPath, "Resources");
        LevelBuilder kBuilder = new LevelBuilder(sAssetPath);
        Engine.LevelBuilder = kBuilder.build;
    }

    /// <summary>
    /// The project's own CreateColorDatabase over every shipped collision mask: it rebuilds the
    /// Scene_Color rows of Assets/StreamingAssets/Goldrush.sqdb (the masks are named after their
    /// level, three digits, as the tool expects).
    /// </summary>
    public static void createColorDatabase(string sAssetPath)
    {
        Application.persistentDataPath = Path.Combine(sAssetPath, "StreamingAssets");
        List<Texture2D> akMasks = new List<Texture2D>();
        foreach (string sLevel in Directory.GetDirectories(Path.Combine(sAssetPath, "Levels")))
        {
            string sMask = Path.Combine(sLevel, "mask.png");
            if (File.Exists(sMask))
            {
                Texture2D kMask = new Texture2D(2, 2);
                kMask.LoadImage(File.ReadAllBytes(sMask));
                kMask.name = "mask" + int.Parse(Path.GetFileName(sLevel)).ToString("000");
                akMasks.Add(kMask);
            }
        }
        Engine.LevelBuilder = delegate(int nLevel)
        {
            new GameObject("Database").AddComponent<dbAccess>();
            new GameObject("CreateColorDatabase").AddComponent<CreateColorDatabase>().m_akCollisionTextures = akMasks.ToArray();
        };
        Engine.loadLevel(0);
        Engine.step();
    }

    public bool QuitRequested
    {
        get { return Engine.QuitRequested; }
    }

    /// <summary>
    /// Level 0, then frames until the title level is up.
    /// </summary>
    public string start()
    {
        Engine.loadLevel(0);
        return run(SettleSeconds);
    }

    /// <summary>
    /// One command of the command language (see README); returns what the GUI drew that is new,
    /// and the status line.
    /// </summary>
    public string command(string sLine)
    {
        string[] asWords = sLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (asWords.Length == 0)
        {
            return string.Empty;
        }
        string sRest = sLine.Trim().Substring(asWords[0].Length).Trim();
        switch (asWords[0])
        {
            case "tap":
                touch(point(asWords, 1), ms_fTapSeconds, point(asWords, 1));
                break;
            case "touch":
                float fSeconds = number(asWords, 3);
                touch(point(asWords, 1), fSeconds, asWords.Length > 5 ? point(asWords, 4) : point(asWords, 1));
                break;
            case "key":
                key((KeyCode)Enum.Parse(typeof(KeyCode), asWords[1], true), asWords.Length > 2 ? number(asWords, 2) : 0f);
                break;
            case "type":
                foreach (char c in sRest)
                {
                    key(keyOf(c), 0f, c);
                }
                break;
            case "click":
                if (!click(sRest))
                {
                    return "no control \"" + sRest + "\" on screen\n" + status();
                }
                break;
            case "wait":
                return run(number(asWords, 1));
            case "show":
                return screen() + status();
            case "quit":
                Application.Quit();
                return string.Empty;
            default:
                return "unknown command: " + asWords[0] + "\n";
        }
        return run(SettleSeconds);
    }

    /// <summary>
    /// Frames for that much game time, gathering what the GUI drew that was not on screen before.
    /// </summary>
    public string run(float fSeconds)
    {
        float fEnd = Time.time + fSeconds;
        while (Time.time < fEnd && !Engine.QuitRequested)
        {
            frame();
        }
        StringBuilder kText = new StringBuilder();
        foreach (string sLine in m_asNewLines)
        {
            kText.Append(sLine).Append('\n');
        }
        m_asNewLines.Clear();
        m_asShown = new HashSet<string>(screenLines());
        return kText.ToString() + status();
    }

    private void frame()
    {
        Engine.step();
        foreach (string sLine in screenLines())
        {
            if (!m_asShown.Contains(sLine) && !m_asNewLines.Contains(sLine))
            {
                m_asNewLines.Add(sLine);
            }
        }
    }

    /// <summary>
    /// The labels, buttons and text fields of the last frame, one line each.
    /// </summary>
    public List<string> screenLines()
    {
        List<string> asLines = new List<string>();
        foreach (GuiRecord kRecord in GuiHost.Drawn)
        {
            if (kRecord.Kind == "Texture" || kRecord.Kind == "Window" || string.IsNullOrEmpty(kRecord.Text))
            {
                continue;
            }
            asLines.Add(kRecord.Kind.ToLowerInvariant() + ": " + kRecord.Text.Replace("\r", "").Replace("\n", " / "));
        }
        return asLines;
    }

    private string screen()
    {
        return string.Join("\n", screenLines()) + "\n";
    }

    /// <summary>
    /// Level, hero position in HD pixels, game and pause state, points and money.
    /// </summary>
    public string status()
    {
        StringBuilder kText = new StringBuilder("[level " + Application.loadedLevel);
        GameObject kGameManagerObject = GameObject.Find("GameManager");
        GameManager kGameManager = kGameManagerObject == null ? null : kGameManagerObject.GetComponent<GameManager>();
        if (kGameManager != null && kGameManager.Jerrod != null)
        {
            Vector2 kHd = Calculator.UnityToHd(kGameManager.Jerrod.getPosition());
            kText.Append(" | hero " + Mathf.RoundToInt(kHd.x) + "," + Mathf.RoundToInt(kHd.y));
        }
        if (kGameManager != null)
        {
            kText.Append(" | " + kGameManager.Gamestate + "/" + kGameManager.PauseState);
        }
        kText.Append(" | points " + GameData.points() + " | money " + GameData.money() + "]\n");
        return kText.ToString();
    }

    /// <summary>
    /// A touch at kFrom held for fSeconds, moved to kTo, then let go (touches are screen pixels,
    /// origin bottom left, which on the 1920x1080 screen are the HD pixels).
    /// </summary>
    private void touch(Vector2 kFrom, float fSeconds, Vector2 kTo)
    {
        Touch kTouch = new Touch();
        kTouch.position = kFrom;
        kTouch.phase = TouchPhase.Began;
        Input.setTouches(kTouch);
        Input.setMousePosition(kFrom);
        frame();
        float fEnd = Time.time + fSeconds;
        kTouch.phase = TouchPhase.Stationary;
        while (Time.time < fEnd)
        {
            Input.setTouches(kTouch);
            frame();
        }
        // A finger that stays where it began reports no Moved phase, so a tap is Began, Stationary, Ended.
        if (kTo != kFrom)
        {
            kTouch.position = kTo;
            kTouch.phase = TouchPhase.Moved;
            Input.setTouches(kTouch);
            Input.setMousePosition(kTo);
            frame();
        }
        kTouch.phase = TouchPhase.Ended;
        Input.setTouches(kTouch);
        frame();
        Input.setTouches();
    }

    private void key(KeyCode eKey, float fSeconds, char c = '\0')
    {
        Input.setKey(eKey, true, c);
        frame();
        float fEnd = Time.time + fSeconds;
        while (Time.time < fEnd)
        {
            frame();
        }
        Input.setKey(eKey, false);
        frame();
    }

    /// <summary>
    /// Clicks the centre of the first button, toggle or selection cell drawn with that text, or of
    /// a button without text whose background art has that name (e.g. "inventory_options").
    /// </summary>
    private bool click(string sText)
    {
        foreach (GuiRecord kRecord in GuiHost.Drawn)
        {
            if (kRecord.Kind != "Texture" && kRecord.Kind != "Label"
                && sText.Equals(string.IsNullOrEmpty(kRecord.Text) ? kRecord.TextureName : kRecord.Text, StringComparison.OrdinalIgnoreCase))
            {
                GuiHost.click(kRecord.Rect.center);
                Input.setMousePosition(new Vector3(kRecord.Rect.center.x, Screen.height - kRecord.Rect.center.y, 0));
                Input.setMouseButton(0, true);
                frame();
                Input.setMouseButton(0, false);
                frame();
                return true;
            }
        }
        return false;
    }

    private static KeyCode keyOf(char c)
    {
        if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
        {
            return KeyCode.A + (char.ToLowerInvariant(c) - 'a');
        }
        if (c >= '0' && c <= '9')
        {
            return KeyCode.Alpha0 + (c - '0');
        }
        return KeyCode.Space;
    }

    private static Vector2 point(string[] asWords, int nIndex)
    {
        return new Vector2(number(asWords, nIndex), number(asWords, nIndex + 1));
    }

    private static float number(string[] asWords, int nIndex)
    {
        return float.Parse(asWords[nIndex], CultureInfo.InvariantCulture);
    }
}
