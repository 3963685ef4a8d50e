/// <summary>
/// Initialization-class for all statical data we have to initalize
/// </summary>

using UnityEngine;
using System;
using System.Collections;
using System.IO;


/// <summary>
/// Initializer - used to initialize game data
/// </summary>
public class Initializer : MonoBehaviour
{

    /// <summary>
    /// Variables
    /// </summary>
    public Texture2D m_kCollisionMask;
    public Texture2D m_kMenuFrameUp;
    public Texture2D m_kMenuFrameMiddle;
    public Texture2D m_kMenuFrameDown;
    public GameObject m_kGameBackground;
    public TextAsset m_kObjectNamesTranslation;
    public TextAsset m_kSpeakerNamesTranslation;
    public Transform m_kMulePrefab;
    public Texture2D m_kMapTexture;

    // static versions
    private static Texture2D ms_kMapTexture;
    private static Transform ms_kMulePrefab     = null;

    /// <summary>
    /// Methods
    /// </summary>
    public void Awake()
    {
        // before all else, load game data
        GameData.initialize();

        Debug.Log("Persistent: " + Application.persistentDataPath + " DataPath: " + Application.dataPath);

        // lowest quality, no anti-aliasing
        QualitySettings.SetQualityLevel(0, true);
        QualitySettings.antiAliasing = 0;

        // we have to copy the database-file which contains all the room and object
        // data from the StreamingAssets to a writable destination
        initDatabase();

        // initalize defines (required by parser & co)
        Defines.initialize();
        // Defines must be set up before ParserValues and the translation dictionaries, which the
        // parser relies on.
        ParserValues.initialize();

        // the translation names
        LayerNpcDictionary.initialize(m_kObjectNamesTranslation, m_kSpeakerNamesTranslation);

        // update static version of variables
        ms_kMulePrefab          = m_kMulePrefab;
        ms_kMapTexture          = m_kMapTexture;

        // get paths to saved games
        string sSavedGameDir = string.Empty;

        // location of the savegames
        sSavedGameDir = Application.persistentDataPath;
        sSavedGameDir += "/Gold Rush! Anniversary/Saves/";

        // we need to create our save folder in the application data path
        if (!File.Exists(sSavedGameDir))
        {
            Debug.Log("Create Directory: " + sSavedGameDir);
            Directory.CreateDirectory(sSavedGameDir);
        }
    }
    
    /// <summary>
    /// retinaFix - OSX bug in recent unity version causes debug resolution to be given
    /// instead of actualy screen resolution. Implemented a hack-fix that indicates
    /// whenever the resolution has indeed reset to an ultra high value and fixes it that way
    /// </summary>


    private IEnumerator retinaFix()
    {
        // another check for the applications resolution
        // as the required effect shows, the OSNative-based ads
        // are invisible on the Retina-Mac when the game runes in
        // fullscreen-mode. Putting it into window-mode fixes this
        // apparently wrong information about the screenwidth.
        if (Screen.fullScreen)
        {
            Resolution[] akResolutions = Screen.resolutions;
            // Only the last listed resolution is checked; a width above 2048 triggers a toggle out
            // of fullscreen and back, one frame each.
            if (akResolutions.Length >= 1 && akResolutions[akResolutions.Length-1].width > 2048)
            {
                Screen.fullScreen = false;
                yield return new WaitForEndOfFrame();
                Screen.fullScreen = true;
                yield return new WaitForEndOfFrame();
            }
        }

        // wait for next frame
        yield return null;
    }
    
    /// <summary>
    /// initDatabase
    /// </summary>
    private static void initDatabase()
    {
        var filename = "Goldrush.sqdb";

        // Check to see if the DB exists in the Application.persistentDataPath (to which we can write)
        // Otherwise, copy it from the StreamingAssets folder
        string filepath     = Path.Combine(Application.persistentDataPath, filename);
        string pathToFile   = Path.Combine(Application.streamingAssetsPath, filename);

        bool successfulCopy = true;

        // we have to update the copy whenever the original file has been changed
        // inside a package the time of the package itself stands for the time of the original file
        DateTime kSourceTime = pathToFile.Contains("://") ? File.GetLastWriteTimeUtc(Application.dataPath) : File.GetLastWriteTimeUtc(pathToFile);
        if (!File.Exists(filepath) || kSourceTime > File.GetLastWriteTimeUtc(filepath))
        {
            // if on android we have to get the file before we can copy it
            if (pathToFile.Contains("://"))
            {
                // on android, everything in StreamingAssets is inside the APK, so it has to be extracted using WWW
                var loadDB = new WWW(pathToFile);
                // This busy-waits on the main thread, so startup blocks until the database is
                // read.
                while (!loadDB.isDone) { }

                // check for errors
                if (string.IsNullOrEmpty(loadDB.error))
                {
                    // The file is written only when WWW reports no error; otherwise the existing
                    // copy, if any, is kept.
                    File.WriteAllBytes(filepath, loadDB.bytes);
                }
                else
                {
                    successfulCopy = false;
                }
            }
            else if (File.Exists(pathToFile))
            {
                // desktop
                File.Copy(pathToFile, filepath, true);
            }
            else
            {
                successfulCopy = false;
                Debug.Log("ERROR: the file DB named " + filename + " doesn't exist in the StreamingAssets Folder, please copy it there.");
            }
        }
    }

    /// <summary>
    /// initResolution - initializes the output resoultion
    /// </summary>
    private void initResolution()
    {
        // set output resolution
        AspectRatioEnforcer.SetCamera();

        // renew defines
        Defines.initialize();

        // send message to objects
        // Remark - initial update of all objects who have a defined origin. This way we make sure every object
        // is at its right place.

        // The Menu
        Tools.findGameObject<Menu>("Menu").Start();

        // The caption bar
        Tools.findGameObject<CaptionBar>("CaptionBar").initialize();

        // The message box
        Tools.findGameObject<ChoiceDialog>("ChoiceDialog").initialize();

        // The item inspector
        Tools.findGameObject<ItemInspector>("ItemInspector").initialize();

        // The inventory
        Tools.findGameObject<Inventory>("Inventory").initialize();
        Tools.findGameObject<AgiInventory>("AgiInventory").initialize();

        // The message box
        Tools.findGameObject<MessageBox>("MessageBox").initialize();

        // The parser
        Tools.findGameObject<GameManager>("GameManager").ParserInput.initialize();

        // The agi info bar
        Tools.findGameObject<AgiInfoBar>("AgiInfoBar").initialize();
    }

    //
    // static versions
    //
    
    /// <summary>
    /// mulePrefab - returns the mule prefab-object
    /// </summary>
    public static Transform mulePrefab()
    {
        return ms_kMulePrefab;
    }

    /// <summary>
    /// mapTexture - returns the texture of the map
    /// </summary>
    public static Texture2D mapTexture()
    {
        return ms_kMapTexture;
    }
}
