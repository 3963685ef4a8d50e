// Stand-in for the Unity engine: QualitySettings, Screen and Resolution. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// Stored only; nothing is rendered.
    /// </summary>
    public static class QualitySettings
    {
        internal static int ms_nLevel;

        public static int antiAliasing { get; set; }

        public static void SetQualityLevel(int nIndex, bool bApplyExpensiveChanges)
        {
            ms_nLevel = nIndex;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }
    }

    /// <summary>
    /// The screen; the host sets its size (default 1920x1080).
    /// </summary>
    public static class Screen
    {
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;

        public static bool fullScreen { get; set; }

        public static bool showCursor { get; set; } = true;

        /// <summary>
        /// The one resolution the screen has: its current size.
        /// </summary>
        public static Resolution[] resolutions
        {
            get
            {
                Resolution kResolution = new Resolution();
                kResolution.width = width;
                kResolution.height = height;
                return new Resolution[] { kResolution };
            }
        }
    }
}
