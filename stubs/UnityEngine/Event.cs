// Stand-in for the Unity engine: Event and EventType, the input event of the current OnGUI pass. Not Unity's code; written from the game's callers.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
        Layout = 8,
        Used = 12
    }

    public class Event
    {
        /// <summary>The event of the running OnGUI pass; the frame loop (host) sets it before each pass.</summary>
        public static Event current { get; set; }

        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }

        /// <summary>GUI coordinates (origin top-left), relative to the window inside GUI.Window.</summary>
        public Vector2 mousePosition { get; set; }

        /// <summary>Marks the event as taken by a control, so later controls of the pass ignore it.</summary>
        internal void use()
        {
            if (type != EventType.Repaint && type != EventType.Layout)
            {
                type = EventType.Used;
            }
        }
    }
}
