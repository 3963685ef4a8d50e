// Stand-in for the Unity engine: Input (keys, mouse, touches, set by the host), Touch and TouchPhase. Not Unity's code; written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        /// <summary>Screen pixels, origin bottom-left.</summary>
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Key and button state is held between frames; the down and up edges last for the frame in which the
    /// host changed the state (Input.endFrame clears them).</summary>
    public static class Input
    {
        private static HashSet<KeyCode> ms_kHeld = new HashSet<KeyCode>();
        private static HashSet<KeyCode> ms_kDown = new HashSet<KeyCode>();
        private static HashSet<KeyCode> ms_kUp = new HashSet<KeyCode>();
        private static Vector3 ms_kMousePosition;
        private static Touch[] ms_akTouches = new Touch[0];

        public static bool GetKey(KeyCode k)
        {
            return ms_kHeld.Contains(k);
        }

        public static bool GetKeyDown(KeyCode k)
        {
            return ms_kDown.Contains(k);
        }

        public static bool GetKeyUp(KeyCode k)
        {
            return ms_kUp.Contains(k);
        }

        /// <summary>True in a frame in which any key or mouse button went down.</summary>
        public static bool anyKeyDown
        {
            get { return ms_kDown.Count > 0; }
        }

        /// <summary>Screen pixels, origin bottom-left.</summary>
        public static Vector3 mousePosition
        {
            get { return ms_kMousePosition; }
        }

        public static bool GetMouseButton(int n)
        {
            return GetKey(mouseKey(n));
        }

        public static bool GetMouseButtonDown(int n)
        {
            return GetKeyDown(mouseKey(n));
        }

        public static bool GetMouseButtonUp(int n)
        {
            return GetKeyUp(mouseKey(n));
        }

        public static int touchCount
        {
            get { return ms_akTouches.Length; }
        }

        public static Touch GetTouch(int n)
        {
            return ms_akTouches[n];
        }

        /// <summary>Host: press or release a key. A press also queues the GUI KeyDown events as Unity sends them: one
        /// with the key code, then one with the typed character (c, else lower-case letters, digits and space).</summary>
        public static void setKey(KeyCode k, bool bDown, char c = '\0')
        {
            if (bDown)
            {
                if (ms_kHeld.Add(k))
                {
                    ms_kDown.Add(k);
                    if (k < KeyCode.Mouse0 || k > KeyCode.Mouse2)
                    {
                        GuiHost.keyDown(k, '\0');
                        c = c != '\0' ? c : character(k);
                        if (c != '\0')
                        {
                            GuiHost.keyDown(KeyCode.None, c);
                        }
                    }
                }
            }
            else if (ms_kHeld.Remove(k))
            {
                ms_kUp.Add(k);
            }
        }

        /// <summary>Host: the mouse position in screen pixels, origin bottom-left.</summary>
        public static void setMousePosition(Vector3 kScreen)
        {
            ms_kMousePosition = kScreen;
        }

        /// <summary>Host: press or release mouse button n (0 left, 1 right, 2 middle); also KeyCode.Mouse0 + n.</summary>
        public static void setMouseButton(int n, bool bDown)
        {
            setKey(mouseKey(n), bDown);
        }

        /// <summary>Host: the touches of the coming frames (kept until set again).</summary>
        public static void setTouches(params Touch[] akTouches)
        {
            ms_akTouches = akTouches == null ? new Touch[0] : (Touch[])akTouches.Clone();
        }

        /// <summary>Host (called by the frame loop at the end of each frame): clears the down and up edges.</summary>
        public static void endFrame()
        {
            ms_kDown.Clear();
            ms_kUp.Clear();
        }

        private static KeyCode mouseKey(int n)
        {
            return KeyCode.Mouse0 + n;
        }

        private static char character(KeyCode k)
        {
            if ((k >= KeyCode.A && k <= KeyCode.Z) || (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) || k == KeyCode.Space)
            {
                return (char)(int)k;
            }
            return '\0';
        }
    }
}
