// Stand-in for the Unity engine: Debug, logging to standard error. Not Unity's code; written from the game's callers.
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        private static TextWriter Writer
        {
            get { return System.Console.Error; }
        }

        public static void Log(object kMessage)
        {
            Writer.WriteLine(kMessage ?? "Null");
        }

        public static void LogWarning(object kMessage)
        {
            Writer.WriteLine("Warning: " + kMessage);
        }

        public static void LogError(object kMessage)
        {
            Writer.WriteLine("Error: " + kMessage);
        }

        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        public static void DrawLine(Vector3 kStart, Vector3 kEnd, Color kColor)
        {
        }

        public static void DrawLine(Vector3 kStart, Vector3 kEnd, Color kColor, float fDuration)
        {
        }
    }
}
