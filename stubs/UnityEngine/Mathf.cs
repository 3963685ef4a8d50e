// Stand-in for the Unity engine: Mathf, float helpers. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp(float f, float fMin, float fMax)
        {
            return f < fMin ? fMin : (f > fMax ? fMax : f);
        }

        public static int Clamp(int n, int nMin, int nMax)
        {
            return n < nMin ? nMin : (n > nMax ? nMax : n);
        }

        /// <summary>Lerp with t clamped to 0..1.</summary>
        public static float Lerp(float fA, float fB, float fT)
        {
            return fA + (fB - fA) * Clamp01(fT);
        }

        /// <summary>Rounds to the nearest int; halves go to the even neighbour, as in Unity.</summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }

        internal static float Clamp01(float f)
        {
            return Clamp(f, 0f, 1f);
        }
    }
}
