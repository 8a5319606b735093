// Stand-in for the Unity engine: Input (keys pressed and the mouse position set by the host through Engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        internal static Vector3 s_mousePosition;

        public static Vector3 mousePosition { get { return s_mousePosition; } }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_down.UnionWith(s_pending);
            s_pending.Clear();
        }
        internal static void Reset()
        {
            s_down.Clear();
            s_pending.Clear();
            s_mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
