// Stand-in for the Unity engine: Color, an RGBA colour with channels 0..1. Not Unity's code; written from the game's callers.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float fR, float fG, float fB, float fA)
        {
            r = fR;
            g = fG;
            b = fB;
            a = fA;
        }

        public Color(float fR, float fG, float fB)
        {
            r = fR;
            g = fG;
            b = fB;
            a = 1f;
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color blue
        {
            get { return new Color(0f, 0f, 1f, 1f); }
        }

        public static Color cyan
        {
            get { return new Color(0f, 1f, 1f, 1f); }
        }

        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
        }

        public static Color green
        {
            get { return new Color(0f, 1f, 0f, 1f); }
        }

        public static Color magenta
        {
            get { return new Color(1f, 0f, 1f, 1f); }
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color yellow
        {
            get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); }
        }

        /// <summary>Equal when the four channels, taken as a vector, differ by a squared length below 1e-10, as in Unity.</summary>
        public static bool operator ==(Color kA, Color kB)
        {
            float fR = kA.r - kB.r;
            float fG = kA.g - kB.g;
            float fB = kA.b - kB.b;
            float fA = kA.a - kB.a;
            return fR * fR + fG * fG + fB * fB + fA * fA < 9.99999944E-11f;
        }

        public static bool operator !=(Color kA, Color kB)
        {
            return !(kA == kB);
        }

        /// <summary>Same as ==, so that a Color works as a dictionary key.</summary>
        public override bool Equals(object kOther)
        {
            return kOther is Color && this == (Color)kOther;
        }

        /// <summary>Hash of the channels rounded to 1/1000, so colours that compare equal almost always hash alike.</summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(round(r), round(g), round(b), round(a));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }

        private static long round(float f)
        {
            return (long)Math.Round(f * 1000.0);
        }
    }
}
