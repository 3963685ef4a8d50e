// Stand-in for the Unity engine: Vector2, a 2D point or direction. Not Unity's code; written from the game's callers.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// This stub has fewer members than Unity's Vector2: normalized, Dot, one and Lerp, for
    /// example, are absent.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float fX, float fY)
        {
            x = fX;
            y = fY;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        /// <summary>
        /// Internal in this stub, whereas Unity's sqrMagnitude is public.
        /// </summary>
        internal float sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static float Distance(Vector2 kA, Vector2 kB)
        {
            return (kA - kB).magnitude;
        }

        public static Vector2 operator +(Vector2 kA, Vector2 kB)
        {
            return new Vector2(kA.x + kB.x, kA.y + kB.y);
        }

        public static Vector2 operator -(Vector2 kA, Vector2 kB)
        {
            return new Vector2(kA.x - kB.x, kA.y - kB.y);
        }

        public static Vector2 operator -(Vector2 kA)
        {
            return new Vector2(-kA.x, -kA.y);
        }

        public static Vector2 operator *(Vector2 kA, float f)
        {
            return new Vector2(kA.x * f, kA.y * f);
        }

        public static Vector2 operator *(float f, Vector2 kA)
        {
            return new Vector2(kA.x * f, kA.y * f);
        }

        public static Vector2 operator /(Vector2 kA, float f)
        {
            return new Vector2(kA.x / f, kA.y / f);
        }

        /// <summary>Equal when the squared distance is below 1e-10, as in Unity.</summary>
        public static bool operator ==(Vector2 kA, Vector2 kB)
        {
            return (kA - kB).sqrMagnitude < 9.99999944E-11f;
        }

        public static bool operator !=(Vector2 kA, Vector2 kB)
        {
            return !(kA == kB);
        }

        public static implicit operator Vector3(Vector2 k)
        {
            return new Vector3(k.x, k.y, 0f);
        }

        public static implicit operator Vector2(Vector3 k)
        {
            return new Vector2(k.x, k.y);
        }

        public override bool Equals(object kOther)
        {
            return kOther is Vector2 && x.Equals(((Vector2)kOther).x) && y.Equals(((Vector2)kOther).y);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
        }
    }
}
