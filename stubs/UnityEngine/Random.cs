// Stand-in for the Unity engine: Random, the game's source of chance. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    public static class Random
    {
        private static int ms_nSeed = System.Environment.TickCount;
        private static System.Random ms_kRandom = new System.Random(ms_nSeed);

        /// <summary>Unity 4's seed; setting it restarts the sequence (host uses it for repeatable runs).</summary>
        public static int seed
        {
            get { return ms_nSeed; }
            set
            {
                ms_nSeed = value;
                ms_kRandom = new System.Random(value);
            }
        }

        /// <summary>A float between min and max, both included.</summary>
        public static float Range(float fMin, float fMax)
        {
            float fT = ms_kRandom.Next(0, 0x1000001) / (float)0x1000000;
            return fMin + (fMax - fMin) * fT;
        }

        /// <summary>An int from min up to but not including max (min when they are equal).</summary>
        public static int Range(int nMin, int nMax)
        {
            if (nMin < nMax)
            {
                return ms_kRandom.Next(nMin, nMax);
            }
            if (nMin > nMax)
            {
                return ms_kRandom.Next(nMax + 1, nMin + 1);
            }
            return nMin;
        }
    }
}
