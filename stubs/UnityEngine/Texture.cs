// Stand-in for the Unity engine: Texture and Texture2D, images that keep real pixels. Not Unity's code; written from the game's callers.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_nWidth;
        protected int m_nHeight;

        public int width
        {
            get { return m_nWidth; }
        }

        public int height
        {
            get { return m_nHeight; }
        }
    }

    /// <summary>Pixels are stored row by row from the bottom row up, so (0, 0) is the bottom-left pixel.</summary>
    public class Texture2D : Texture
    {
        private Color[] m_akPixels;

        /// <summary>A texture of the given size, all white.</summary>
        public Texture2D(int nWidth, int nHeight)
        {
            m_nWidth = Math.Max(nWidth, 1);
            m_nHeight = Math.Max(nHeight, 1);
            m_akPixels = new Color[m_nWidth * m_nHeight];
            for (int i = 0; i < m_akPixels.Length; i++)
            {
                m_akPixels[i] = Color.white;
            }
        }

        /// <summary>The pixel at x, y (origin bottom-left); coordinates outside the texture are clamped to its edge.</summary>
        public Color GetPixel(int nX, int nY)
        {
            nX = Mathf.Clamp(nX, 0, m_nWidth - 1);
            nY = Mathf.Clamp(nY, 0, m_nHeight - 1);
            return m_akPixels[nY * m_nWidth + nX];
        }

        /// <summary>Sets one pixel; coordinates outside the texture are ignored.</summary>
        public void SetPixel(int nX, int nY, Color kColor)
        {
            if (nX >= 0 && nX < m_nWidth && nY >= 0 && nY < m_nHeight)
            {
                m_akPixels[nY * m_nWidth + nX] = kColor;
            }
        }

        /// <summary>A copy of all pixels, bottom row first.</summary>
        public Color[] GetPixels()
        {
            return (Color[])m_akPixels.Clone();
        }

        /// <summary>Replaces all pixels (bottom row first); the array must hold width * height colours.</summary>
        public void SetPixels(Color[] akColors)
        {
            if (akColors == null || akColors.Length != m_akPixels.Length)
            {
                Debug.LogError("SetPixels called with invalid number of pixels in the array");
                return;
            }
            Array.Copy(akColors, m_akPixels, m_akPixels.Length);
        }

        /// <summary>Nothing to upload without a graphics device.</summary>
        public void Apply()
        {
        }

        /// <summary>Replaces size and pixels with a PNG or JPG image; false when the data is no image.</summary>
        public bool LoadImage(byte[] abData)
        {
            ImageResult kImage;
            try
            {
                kImage = ImageResult.FromMemory(abData, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (kImage == null || kImage.Data == null)
            {
                return false;
            }
            m_nWidth = kImage.Width;
            m_nHeight = kImage.Height;
            m_akPixels = new Color[m_nWidth * m_nHeight];
            byte[] abPixels = kImage.Data;
            for (int nY = 0; nY < m_nHeight; nY++)
            {
                // The image's first row is its top row.
                int nSource = (m_nHeight - 1 - nY) * m_nWidth * 4;
                int nTarget = nY * m_nWidth;
                for (int nX = 0; nX < m_nWidth; nX++)
                {
                    int i = nSource + nX * 4;
                    m_akPixels[nTarget + nX] = new Color(abPixels[i] / 255f, abPixels[i + 1] / 255f, abPixels[i + 2] / 255f, abPixels[i + 3] / 255f);
                }
            }
            return true;
        }
    }
}
