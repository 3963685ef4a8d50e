// Stand-in for the Unity engine: Debug, logging to standard error. Not Unity's code; written from the game's callers.
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// host: where log lines go (standard error unless the host changes it).
        /// </summary>
        public static TextWriter Writer = System.Console.Error;

        /// <summary>
        /// host: how many errors were logged (LogError, and exceptions inside callbacks and coroutines).
        /// </summary>
        public static int ErrorCount { get; private set; }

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
            ErrorCount++;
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
