// Stand-in for the Unity engine: GUI (immediate-mode controls), GuiHost and GuiRecord (what the host sees and clicks). Not Unity's code; written from the game's callers.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Host: one control drawn in the Repaint pass. Rect is absolute, in GUI coordinates (origin top-left).</summary>
    public class GuiRecord
    {
        /// <summary>"Label", "Button", "TextField", "Toggle", "SelectionGrid" (one record per cell), "Texture" or "Window".</summary>
        public string Kind;
        public Rect Rect;
        public string Text;
        /// <summary>Name of the drawn texture, or of the style's background for the other kinds; null when none.</summary>
        public string TextureName;
        /// <summary>GUI.depth when drawn.</summary>
        public int Depth;
        /// <summary>Toggle: checked; SelectionGrid: the selected cell.</summary>
        public bool Selected;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" [{2}] ({3:F0}, {4:F0}, {5:F0}, {6:F0}) depth {7}{8}",
                Kind, Text, TextureName, Rect.x, Rect.y, Rect.width, Rect.height, Depth, Selected ? " selected" : "");
        }
    }

    /// <summary>Host: feeds input events to the OnGUI passes and keeps what the Repaint pass drew.</summary>
    public static class GuiHost
    {
        private static Queue<Event> ms_kQueued = new Queue<Event>();

        /// <summary>Host: what the last Repaint pass drew, in drawing order.</summary>
        public static List<GuiRecord> Drawn = new List<GuiRecord>();

        /// <summary>Host (called by the frame loop): the events of this frame's OnGUI passes, the queued input
        /// events first, then one Repaint event. Drawn is cleared when the Repaint pass begins.</summary>
        public static IEnumerable<Event> beginFrame()
        {
            while (ms_kQueued.Count > 0)
            {
                yield return ms_kQueued.Dequeue();
            }
            Event kRepaint = new Event();
            kRepaint.type = EventType.Repaint;
            kRepaint.keyCode = KeyCode.None;
            kRepaint.mousePosition = mouse();
            Drawn.Clear();
            yield return kRepaint;
        }

        /// <summary>Host (called by the frame loop after the last OnGUI pass).</summary>
        public static void endFrame()
        {
            GUI.endFrame();
        }

        /// <summary>Host: a mouse click at a GUI point (origin top-left): MouseDown, then MouseUp.</summary>
        public static void click(Vector2 kGuiPoint)
        {
            Event kDown = new Event();
            kDown.type = EventType.MouseDown;
            kDown.mousePosition = kGuiPoint;
            ms_kQueued.Enqueue(kDown);
            Event kUp = new Event();
            kUp.type = EventType.MouseUp;
            kUp.mousePosition = kGuiPoint;
            ms_kQueued.Enqueue(kUp);
        }

        /// <summary>Host: a key press for the GUI; c is the typed character or '\0'.</summary>
        public static void keyDown(KeyCode k, char c)
        {
            Event kEvent = new Event();
            kEvent.type = EventType.KeyDown;
            kEvent.keyCode = k;
            kEvent.character = c;
            kEvent.mousePosition = mouse();
            ms_kQueued.Enqueue(kEvent);
        }

        private static Vector2 mouse()
        {
            Vector3 kScreen = Input.mousePosition;
            return new Vector2(kScreen.x, Screen.height - kScreen.y);
        }
    }

    /// <summary>Controls answer the pass's Event.current: a click is a MouseUp inside the rect (the MouseDown inside
    /// it is taken too), keys go to the focused text field, and the Repaint pass records into GuiHost.Drawn. A control
    /// that takes an event marks it used, so later controls of the pass do not see it.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int nId);

        private static Event ms_kPass;
        private static Vector2 ms_kOffset;
        private static string ms_sNextName;
        private static string ms_sFocusName;
        private static int ms_nClickedField = -1;
        private static int ms_nFields;
        private static int ms_nLastPassFields;
        private static bool ms_bNamedSeen;
        private static bool ms_bNamedSeenLastPass;

        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;

        public static void Label(Rect kRect, string sText)
        {
            Label(kRect, sText, null);
        }

        public static void Label(Rect kRect, string sText, GUIStyle kStyle)
        {
            current();
            record("Label", kRect, sText, background(kStyle), false);
        }

        public static void DrawTexture(Rect kRect, Texture kTexture)
        {
            DrawTexture(kRect, kTexture, ScaleMode.StretchToFill);
        }

        public static void DrawTexture(Rect kRect, Texture kTexture, ScaleMode eScaleMode)
        {
            current();
            if (kTexture == null)
            {
                return;
            }
            record("Texture", kRect, string.Empty, kTexture.name, false);
        }

        public static bool Button(Rect kRect, string sText, GUIStyle kStyle)
        {
            Event kEvent = current();
            takeName();
            record("Button", kRect, sText, background(kStyle), false);
            return clicked(kEvent, kRect);
        }

        public static bool Toggle(Rect kRect, bool bValue, string sText, GUIStyle kStyle)
        {
            Event kEvent = current();
            takeName();
            if (clicked(kEvent, kRect))
            {
                bValue = !bValue;
            }
            record("Toggle", kRect, sText, background(kStyle), bValue);
            return bValue;
        }

        /// <summary>Cells are laid out left to right in xCount columns over the rect; returns the clicked cell, else selected.</summary>
        public static int SelectionGrid(Rect kRect, int nSelected, string[] asTexts, int nXCount, GUIStyle kStyle)
        {
            Event kEvent = current();
            takeName();
            int nCount = asTexts == null ? 0 : asTexts.Length;
            int nColumns = nXCount < 1 ? 1 : nXCount;
            int nRows = (nCount + nColumns - 1) / nColumns;
            if (nCount == 0)
            {
                return nSelected;
            }
            float fCellWidth = kRect.width / nColumns;
            float fCellHeight = kRect.height / nRows;
            int nResult = nSelected;
            for (int i = 0; i < nCount; i++)
            {
                Rect kCell = new Rect(kRect.x + (i % nColumns) * fCellWidth, kRect.y + (i / nColumns) * fCellHeight, fCellWidth, fCellHeight);
                if (clicked(kEvent, kCell))
                {
                    nResult = i;
                }
                record("SelectionGrid", kCell, asTexts[i], background(kStyle), i == nSelected);
            }
            return nResult;
        }

        /// <summary>Keyboard focus: the field named by the last FocusControl, else the field last clicked, else the
        /// first field drawn in the pass. Takes printable characters and Backspace.</summary>
        public static string TextField(Rect kRect, string sText, GUIStyle kStyle)
        {
            Event kEvent = current();
            string sName = takeName();
            int nIndex = ms_nFields++;
            if (sName != null && sName == ms_sFocusName)
            {
                ms_bNamedSeen = true;
            }
            if (sText == null)
            {
                sText = string.Empty;
            }
            if (kEvent != null && enabled)
            {
                if (kEvent.type == EventType.MouseDown && kRect.Contains(kEvent.mousePosition))
                {
                    ms_nClickedField = nIndex;
                    ms_sFocusName = null;
                    kEvent.use();
                }
                else if (kEvent.type == EventType.KeyDown && focused(nIndex, sName))
                {
                    if (kEvent.keyCode == KeyCode.Backspace)
                    {
                        if (sText.Length > 0)
                        {
                            sText = sText.Substring(0, sText.Length - 1);
                        }
                        kEvent.use();
                    }
                    else if (kEvent.character != '\0' && !char.IsControl(kEvent.character))
                    {
                        sText += kEvent.character;
                        kEvent.use();
                    }
                }
            }
            record("TextField", kRect, sText, background(kStyle), false);
            return sText;
        }

        /// <summary>Draws the window and calls its function at once; inside it, rects and Event.current.mousePosition
        /// are relative to the window's rect.</summary>
        public static Rect Window(int nId, Rect kRect, WindowFunction kFunction, string sTitle, GUIStyle kStyle)
        {
            Event kEvent = current();
            takeName();
            record("Window", kRect, sTitle, background(kStyle), false);
            if (kFunction == null)
            {
                return kRect;
            }
            Vector2 kShift = new Vector2(kRect.x, kRect.y);
            Vector2 kOldOffset = ms_kOffset;
            ms_kOffset = kOldOffset + kShift;
            if (kEvent != null)
            {
                kEvent.mousePosition = kEvent.mousePosition - kShift;
            }
            try
            {
                kFunction(nId);
            }
            finally
            {
                ms_kOffset = kOldOffset;
                if (kEvent != null)
                {
                    kEvent.mousePosition = kEvent.mousePosition + kShift;
                }
            }
            return kRect;
        }

        /// <summary>Names the next control that takes input (not Label or DrawTexture), for FocusControl.</summary>
        public static void SetNextControlName(string sName)
        {
            current();
            ms_sNextName = sName;
        }

        /// <summary>Gives keyboard focus to the text field of that name, from this pass on.</summary>
        public static void FocusControl(string sName)
        {
            current();
            ms_sFocusName = sName;
            ms_nClickedField = -1;
        }

        internal static void endFrame()
        {
            ms_kPass = null;
            ms_kOffset = Vector2.zero;
            ms_sNextName = null;
        }

        /// <summary>The pass's event; a new event starts a new pass.</summary>
        private static Event current()
        {
            Event kEvent = Event.current;
            if (!ReferenceEquals(kEvent, ms_kPass))
            {
                ms_kPass = kEvent;
                ms_kOffset = Vector2.zero;
                ms_sNextName = null;
                ms_nLastPassFields = ms_nFields;
                ms_nFields = 0;
                ms_bNamedSeenLastPass = ms_bNamedSeen;
                ms_bNamedSeen = false;
            }
            return kEvent;
        }

        private static string takeName()
        {
            string sName = ms_sNextName;
            ms_sNextName = null;
            return sName;
        }

        private static bool focused(int nIndex, string sName)
        {
            if (ms_sFocusName != null)
            {
                if (sName == ms_sFocusName)
                {
                    return true;
                }
                if (ms_bNamedSeen || ms_bNamedSeenLastPass)
                {
                    return false;
                }
            }
            if (ms_nClickedField >= 0 && (ms_nClickedField < ms_nFields || ms_nClickedField < ms_nLastPassFields))
            {
                return nIndex == ms_nClickedField;
            }
            return nIndex == 0;
        }

        /// <summary>True for the MouseUp inside the rect while enabled; a MouseDown inside is taken as well.</summary>
        private static bool clicked(Event kEvent, Rect kRect)
        {
            if (kEvent == null || !enabled || !kRect.Contains(kEvent.mousePosition))
            {
                return false;
            }
            if (kEvent.type == EventType.MouseDown)
            {
                kEvent.use();
            }
            else if (kEvent.type == EventType.MouseUp)
            {
                kEvent.use();
                return true;
            }
            return false;
        }

        private static void record(string sKind, Rect kRect, string sText, string sTextureName, bool bSelected)
        {
            if (ms_kPass == null || ms_kPass.type != EventType.Repaint)
            {
                return;
            }
            GuiRecord kRecord = new GuiRecord();
            kRecord.Kind = sKind;
            kRecord.Rect = new Rect(kRect.x + ms_kOffset.x, kRect.y + ms_kOffset.y, kRect.width, kRect.height);
            kRecord.Text = sText == null ? string.Empty : sText;
            kRecord.TextureName = sTextureName;
            kRecord.Depth = depth;
            kRecord.Selected = bSelected;
            GuiHost.Drawn.Add(kRecord);
        }

        private static string background(GUIStyle kStyle)
        {
            if (kStyle == null || kStyle.normal == null || kStyle.normal.background == null)
            {
                return null;
            }
            return kStyle.normal.background.name;
        }
    }
}
