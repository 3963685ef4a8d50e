// Stand-in for the Unity engine: Quaternion, a rotation. Not Unity's code; written from the game's callers.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Quaternion also has Inverse, Lerp, SlerpUnclamped, FromToRotation, RotateTowards, an
    /// Euler overload that takes a Vector3, and an indexer; this stub has none of these.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float fX, float fY, float fZ, float fW)
        {
            x = fX;
            y = fY;
            z = fZ;
            w = fW;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>Rotation by z degrees about Z, then x about X, then y about Y.</summary>
        public static Quaternion Euler(float fX, float fY, float fZ)
        {
            return AngleAxis(fY, Vector3.up) * AngleAxis(fX, Vector3.right) * AngleAxis(fZ, Vector3.forward);
        }

        /// <summary>
        /// This is private here, whereas Unity's Quaternion.AngleAxis is public.
        /// </summary>
        private static Quaternion AngleAxis(float fDegrees, Vector3 kAxis)
        {
            Vector3 kUnit = kAxis.normalized;
            double dHalf = fDegrees * Math.PI / 360.0;
            float fSin = (float)Math.Sin(dHalf);
            return new Quaternion(kUnit.x * fSin, kUnit.y * fSin, kUnit.z * fSin, (float)Math.Cos(dHalf));
        }

        /// <summary>Euler angles in degrees, each in 0..360, in the order that Euler takes them.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = normalize(this);
                double m02 = 2.0 * (q.x * q.z + q.w * q.y);
                double m22 = 1.0 - 2.0 * (q.x * q.x + q.y * q.y);
                double m10 = 2.0 * (q.x * q.y + q.w * q.z);
                double m11 = 1.0 - 2.0 * (q.x * q.x + q.z * q.z);
                double m12 = 2.0 * (q.y * q.z - q.w * q.x);
                double m00 = 1.0 - 2.0 * (q.y * q.y + q.z * q.z);
                double m20 = 2.0 * (q.x * q.z - q.w * q.y);
                double dX = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
                double dY;
                double dZ;
                if (Math.Abs(m12) < 0.999999)
                {
                    dY = Math.Atan2(m02, m22);
                    dZ = Math.Atan2(m10, m11);
                }
                else
                {
                    dY = Math.Atan2(-m20, m00);
                    dZ = 0.0;
                }
                return new Vector3(wrap(dX), wrap(dY), wrap(dZ));
            }
            set
            {
                this = Euler(value.x, value.y, value.z);
            }
        }

        public static Quaternion LookRotation(Vector3 kForward)
        {
            return LookRotation(kForward, Vector3.up);
        }

        /// <summary>Rotation whose Z axis points along forward and whose Y axis leans towards up.</summary>
        public static Quaternion LookRotation(Vector3 kForward, Vector3 kUp)
        {
            // Unity also returns identity for a zero forward vector, but it logs a message about
            // it; this stub returns identity without any message.
            if (kForward.sqrMagnitude < 1e-10f)
            {
                return identity;
            }
            Vector3 kZ = kForward.normalized;
            Vector3 kX = Vector3.Cross(kUp, kZ);
            if (kX.sqrMagnitude < 1e-10f)
            {
                // Looking straight along up: turn the shortest way from forward.
                kX = Vector3.Cross(kZ.y > 0f ? Vector3.back : Vector3.forward, kZ);
                if (kX.sqrMagnitude < 1e-10f)
                {
                    kX = Vector3.right;
                }
            }
            kX = kX.normalized;
            Vector3 kY = Vector3.Cross(kZ, kX);
            return fromAxes(kX, kY, kZ);
        }

        public static Quaternion Slerp(Quaternion kA, Quaternion kB, float fT)
        {
            fT = Mathf.Clamp01(fT);
            kA = normalize(kA);
            kB = normalize(kB);
            double dDot = Dot(kA, kB);
            if (dDot < 0.0)
            {
                kB = new Quaternion(-kB.x, -kB.y, -kB.z, -kB.w);
                dDot = -dDot;
            }
            double dA;
            double dB;
            if (dDot > 0.9995)
            {
                dA = 1.0 - fT;
                dB = fT;
            }
            else
            {
                double dAngle = Math.Acos(dDot);
                double dSin = Math.Sin(dAngle);
                dA = Math.Sin((1.0 - fT) * dAngle) / dSin;
                dB = Math.Sin(fT * dAngle) / dSin;
            }
            return normalize(new Quaternion((float)(dA * kA.x + dB * kB.x), (float)(dA * kA.y + dB * kB.y),
                (float)(dA * kA.z + dB * kB.z), (float)(dA * kA.w + dB * kB.w)));
        }

        /// <summary>The angle in degrees between two rotations.</summary>
        public static float Angle(Quaternion kA, Quaternion kB)
        {
            // Both rotations are normalized first, which Unity's Angle does not do, so the result
            // differs from Unity's only when a quaternion is not unit length.
            float fDot = Math.Min(Math.Abs(Dot(normalize(kA), normalize(kB))), 1f);
            return fDot > 0.999999f ? 0f : (float)(Math.Acos(fDot) * 2.0 * 180.0 / Math.PI);
        }

        private static float Dot(Quaternion kA, Quaternion kB)
        {
            return kA.x * kB.x + kA.y * kB.y + kA.z * kB.z + kA.w * kB.w;
        }

        public static Quaternion operator *(Quaternion kA, Quaternion kB)
        {
            return new Quaternion(
                kA.w * kB.x + kA.x * kB.w + kA.y * kB.z - kA.z * kB.y,
                kA.w * kB.y + kA.y * kB.w + kA.z * kB.x - kA.x * kB.z,
                kA.w * kB.z + kA.z * kB.w + kA.x * kB.y - kA.y * kB.x,
                kA.w * kB.w - kA.x * kB.x - kA.y * kB.y - kA.z * kB.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 k)
        {
            Vector3 kU = new Vector3(q.x, q.y, q.z);
            Vector3 kT = 2f * Vector3.Cross(kU, k);
            return k + q.w * kT + Vector3.Cross(kU, kT);
        }

        /// <summary>Same rotation when the dot product is within 1e-6 of one, as in Unity.</summary>
        public static bool operator ==(Quaternion kA, Quaternion kB)
        {
            return Dot(kA, kB) > 0.999999f;
        }

        public static bool operator !=(Quaternion kA, Quaternion kB)
        {
            return !(kA == kB);
        }

        public override bool Equals(object kOther)
        {
            if (!(kOther is Quaternion))
            {
                return false;
            }
            Quaternion k = (Quaternion)kOther;
            return x.Equals(k.x) && y.Equals(k.y) && z.Equals(k.z) && w.Equals(k.w);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
        }

        private static float wrap(double dRadians)
        {
            double dDegrees = dRadians * 180.0 / Math.PI;
            dDegrees %= 360.0;
            if (dDegrees < 0.0)
            {
                dDegrees += 360.0;
            }
            float f = (float)dDegrees + 0f;
            return f >= 360f || f == 0f ? 0f : f;
        }

        private static Quaternion normalize(Quaternion k)
        {
            float fLength = (float)Math.Sqrt(Dot(k, k));
            if (fLength < 1e-10f)
            {
                return identity;
            }
            return new Quaternion(k.x / fLength, k.y / fLength, k.z / fLength, k.w / fLength);
        }

        /// <summary>The rotation whose matrix has the columns x, y, z.</summary>
        private static Quaternion fromAxes(Vector3 kX, Vector3 kY, Vector3 kZ)
        {
            double dTrace = kX.x + kY.y + kZ.z;
            double dX;
            double dY;
            double dZ;
            double dW;
            if (dTrace > 0.0)
            {
                double s = Math.Sqrt(dTrace + 1.0) * 2.0;
                dW = 0.25 * s;
                dX = (kY.z - kZ.y) / s;
                dY = (kZ.x - kX.z) / s;
                dZ = (kX.y - kY.x) / s;
            }
            else if (kX.x > kY.y && kX.x > kZ.z)
            {
                double s = Math.Sqrt(1.0 + kX.x - kY.y - kZ.z) * 2.0;
                dW = (kY.z - kZ.y) / s;
                dX = 0.25 * s;
                dY = (kY.x + kX.y) / s;
                dZ = (kZ.x + kX.z) / s;
            }
            else if (kY.y > kZ.z)
            {
                double s = Math.Sqrt(1.0 + kY.y - kX.x - kZ.z) * 2.0;
                dW = (kZ.x - kX.z) / s;
                dX = (kY.x + kX.y) / s;
                dY = 0.25 * s;
                dZ = (kZ.y + kY.z) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + kZ.z - kX.x - kY.y) * 2.0;
                dW = (kX.y - kY.x) / s;
                dX = (kZ.x + kX.z) / s;
                dY = (kZ.y + kY.z) / s;
                dZ = 0.25 * s;
            }
            return normalize(new Quaternion((float)dX, (float)dY, (float)dZ, (float)dW));
        }
    }
}
