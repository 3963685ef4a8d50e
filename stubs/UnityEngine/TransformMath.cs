// Stand-in for the Unity engine: the small pieces of arithmetic the Transform needs beyond the value types. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    internal static class TransformMath
    {
        /// <summary>
        /// The quaternion normalised; an all-zero quaternion (the default struct) counts as identity.
        /// </summary>
        internal static Quaternion normal(Quaternion kQ)
        {
            float fLength = (float)Math.Sqrt(kQ.x * kQ.x + kQ.y * kQ.y + kQ.z * kQ.z + kQ.w * kQ.w);
            if (fLength < 1e-8f)
            {
                return Quaternion.identity;
            }
            return new Quaternion(kQ.x / fLength, kQ.y / fLength, kQ.z / fLength, kQ.w / fLength);
        }

        internal static Quaternion inverse(Quaternion kQ)
        {
            kQ = normal(kQ);
            return new Quaternion(-kQ.x, -kQ.y, -kQ.z, kQ.w);
        }

        internal static Vector3 scale(Vector3 kA, Vector3 kB)
        {
            return new Vector3(kA.x * kB.x, kA.y * kB.y, kA.z * kB.z);
        }

        /// <summary>
        /// kA divided by kB per axis; a zero axis gives zero.
        /// </summary>
        internal static Vector3 divide(Vector3 kA, Vector3 kB)
        {
            return new Vector3(safeDivide(kA.x, kB.x), safeDivide(kA.y, kB.y), safeDivide(kA.z, kB.z));
        }

        private static float safeDivide(float fA, float fB)
        {
            return Math.Abs(fB) < 1e-12f ? 0f : fA / fB;
        }
    }
}
