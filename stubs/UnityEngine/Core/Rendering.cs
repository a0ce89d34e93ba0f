// Stand-ins for UnityEngine's Mesh, MeshFilter, Renderer, Material, Shader and textures. They keep the data a
// script sets and reads back; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        List<Vector3> m_vertices = new List<Vector3>(), m_normals = new List<Vector3>();
        List<Vector2> m_uv = new List<Vector2>();
        List<int[]> m_submeshes = new List<int[]> { new int[0] };
        public Mesh() { name = ""; }

        public Vector3[] vertices { get { return m_vertices.ToArray(); } set { m_vertices = new List<Vector3>(value); } }
        public int vertexCount { get { return m_vertices.Count; } }
        public int[] triangles
        {
            get { return m_submeshes.SelectMany(s => s).ToArray(); }
            set { CheckIndices(value); m_submeshes = new List<int[]> { (int[])value.Clone() }; }
        }
        public int subMeshCount
        {
            get { return m_submeshes.Count; }
            set { while (m_submeshes.Count < value) m_submeshes.Add(new int[0]); if (value < m_submeshes.Count) m_submeshes.RemoveRange(value, m_submeshes.Count - value); }
        }
        public Bounds bounds { get; set; }

        public void SetVertices(List<Vector3> inVertices) { m_vertices = new List<Vector3>(inVertices); RecalculateBounds(); }
        public void SetNormals(List<Vector3> inNormals) { m_normals = new List<Vector3>(inNormals); }
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) m_uv = new List<Vector2>(uvs); }
        public void SetTriangles(int[] triangles, int submesh) { SetTriangles(triangles, submesh, true); }
        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds)
        {
            if (submesh < 0 || submesh >= m_submeshes.Count) throw new IndexOutOfRangeException("Failed setting triangles. Submesh index is out of bounds.");
            CheckIndices(triangles);
            m_submeshes[submesh] = (int[])triangles.Clone();
        }
        public int[] GetTriangles(int submesh) { return (int[])m_submeshes[submesh].Clone(); }
        void CheckIndices(int[] indices)
        {
            if (indices.Length % 3 != 0) throw new ArgumentException("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
            if (indices.Any(i => i < 0 || i >= m_vertices.Count)) throw new ArgumentException("Failed setting triangles. Some indices are referencing out of bounds vertices.");
        }
        public void RecalculateBounds()
        {
            if (m_vertices.Count == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(m_vertices[0], Vector3.zero);
            foreach (Vector3 v in m_vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals()
        {
            var n = new Vector3[m_vertices.Count];
            foreach (int[] sub in m_submeshes)
                for (int i = 0; i + 2 < sub.Length; i += 3)
                {
                    Vector3 f = Vector3.Cross(m_vertices[sub[i + 1]] - m_vertices[sub[i]], m_vertices[sub[i + 2]] - m_vertices[sub[i]]);
                    n[sub[i]] += f; n[sub[i + 1]] += f; n[sub[i + 2]] += f;
                }
            m_normals = n.Select(v => v.normalized).ToList();
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
        /// <summary>As in the engine, reading mesh gives this filter a mesh of its own.</summary>
        public Mesh mesh { get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; } set { m_mesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        public Material material
        {
            get { return m_materials.FirstOrDefault(); }
            set { if (m_materials.Length == 0) m_materials = new[] { value }; else m_materials[0] = value; }
        }
        public Material[] materials { get { return (Material[])m_materials.Clone(); } set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
        public Bounds bounds
        {
            get
            {
                Mesh m = GetComponent<MeshFilter>()?.sharedMesh;
                if (m == null) return new Bounds(transform.position, Vector3.zero);
                Vector3[] vs = m.vertices;
                if (vs.Length == 0) return new Bounds(transform.position, Vector3.zero);
                var b = new Bounds(transform.TransformPoint(vs[0]), Vector3.zero);
                foreach (Vector3 v in vs) b.Encapsulate(transform.TransformPoint(v));
                return b;
            }
        }
    }
    public class MeshRenderer : Renderer { }

    public sealed class Shader : Object
    {
        Shader(string name) { this.name = name; }
        public static Shader Find(string name) { return new Shader(name); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return m_props.TryGetValue("_MainTex_Scale", out object v) ? (Vector2)v : Vector2.one; } set { m_props["_MainTex_Scale"] = value; } }
        public void SetColor(string name, Color value) { m_props[name] = value; }
        public Color GetColor(string name) { return m_props.TryGetValue(name, out object v) ? (Color)v : Color.white; }
        public void SetTexture(string name, Texture value) { m_props[name] = value; }
        public Texture GetTexture(string name) { return m_props.TryGetValue(name, out object v) ? (Texture)v : null; }
        public void SetFloat(string name, float value) { m_props[name] = value; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps the size and pixels a script gives it; LoadImage reads the size from a PNG or JPEG header
    /// and leaves the pixels blank.</summary>
    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        public Texture2D(int width, int height) { Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        void Resize(int w, int h) { width = w; height = h; m_pixels = Enumerable.Repeat(Color.white, Math.Max(0, w * h)).ToArray(); }
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (ImageSize(data, out int w, out int h)) { Resize(w, h); return true; }
            Resize(8, 8);
            return false;
        }
        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
        public Color GetPixel(int x, int y) { return m_pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }
        public void SetPixels(Color[] colors) { m_pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>Copies the rect of the active render target (RenderTexture.active, else the screen) into the
        /// texture at (destX, destY). Nothing is ever drawn here, so the source pixels are blank (clear black).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.clear);
        }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public byte[] EncodeToJPG() { return new byte[0]; }
    }
}

namespace UnityEngine
{
    /// <summary>A texture a camera renders into: keeps its size; the active one is what ReadPixels reads.</summary>
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
    }

    /// <summary>Layer names and masks. The built-in layers have their engine numbers; the project's own layers
    /// (named in its project settings, which are not in the tree) get the free numbers from 8 up in the order
    /// they are first named.</summary>
    public struct LayerMask
    {
        static readonly System.Collections.Generic.List<string> s_names = new System.Collections.Generic.List<string>(
            new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" });
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = s_names.IndexOf(layerName);
            if (i >= 0) return i;
            if (s_names.Count >= 32) return -1;
            s_names.Add(layerName);
            return s_names.Count - 1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public enum CursorMode { Auto }

    /// <summary>The mouse cursor: keeps the texture and hot spot a script sets.</summary>
    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; Cursor.hotspot = hotspot; }
    }
}
