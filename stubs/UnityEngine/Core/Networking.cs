// Stand-in for UnityEngine.Networking's UnityWebRequest (GET): SendWebRequest fetches the URL in the background
// over HttpClient, as the WWW stand-in does, and hands back an operation to yield on; afterwards error is null on
// success and downloadHandler holds the body.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_http = new HttpClient();
        Task<HttpResponseMessage> m_task;
        byte[] m_data;

        public UnityWebRequest(string url) { this.url = url; downloadHandler = new DownloadHandler(this); }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_task = s_http.GetAsync(url);
            var op = new UnityWebRequestAsyncOperation(this);
            op.m_isDone = () => isDone;
            return op;
        }

        public bool isDone { get { return m_task != null && m_task.IsCompleted; } }
        public long responseCode { get { return isDone && !m_task.IsFaulted ? (long)m_task.Result.StatusCode : 0; } }
        public string error
        {
            get
            {
                if (!isDone) return null;
                if (m_task.IsFaulted) return m_task.Exception.GetBaseException().Message;
                return m_task.Result.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)m_task.Result.StatusCode + " " + m_task.Result.ReasonPhrase;
            }
        }

        internal byte[] Data
        {
            get
            {
                if (m_data == null && isDone && !m_task.IsFaulted) m_data = m_task.Result.Content.ReadAsByteArrayAsync().Result;
                return m_data;
            }
        }

        public void Dispose() { }
    }

    /// <summary>The operation SendWebRequest gives back; it is done when the request is.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
    }

    /// <summary>The body of a finished request: its bytes, and as UTF-8 text.</summary>
    public class DownloadHandler
    {
        readonly UnityWebRequest m_request;
        internal DownloadHandler(UnityWebRequest request) { m_request = request; }
        public byte[] data { get { return m_request.Data; } }
        public string text { get { byte[] d = data; return d == null ? null : System.Text.Encoding.UTF8.GetString(d); } }
    }
}
