// Stand-in for the Unity engine: Input, Event, EventType and KeyCode, as the host set them for the
// frame (Host.SetKeys, Host.SetEvent).
using System;

namespace UnityEngine
{
    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];

        public static bool anyKeyDown { get { return keys.Length > 0; } }
        public static bool GetKeyDown(KeyCode key) { return Array.IndexOf(keys, key) >= 0; }
    }

    public class Event
    {
        /// <summary>
        /// Unity lets any code set Event.current; here only the host sets it, and Host.Step clears
        /// it when each frame ends.
        /// </summary>
        public static Event current { get; internal set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
