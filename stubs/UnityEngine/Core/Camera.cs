// Stand-ins for UnityEngine's Camera, GL, GUI, ColorUtility and FontStyle. A camera projects as the engine
// documents (perspective or orthographic, looking along its forward axis) and draws nothing; the engine calls
// OnPostRender on the scripts of each enabled camera's object after LateUpdate. GL keeps the lines drawn in
// the current frame, GUI.Label the labels; GUI.Button reports a click (left button released inside its rect, y from the top).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        /// <summary>Viewport rect (0..1).</summary>
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>Layers the camera renders (LayerMask bits); all by default.</summary>
        public int cullingMask { get; set; } = -1;
        /// <summary>Where Render draws: a RenderTexture, or the screen when null.</summary>
        public RenderTexture targetTexture { get; set; }
        /// <summary>Renders the camera's view now: the stand-in draws nothing, so the target keeps its pixels.</summary>
        public void Render() { }

        /// <summary>The camera rendering now (set while OnPostRender runs), else null.</summary>
        public static Camera current { get; internal set; }
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        /// <summary>Viewport x,y run 0..1 across the view; z is the distance along the camera's forward axis.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        /// <summary>The world point at screen x,y and position.z along the camera's forward axis.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float vx = position.x / Screen.width * 2 - 1, vy = position.y / Screen.height * 2 - 1;
            float h = HalfHeight(position.z);
            return transform.position + transform.rotation * new Vector3(vx * h * aspect, vy * h, position.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = position.x / Screen.width * 2 - 1, vy = position.y / Screen.height * 2 - 1;
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, 0), r * Vector3.forward);
            float h = HalfHeight(1f);
            return new Ray(transform.position, r * new Vector3(vx * h * aspect, vy * h, 1f));
        }
    }

    public static class GL
    {
        public const int LINES = 1;
        static int s_mode = -1;
        static Color s_color = UnityEngine.Color.white;
        /// <summary>The line vertices drawn since the frame began (in pairs), with their colour.</summary>
        internal static readonly List<(Vector3 vertex, Color color)> s_lines = new List<(Vector3, Color)>();
        internal static void NewFrame() { s_lines.Clear(); }

        public static void LoadOrtho() { }
        public static void Begin(int mode) { s_mode = mode; }
        public static void End() { s_mode = -1; }
        public static void Color(Color c) { s_color = c; }
        public static void Vertex(Vector3 v) { if (s_mode == LINES) s_lines.Add((v, s_color)); }
    }

    public static class GUI
    {
        /// <summary>The labels drawn since the frame began, with their rects (y from the top).</summary>
        internal static readonly List<(Rect position, string text)> s_labels = new List<(Rect, string)>();
        internal static void NewFrame() { s_labels.Clear(); }
        /// <summary>The skin the GUI controls use (its font).</summary>
        public static GUISkin skin { get; set; } = new GUISkin();
        public static void Label(Rect position, string text) { s_labels.Add((position, text)); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
        /// <summary>True in the frame the left mouse button is released over the button.</summary>
        public static bool Button(Rect position, string text)
        {
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public enum FontStyle { Normal }

    public static class ColorUtility
    {
        static readonly Dictionary<string, Color> s_names = new Dictionary<string, Color>
        {
            { "red", new Color(1, 0, 0) }, { "cyan", new Color(0, 1, 1) }, { "blue", new Color(0, 0, 1) },
            { "darkblue", new Color(0, 0, 160 / 255f) }, { "lightblue", new Color(173 / 255f, 216 / 255f, 230 / 255f) },
            { "purple", new Color(128 / 255f, 0, 128 / 255f) }, { "yellow", new Color(1, 1, 0) }, { "lime", new Color(0, 1, 0) },
            { "fuchsia", new Color(1, 0, 1) }, { "magenta", new Color(1, 0, 1) }, { "white", new Color(1, 1, 1) },
            { "silver", new Color(192 / 255f, 192 / 255f, 192 / 255f) }, { "grey", new Color(0.5f, 0.5f, 0.5f) },
            { "black", new Color(0, 0, 0) }, { "orange", new Color(1, 165 / 255f, 0) }, { "brown", new Color(165 / 255f, 42 / 255f, 42 / 255f) },
            { "maroon", new Color(0.5f, 0, 0) }, { "green", new Color(0, 0.5f, 0) }, { "olive", new Color(0.5f, 0.5f, 0) },
            { "navy", new Color(0, 0, 0.5f) }, { "teal", new Color(0, 0.5f, 0.5f) }, { "aqua", new Color(0, 1, 1) },
        };
        /// <summary>"#RGB", "#RRGGBB", "#RGBA", "#RRGGBBAA", or a colour name; false (and a zero colour) otherwise.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default(Color);
            if (string.IsNullOrEmpty(htmlString)) return false;
            if (htmlString[0] != '#') return s_names.TryGetValue(htmlString.ToLowerInvariant(), out color);
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(ch => new string(ch, 2)));
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }
}
