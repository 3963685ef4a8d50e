// Stand-in for the Unity engine: Rect, an axis-aligned rectangle (GUI rects have their origin top-left). Not Unity's code; written from the game's callers.
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        private float m_fX;
        private float m_fY;
        private float m_fWidth;
        private float m_fHeight;

        public Rect(float fX, float fY, float fWidth, float fHeight)
        {
            m_fX = fX;
            m_fY = fY;
            m_fWidth = fWidth;
            m_fHeight = fHeight;
        }

        public float x
        {
            get { return m_fX; }
            set { m_fX = value; }
        }

        public float y
        {
            get { return m_fY; }
            set { m_fY = value; }
        }

        public float width
        {
            get { return m_fWidth; }
            set { m_fWidth = value; }
        }

        public float height
        {
            get { return m_fHeight; }
            set { m_fHeight = value; }
        }

        /// <summary>Moves the left edge and keeps the right edge.</summary>
        public float xMin
        {
            get { return m_fX; }
            set
            {
                float fMax = xMax;
                m_fX = value;
                m_fWidth = fMax - m_fX;
            }
        }

        /// <summary>Moves the top edge and keeps the bottom edge.</summary>
        public float yMin
        {
            get { return m_fY; }
            set
            {
                float fMax = yMax;
                m_fY = value;
                m_fHeight = fMax - m_fY;
            }
        }

        public float xMax
        {
            get { return m_fX + m_fWidth; }
            set { m_fWidth = value - m_fX; }
        }

        public float yMax
        {
            get { return m_fY + m_fHeight; }
            set { m_fHeight = value - m_fY; }
        }

        public Vector2 center
        {
            get { return new Vector2(m_fX + m_fWidth / 2f, m_fY + m_fHeight / 2f); }
        }

        /// <summary>True for xMin &lt;= x &lt; xMax and yMin &lt;= y &lt; yMax.</summary>
        public bool Contains(Vector2 k)
        {
            return k.x >= xMin && k.x < xMax && k.y >= yMin && k.y < yMax;
        }

        /// <summary>True when the two rects share some area.</summary>
        public bool Overlaps(Rect k)
        {
            return k.xMax > xMin && k.xMin < xMax && k.yMax > yMin && k.yMin < yMax;
        }

        public static bool operator ==(Rect kA, Rect kB)
        {
            return kA.m_fX == kB.m_fX && kA.m_fY == kB.m_fY && kA.m_fWidth == kB.m_fWidth && kA.m_fHeight == kB.m_fHeight;
        }

        public static bool operator !=(Rect kA, Rect kB)
        {
            return !(kA == kB);
        }

        public override bool Equals(object kOther)
        {
            return kOther is Rect && this == (Rect)kOther;
        }

        public override int GetHashCode()
        {
            return m_fX.GetHashCode() ^ (m_fWidth.GetHashCode() << 2) ^ (m_fY.GetHashCode() >> 2) ^ (m_fHeight.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_fX, m_fY, m_fWidth, m_fHeight);
        }
    }
}
