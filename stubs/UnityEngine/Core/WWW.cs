// Stand-in for UnityEngine's WWW: it fetches a URL in the background (file:// and plain paths from disk,
// http(s) over HttpClient) and is a yield instruction that waits until done, as the engine documents. `error`
// is null on success; `texture` decodes the bytes (a blank 2x2 texture if they are no image). `new WWW(url, form)`
// POSTs a WWWForm as multipart/form-data (its fields and files), as the engine does.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_http = new HttpClient();
        readonly Task<byte[]> m_task;

        public WWW(string url)
        {
            this.url = url;
            m_task = Task.Run(() => Fetch(url));
        }

        WWW(Task<byte[]> fetched, string url)
        {
            this.url = url;
            m_task = fetched;
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_task = Task.Run(() => Post(url, form));
        }

        static async Task<byte[]> Post(string url, WWWForm form)
        {
            using (var resp = await s_http.PostAsync(url, form.ToContent()))
            {
                if (!resp.IsSuccessStatusCode) throw new IOException((int)resp.StatusCode + " " + resp.ReasonPhrase);
                return await resp.Content.ReadAsByteArrayAsync();
            }
        }

        static async Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                using (var resp = await s_http.GetAsync(url))
                {
                    if (!resp.IsSuccessStatusCode) throw new IOException((int)resp.StatusCode + " " + resp.ReasonPhrase);
                    return await resp.Content.ReadAsByteArrayAsync();
                }
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring("file://".Length) : url;
            return File.ReadAllBytes(path);
        }

        public string url { get; }
        public bool isDone { get { return m_task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public string error
        {
            get
            {
                if (!isDone || !m_task.IsFaulted) return null;
                Exception e = m_task.Exception.GetBaseException();
                return string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message;
            }
        }
        public byte[] bytes { get { return isDone && error == null ? m_task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
        }
        /// <summary>Fetches an asset bundle and keeps it in the Caching stand-in, or takes it from there where that url and
        /// version were fetched.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            byte[] cached = Caching.Get(url, version);
            // as in the engine, a bundle downloaded here is stored in the cache once the download has succeeded
            WWW www = cached != null ? new WWW(Task.FromResult(cached), url)
                : new WWW(Task.Run(async () => { byte[] b = await Fetch(url); Caching.Put(url, version, b); return b; }), url);
            www.m_cacheVersion = version;
            return www;
        }
        int m_cacheVersion = -1;
        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone || error != null) return null;
                if (m_cacheVersion >= 0) Caching.Put(url, m_cacheVersion, bytes);
                return new AssetBundle(bytes);
            }
        }
        public void Dispose() { }
    }

    /// <summary>Stand-in for UnityEngine's WWWForm: the fields and files of a form that WWW posts.</summary>
    public class WWWForm
    {
        readonly MultipartFormDataContent m_content = new MultipartFormDataContent();
        public void AddField(string fieldName, string value) { m_content.Add(new StringContent(value ?? ""), fieldName); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            var part = new ByteArrayContent(contents);
            part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType ?? "application/octet-stream");
            m_content.Add(part, fieldName, fileName ?? "file.dat");
        }
        internal HttpContent ToContent() { return m_content; }
    }

    /// <summary>Stand-in for an AssetBundle: keeps the fetched bytes. Unity's bundle format can't be read here,
    /// so it lists no scenes or assets.</summary>
    public class AssetBundle : Object
    {
        internal AssetBundle(byte[] data) { this.data = data; }
        internal byte[] data { get; }
        public string[] GetAllScenePaths() { return new string[0]; }
        public string[] GetAllAssetNames() { return new string[0]; }
        /// <summary>Loads the named asset of the bundle: bundles here hold blank placeholders, so a GameObject
        /// asked for is a blank object of that name, active as a saved prefab is, and not in the scene.</summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object asset = null;
            if (type == typeof(GameObject)) { var go = new GameObject(name); Engine.Unroot(go); asset = go; }
            return new AssetBundleRequest(asset);
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// <summary>Stand-in for UnityEngine's AssetBundleRequest: the asset a bundle loaded; loading is done at once.</summary>
    public class AssetBundleRequest : CustomYieldInstruction
    {
        internal AssetBundleRequest(Object asset) { this.asset = asset; }
        public Object asset { get; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
    }

    /// <summary>Stand-in for UnityEngine's Caching: the asset bundles fetched with WWW.LoadFromCacheOrDownload,
    /// kept in memory by url and version.</summary>
    public static class Caching
    {
        static readonly System.Collections.Generic.Dictionary<string, byte[]> s_bundles = new System.Collections.Generic.Dictionary<string, byte[]>();
        public static bool ready { get { return true; } }
        public static long spaceOccupied { get { lock (s_bundles) { long n = 0; foreach (var b in s_bundles.Values) n += b.Length; return n; } } }
        public static bool IsVersionCached(string url, int version) { lock (s_bundles) return s_bundles.ContainsKey(version + "|" + url); }
        public static bool CleanCache() { lock (s_bundles) s_bundles.Clear(); return true; }
        internal static byte[] Get(string url, int version) { lock (s_bundles) return s_bundles.TryGetValue(version + "|" + url, out byte[] b) ? b : null; }
        internal static void Put(string url, int version, byte[] bytes) { lock (s_bundles) s_bundles[version + "|" + url] = bytes; }
    }
}
