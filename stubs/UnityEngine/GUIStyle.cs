// Stand-in for the Unity engine: GUIStyle, GUIStyleState, GUIContent, TextAnchor and TextEditor. Not Unity's code; written from the game's callers.
using System;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperCenter = 1,
        MiddleLeft = 3,
        MiddleCenter = 4
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIContent
    {
        public GUIContent(string sText)
        {
            text = sText;
        }

        public string text { get; set; }
    }

    /// <summary>Only the type is used (a field that is never read).</summary>
    public class TextEditor
    {
    }

    /// <summary>Text is measured with a fixed width per character: half the font size wide, 1.2 font sizes per line
    /// (font size 0 stands for the default 13).</summary>
    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public Font font { get; set; }
        public bool wordWrap { get; set; }
        public Vector2 contentOffset { get; set; }

        /// <summary>Width of the longest line and height of all lines, without wrapping.</summary>
        public Vector2 CalcSize(GUIContent kContent)
        {
            string[] asLines = lines(kContent);
            int nLongest = 0;
            foreach (string sLine in asLines)
            {
                nLongest = Math.Max(nLongest, sLine.Length);
            }
            return new Vector2(nLongest * charWidth(), asLines.Length * lineHeight());
        }

        /// <summary>Height of the text drawn at the given width; with wordWrap lines break between words.</summary>
        public float CalcHeight(GUIContent kContent, float fWidth)
        {
            string[] asLines = lines(kContent);
            if (!wordWrap)
            {
                return asLines.Length * lineHeight();
            }
            int nPerLine = Math.Max(1, (int)Math.Floor(fWidth / charWidth() + 1e-4f));
            int nCount = 0;
            foreach (string sLine in asLines)
            {
                nCount += wrappedLines(sLine, nPerLine);
            }
            return nCount * lineHeight();
        }

        internal float charWidth()
        {
            return 0.5f * size();
        }

        internal float lineHeight()
        {
            return 1.2f * size();
        }

        private int size()
        {
            return fontSize > 0 ? fontSize : 13;
        }

        private static string[] lines(GUIContent kContent)
        {
            string sText = kContent == null || kContent.text == null ? string.Empty : kContent.text;
            return sText.Replace("\r\n", "\n").Split('\n');
        }

        /// <summary>Greedy wrap at spaces; a word longer than a line is cut into line-sized pieces.</summary>
        private static int wrappedLines(string sLine, int nPerLine)
        {
            int nLines = 1;
            int nUsed = 0;
            foreach (string sWord in sLine.Split(' '))
            {
                int nLength = sWord.Length;
                int nNeeded = nUsed == 0 ? nLength : nUsed + 1 + nLength;
                if (nNeeded <= nPerLine)
                {
                    nUsed = nNeeded;
                    continue;
                }
                if (nUsed > 0)
                {
                    nLines++;
                }
                while (nLength > nPerLine)
                {
                    nLines++;
                    nLength -= nPerLine;
                }
                nUsed = nLength;
            }
            return nLines;
        }
    }
}
