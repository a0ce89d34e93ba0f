// Stand-ins for UnityEngine's Resources, TextAsset, PlayerPrefs, Input and Screen. Resources reads the files
// shipped in the output's Resources folder (and what a run registers in place of a prefab); PlayerPrefs keep
// their values in a file; Input and Screen are state that a run sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        /// <summary>The folder that holds the shipped resources: the output folder's Resources.</summary>
        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        /// <summary>Makes Load return obj for a path, as a prefab at that path would.</summary>
        internal static void Register(string path, Object obj) { s_registered[path] = obj; }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (s_registered.TryGetValue(path, out Object o) && o && AsType(o, type) != null) return AsType(o, type);
            string file = FindFile(path);
            if (file == null) return null;
            return FromFile(file, type);
        }
        /// <summary>A prefab (GameObject) asked for as a component type gives that component of its root, as in the engine.</summary>
        static Object AsType(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
        static Object FromFile(string file, Type type)
        {
            byte[] bytes = File.ReadAllBytes(file);
            string name = Path.GetFileNameWithoutExtension(file);
            if (type.IsAssignableFrom(typeof(TextAsset)) && !IsImage(file)) return new TextAsset(bytes) { name = name };
            if (type.IsAssignableFrom(typeof(Texture2D)) && IsImage(file)) { var t = new Texture2D(2, 2) { name = name }; t.LoadImage(bytes); return t; }
            if (type == typeof(Sprite) && IsImage(file))
            {
                var t = new Texture2D(2, 2) { name = name }; t.LoadImage(bytes);
                return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            }
            return null;
        }
        static bool IsImage(string file) { string e = Path.GetExtension(file).ToLowerInvariant(); return e == ".png" || e == ".jpg" || e == ".jpeg"; }
        static string FindFile(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            var list = new List<Object>();
            string prefix = path.Trim('/');
            foreach (var pair in s_registered)
            {
                if (!pair.Value || AsType(pair.Value, type) == null) continue;
                if (prefix.Length == 0 || pair.Key == prefix || pair.Key.StartsWith(prefix + "/")) list.Add(AsType(pair.Value, type));
            }
            string dir = Path.Combine(Root, prefix);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f))
                {
                    Object o = f.EndsWith(".meta") ? null : FromFile(f, type);
                    if (o != null) list.Add(o);
                }
            return list.ToArray();
        }
        /// <summary>
        /// Nothing is released here, unlike Unity, where the asset's memory is freed and the asset
        /// is loaded again on its next use.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name }; }
        /// <summary>
        /// pixelsPerUnit is ignored and the sprite keeps no such value, unlike Unity, where it sets
        /// the sprite's size in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) s_values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return s_values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value))); }
        /// <summary>
        /// Every set and every delete writes the whole file at once, unlike Unity, which writes to
        /// disk only on Save or when the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here and start at 1920 by 1080 whatever the display, unlike
        /// Unity, where they are read-only and give the current window size.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
