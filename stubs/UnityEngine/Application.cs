// Stand-in for the Unity engine: Application, paths and level loading. Not Unity's code; written from the game's callers.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static int ms_nLoadedLevel;
        private static string ms_sPersistentDataPath;
        private static string ms_sStreamingAssetsPath;

        /// <summary>
        /// The game's data folder (the Assets folder); the host may set it. Defaults to the working directory.
        /// </summary>
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();

        /// <summary>
        /// Where saves and PlayerPrefs live; the host sets it. Defaults to dataPath/Persistent.
        /// </summary>
        public static string persistentDataPath
        {
            get { return ms_sPersistentDataPath ?? Path.Combine(dataPath, "Persistent"); }
            set { ms_sPersistentDataPath = value; }
        }

        /// <summary>
        /// Read-only game files (Goldrush.sqdb); the host sets it. Defaults to dataPath/StreamingAssets.
        /// </summary>
        public static string streamingAssetsPath
        {
            get { return ms_sStreamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets"); }
            set { ms_sStreamingAssetsPath = value; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static int loadedLevel
        {
            get { return ms_nLoadedLevel; }
        }

        /// <summary>
        /// Loads the level at the end of the current frame.
        /// </summary>
        public static void LoadLevel(int nIndex)
        {
            Engine.requestLevel(nIndex);
        }

        /// <summary>
        /// Additive level files don't exist here: logs that and returns a finished operation.
        /// </summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string sLevelName)
        {
            Debug.Log("LoadLevelAdditiveAsync(\"" + sLevelName + "\"): additive level files don't exist here; nothing loaded");
            return new AsyncOperation();
        }

        public static void OpenURL(string sUrl)
        {
            Debug.Log("OpenURL: " + sUrl);
        }

        /// <summary>
        /// Tells the host to stop (Engine.QuitRequested).
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
