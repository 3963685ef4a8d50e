// Stand-in for the Unity engine: Vector3, a 3D point or direction. Not Unity's code; written from the game's callers.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// This stub has fewer members than Unity's Vector3: Dot, Normalize, one, down and Angle, for
    /// example, are absent.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float fX, float fY, float fZ)
        {
            x = fX;
            y = fY;
            z = fZ;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 left
        {
            get { return new Vector3(-1f, 0f, 0f); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1f, 0f, 0f); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public static Vector3 back
        {
            get { return new Vector3(0f, 0f, -1f); }
        }

        /// <summary>
        /// Internal in this stub, whereas Unity's sqrMagnitude is public.
        /// </summary>
        internal float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        /// <summary>
        /// Internal in this stub, whereas Unity's normalized is public.
        /// </summary>
        internal Vector3 normalized
        {
            get
            {
                float fLength = magnitude;
                return fLength > 1e-5f ? new Vector3(x / fLength, y / fLength, z / fLength) : zero;
            }
        }

        public static float Distance(Vector3 kA, Vector3 kB)
        {
            return (kA - kB).magnitude;
        }

        public static Vector3 Lerp(Vector3 kA, Vector3 kB, float fT)
        {
            fT = Mathf.Clamp01(fT);
            return new Vector3(kA.x + (kB.x - kA.x) * fT, kA.y + (kB.y - kA.y) * fT, kA.z + (kB.z - kA.z) * fT);
        }

        /// <summary>
        /// Internal in this stub, whereas Unity's Cross is public.
        /// </summary>
        internal static Vector3 Cross(Vector3 kA, Vector3 kB)
        {
            return new Vector3(kA.y * kB.z - kA.z * kB.y, kA.z * kB.x - kA.x * kB.z, kA.x * kB.y - kA.y * kB.x);
        }

        public static Vector3 operator +(Vector3 kA, Vector3 kB)
        {
            return new Vector3(kA.x + kB.x, kA.y + kB.y, kA.z + kB.z);
        }

        public static Vector3 operator -(Vector3 kA, Vector3 kB)
        {
            return new Vector3(kA.x - kB.x, kA.y - kB.y, kA.z - kB.z);
        }

        public static Vector3 operator -(Vector3 kA)
        {
            return new Vector3(-kA.x, -kA.y, -kA.z);
        }

        public static Vector3 operator *(Vector3 kA, float f)
        {
            return new Vector3(kA.x * f, kA.y * f, kA.z * f);
        }

        public static Vector3 operator *(float f, Vector3 kA)
        {
            return new Vector3(kA.x * f, kA.y * f, kA.z * f);
        }

        public static Vector3 operator /(Vector3 kA, float f)
        {
            return new Vector3(kA.x / f, kA.y / f, kA.z / f);
        }

        /// <summary>Equal when the squared distance is below 1e-10, as in Unity.</summary>
        public static bool operator ==(Vector3 kA, Vector3 kB)
        {
            return (kA - kB).sqrMagnitude < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 kA, Vector3 kB)
        {
            return !(kA == kB);
        }

        public override bool Equals(object kOther)
        {
            if (!(kOther is Vector3))
            {
                return false;
            }
            Vector3 k = (Vector3)kOther;
            return x.Equals(k.x) && y.Equals(k.y) && z.Equals(k.z);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }
}
