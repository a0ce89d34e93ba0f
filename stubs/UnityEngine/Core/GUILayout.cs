// Stand-ins for UnityEngine's GUILayout (Button), GUISkin, GUIStyle/GUIStyleState and Font, written from the
// callers and the scripting docs. Nothing is drawn; a GUIStyle keeps what a script sets.
// Layout rule: each script's OnGUI starts a new layout at the screen's top-left corner; GUILayout.Button
// places its buttons top-down in call order, each Margin px in from the left and right screen edges and
// ButtonHeight px high, with Margin px above each (button i spans y = Margin + i * (ButtonHeight + Margin)
// down to ButtonHeight below that, y from the top). A button reports a click as GUI.Button does: true in
// the frame the left mouse button is released inside its rect.
namespace UnityEngine
{
    public static class GUILayout
    {
        public const float ButtonHeight = 20f, Margin = 4f;
        static int s_count;

        /// <summary>Called by the engine before each script's OnGUI: the layout starts at the top again.</summary>
        internal static void Begin() { s_count = 0; }

        /// <summary>The rect of the index-th button of an OnGUI's layout (y from the top).</summary>
        internal static Rect ButtonRect(int index)
        {
            return new Rect(Margin, Margin + index * (ButtonHeight + Margin), Screen.width - 2 * Margin, ButtonHeight);
        }

        public static bool Button(string text)
        {
            return GUI.Button(ButtonRect(s_count++), text);
        }
    }

    public sealed class Font : Object { }

    public sealed class GUISkin : Object
    {
        public Font font { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }
}
