// Stand-ins for UnityEngine's Mesh, MeshFilter, Renderer, Material, Shader and textures. They keep the data a
// script sets and reads back; nothing is drawn. A texture encodes its pixels as PNG or JPEG for real.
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
            // Bounds are left as they were, unlike Unity, where assigning triangles recalculates
            // the bounding volume; call RecalculateBounds afterwards when bounds matter.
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
        /// <summary>
        /// UV sets for channels other than 0 are dropped here, unlike Unity, which keeps a separate
        /// set for each channel from 0 to 7.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) m_uv = new List<Vector2>(uvs); }
        public void SetTriangles(int[] triangles, int submesh) { SetTriangles(triangles, submesh, true); }
        /// <summary>
        /// calculateBounds is ignored and bounds are never recalculated here, unlike Unity, which
        /// recalculates them when it is true (as the two-argument overload passes).
        /// </summary>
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
        /// <summary>
        /// One field backs both sharedMesh and mesh, so reading mesh returns the assigned mesh
        /// itself, shared with every filter holding it, and creates one only when none is set,
        /// unlike Unity, which gives the filter its own copy on first read.
        /// </summary>
        Mesh m_mesh;
        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
        /// <summary>As in the engine, reading mesh gives this filter a mesh of its own.</summary>
        public Mesh mesh { get { if (m_mesh == null) m_mesh = new Mesh(); return m_mesh; } set { m_mesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        /// <summary>
        /// Reading gives the first material itself, so changes reach every renderer holding it,
        /// unlike Unity, which instantiates a copy for this renderer on first read; with no
        /// materials it gives null.
        /// </summary>
        public Material material
        {
            get { return m_materials.FirstOrDefault(); }
            set { if (m_materials.Length == 0) m_materials = new[] { value }; else m_materials[0] = value; }
        }
        /// <summary>
        /// Only the array is copied, not the materials in it, unlike Unity, which instantiates
        /// copies of the materials on first read.
        /// </summary>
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
    public class SkinnedMeshRenderer : Renderer { }

    public sealed class Shader : Object
    {
        Shader(string name) { this.name = name; }
        /// <summary>
        /// Every name gives a new shader, unlike Unity, which returns null when no shader of that
        /// name exists.
        /// </summary>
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
        /// <summary>Rendering does nothing: the pass is always there.</summary>
        public bool SetPass(int pass) { return true; }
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
        /// <summary>
        /// format and mipChain are ignored and pixels always keep their alpha, unlike Unity, where
        /// an RGB24 texture has no alpha channel.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        void Resize(int w, int h) { width = w; height = h; m_pixels = Enumerable.Repeat(Color.white, Math.Max(0, w * h)).ToArray(); }
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        /// <summary>
        /// markNonReadable is ignored and the pixels stay readable, unlike Unity, where true frees
        /// the readable copy so later GetPixels calls fail.
        /// </summary>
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
        /// <summary>The pixels as a PNG file: 8-bit RGBA, rows top first (the texture's last row), no filter, zlib.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = m_pixels[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var idat = new System.IO.MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(idat, System.IO.Compression.CompressionLevel.Optimal, true))
                raw.WriteTo(z);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, width);
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8; header[9] = 6;       // 8 bits a channel, RGBA
            PngChunk(png, "IHDR", header);
            PngChunk(png, "IDAT", idat.ToArray());
            PngChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PngChunk(System.IO.Stream png, string type, byte[] data)
        {
            var b = new byte[4];
            System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
            png.Write(b);
            byte[] typeAndData = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(typeAndData);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in typeAndData)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(b, ~crc);
            png.Write(b);
        }
        /// <summary>The pixels as a baseline JPEG file (quality 75, YCbCr without subsampling, one quantisation and one
        /// pair of Huffman tables, the example tables of the JPEG standard, Annex K, for all three components).</summary>
        public byte[] EncodeToJPG()
        {
            var q = new int[64];
            for (int i = 0; i < 64; i++) q[i] = Math.Clamp((JpgLuma[i] * 50 + 50) / 100, 1, 255);
            var o = new System.IO.MemoryStream();
            o.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xDB, 0, 67, 0 });
            for (int i = 0; i < 64; i++) o.WriteByte((byte)q[JpgZig[i]]);
            o.Write(new byte[] { 0xFF, 0xC0, 0, 17, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3, 1, 0x11, 0, 2, 0x11, 0, 3, 0x11, 0 });
            o.Write(new byte[] { 0xFF, 0xC4, 0, (byte)(2 + 1 + 16 + 12 + 1 + 16 + 162), 0x00 });
            o.Write(JpgDcBits); for (int v = 0; v < 12; v++) o.WriteByte((byte)v);
            o.WriteByte(0x10); o.Write(JpgAcBits); o.Write(JpgAcVals);
            o.Write(new byte[] { 0xFF, 0xDA, 0, 12, 3, 1, 0, 2, 0, 3, 0, 0, 63, 0 });
            var dc = JpgCodes(JpgDcBits, Enumerable.Range(0, 12).Select(v => (byte)v).ToArray());
            var ac = JpgCodes(JpgAcBits, JpgAcVals);
            int acc = 0, n = 0;
            void Bits(int code, int len)
            {
                for (int b = len - 1; b >= 0; b--)
                {
                    acc = (acc << 1) | ((code >> b) & 1);
                    if (++n == 8) { o.WriteByte((byte)acc); if (acc == 0xFF) o.WriteByte(0); acc = n = 0; }
                }
            }
            void Value(int v, int size) { if (size > 0) Bits(v >= 0 ? v : v + (1 << size) - 1, size); }
            int Size(int v) { int a = Math.Abs(v), k = 0; while (a > 0) { a >>= 1; k++; } return k; }
            var pred = new int[3];
            var block = new float[3, 64];
            for (int by = 0; by < height; by += 8)
                for (int bx = 0; bx < width; bx += 8)
                {
                    for (int i = 0; i < 64; i++)
                    {
                        Color32 c = m_pixels[(height - 1 - Math.Min(by + i / 8, height - 1)) * width + Math.Min(bx + i % 8, width - 1)];
                        block[0, i] = 0.299f * c.r + 0.587f * c.g + 0.114f * c.b - 128;
                        block[1, i] = -0.168736f * c.r - 0.331264f * c.g + 0.5f * c.b;
                        block[2, i] = 0.5f * c.r - 0.418688f * c.g - 0.081312f * c.b;
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        var z = new int[64];
                        for (int u = 0; u < 8; u++)
                            for (int v = 0; v < 8; v++)
                            {
                                double sum = 0;
                                for (int y = 0; y < 8; y++)
                                    for (int x = 0; x < 8; x++)
                                        sum += block[k, y * 8 + x] * Math.Cos((2 * x + 1) * v * Math.PI / 16) * Math.Cos((2 * y + 1) * u * Math.PI / 16);
                                sum *= 0.25 * (u == 0 ? Math.Sqrt(0.5) : 1) * (v == 0 ? Math.Sqrt(0.5) : 1);
                                z[u * 8 + v] = (int)Math.Round(sum / q[u * 8 + v]);
                            }
                        int diff = z[0] - pred[k], s = Size(diff);
                        pred[k] = z[0];
                        Bits(dc[s].code, dc[s].len); Value(diff, s);
                        int run = 0;
                        for (int i = 1; i < 64; i++)
                        {
                            int a = z[JpgZig[i]];
                            if (a == 0) { run++; continue; }
                            while (run > 15) { Bits(ac[0xF0].code, ac[0xF0].len); run -= 16; }
                            s = Size(a);
                            Bits(ac[(run << 4) | s].code, ac[(run << 4) | s].len); Value(a, s);
                            run = 0;
                        }
                        if (run > 0) Bits(ac[0].code, ac[0].len);
                    }
                }
            if (n > 0) Bits((1 << (8 - n)) - 1, 8 - n);
            o.Write(new byte[] { 0xFF, 0xD9 });
            return o.ToArray();
        }

        static (int code, int len)[] JpgCodes(byte[] bits, byte[] vals)
        {
            var codes = new (int, int)[256];
            int code = 0, k = 0;
            for (int len = 1; len <= 16; len++, code <<= 1)
                for (int i = 0; i < bits[len - 1]; i++) codes[vals[k++]] = (code++, len);
            return codes;
        }

        static readonly int[] JpgZig = { 0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21,
            28, 35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63 };
        static readonly int[] JpgLuma = { 16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29,
            51, 87, 80, 62, 18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };
        static readonly byte[] JpgDcBits = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        static readonly byte[] JpgAcBits = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
        static readonly byte[] JpgAcVals = {
            0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07, 0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08,
            0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0, 0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
            0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59,
            0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
            0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6,
            0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
            0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa };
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
            // Unlike Unity, which gives -1 for any name not defined in the project, an unknown
            // name here always gets a number until all 32 are taken; only then, or for a null or
            // empty name, is -1 returned.
            if (s_names.Count >= 32) return -1;
            s_names.Add(layerName);
            return s_names.Count - 1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            // Because NameToLayer adds unknown names, every non-empty name sets a bit here while
            // fewer than 32 layers are used, whereas Unity leaves names it does not know out of
            // the mask.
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
