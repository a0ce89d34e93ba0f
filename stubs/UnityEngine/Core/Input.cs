// Stand-in for UnityEngine.Input: keys, mouse buttons, axes and the pointer position are state that a run
// sets, as a device would; a press or release counts as "Down"/"Up" for the frame that follows it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9, Escape = 27, Space = 32, Delete = 127,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        RightShift = 303, LeftShift = 304, LeftControl = 306,
        Mouse0 = 323, Mouse1 = 324
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_nextDown = new HashSet<KeyCode>(), s_nextUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        /// <summary>Presses (true) or releases (false) a key or mouse button, as a device would.</summary>
        internal static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_held.Add(key)) s_nextDown.Add(key);
            if (!pressed && s_held.Remove(key)) s_nextUp.Add(key);
        }
        internal static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }
        /// <summary>Called at the start of each frame: the presses since the last frame become this frame's Down/Up.</summary>
        internal static void NewFrame()
        {
            s_down.Clear(); s_down.UnionWith(s_nextDown); s_nextDown.Clear();
            s_up.Clear(); s_up.UnionWith(s_nextUp); s_nextUp.Clear();
        }

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static float GetAxis(string axisName) { return s_axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }
}
