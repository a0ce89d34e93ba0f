// Stand-in for the BestHTTP plugin's request API (HTTPRequest, HTTPResponse, HTTPMethods, HTTPRequestStates), written
// from its callers and the plugin's public documentation; only the members the built code calls. The work is handed to
// .NET's HttpClient: Send starts the request in the background; when it ends, State becomes Finished (any HTTP status:
// the response tells success), Error (with Exception), Aborted, TimedOut or ConnectionTimedOut, and the callback runs
// on the thread that got the answer, so code that waits for State (polling or blocking) sees it without frames running.
// A request is also an IEnumerator, as in the plugin: a coroutine that yields it (StartCoroutine(request)) waits until
// it has ended; upload progress is reported from there, on the thread that runs the coroutine. Fields go url-encoded,
// or as multipart/form-data once binary data is added. There is no response cache (DisableCache is only kept).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post }

    /// <summary>The request's life, in this order: every state from Finished on is an end state.</summary>
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>Upload progress: bytes of the body sent so far, of its whole length.</summary>
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    public class HTTPRequest : IEnumerator, IDisposable
    {
        static readonly HttpRequestOptionsKey<TimeSpan> connectTimeoutKey = new HttpRequestOptionsKey<TimeSpan>("ConnectTimeout");
        static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { ConnectCallback = Connect })
            { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string>> binaries = new List<Tuple<string, byte[], string>>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        bool aborted;
        long uploaded, uploadLength = -1, reportedUploaded = -1;

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, null) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Timeout = TimeSpan.FromSeconds(60);
            ConnectTimeout = TimeSpan.FromSeconds(20);
        }

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        /// <summary>How long the whole request may take.</summary>
        public TimeSpan Timeout { get; set; }
        /// <summary>How long opening a new connection to the server may take (a pooled one is reused as is).</summary>
        public TimeSpan ConnectTimeout { get; set; }
        /// <summary>The plugin's response cache switch; this stand-in has no cache and always asks the server.</summary>
        public bool DisableCache { get; set; }
        /// <summary>Whatever the caller keeps with the request.</summary>
        public object Tag { get; set; }
        /// <summary>Called while the body goes up, from the coroutine that yields the request.</summary>
        public OnUploadProgressDelegate OnUploadProgress { get; set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>A form field, sent url-encoded as the request's body.</summary>
        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        /// <summary>A file field: the request is then sent as multipart/form-data with the form fields.</summary>
        public void AddBinaryData(string fieldName, byte[] content, string fileName)
        {
            binaries.Add(Tuple.Create(fieldName, content ?? new byte[0], fileName ?? fieldName));
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (binaries.Count > 0)
            {
                var form = new MultipartFormDataContent();
                foreach (var f in fields) form.Add(new StringContent(f.Value), f.Key);
                foreach (var b in binaries) form.Add(new ByteArrayContent(b.Item2), b.Item1, b.Item3);
                message.Content = new ProgressContent(form, this);
            }
            else if (fields.Count > 0)
                message.Content = new FormUrlEncodedContent(fields);
            message.Options.Set(connectTimeoutKey, ConnectTimeout);
            cancel.CancelAfter(Timeout);
            State = HTTPRequestStates.Processing;
            Task.Run(async () =>
            {
                try
                {
                    using (var reply = await http.SendAsync(message, cancel.Token))
                    {
                        byte[] data = await reply.Content.ReadAsByteArrayAsync();
                        Response = new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, data);
                    }
                    State = HTTPRequestStates.Finished;
                }
                catch (OperationCanceledException)
                {
                    State = aborted ? HTTPRequestStates.Aborted : HTTPRequestStates.TimedOut;
                }
                catch (HttpRequestException e) when (e.InnerException is ConnectTimeoutException)
                {
                    State = HTTPRequestStates.ConnectionTimedOut;
                }
                catch (Exception e)
                {
                    Exception = e;
                    State = HTTPRequestStates.Error;
                }
                Callback?.Invoke(this, Response);
            });
            return this;
        }

        public void Abort()
        {
            if (State >= HTTPRequestStates.Finished) return;
            aborted = true;
            cancel.Cancel();
        }

        /// <summary>Lets the response's body go (see HTTPResponse.Dispose).</summary>
        public void Dispose()
        {
            if (Response != null) Response.Dispose();
        }

        // As a coroutine's step: still running until the request has reached an end state.
        object IEnumerator.Current { get { return null; } }

        bool IEnumerator.MoveNext()
        {
            long sent = Interlocked.Read(ref uploaded), length = Interlocked.Read(ref uploadLength);
            if (OnUploadProgress != null && length >= 0 && sent != reportedUploaded)
            {
                reportedUploaded = sent;
                OnUploadProgress(this, sent, length);
            }
            return State < HTTPRequestStates.Finished;
        }

        void IEnumerator.Reset() { }

        /// <summary>Opens a new connection within the request's ConnectTimeout.</summary>
        static async ValueTask<Stream> Connect(SocketsHttpConnectionContext context, CancellationToken token)
        {
            TimeSpan limit;
            if (!context.InitialRequestMessage.Options.TryGetValue(connectTimeoutKey, out limit) || limit <= TimeSpan.Zero)
                limit = System.Threading.Timeout.InfiniteTimeSpan;
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            using (var connecting = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                connecting.CancelAfter(limit);
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, connecting.Token);
                    return new NetworkStream(socket, true);
                }
                catch (OperationCanceledException) when (!token.IsCancellationRequested)
                {
                    socket.Dispose();
                    throw new ConnectTimeoutException();
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
        }

        sealed class ConnectTimeoutException : IOException
        {
            public ConnectTimeoutException() : base("Connecting to the server timed out.") { }
        }

        /// <summary>The multipart body, written in parts so that the request sees how much of it has gone.</summary>
        sealed class ProgressContent : HttpContent
        {
            readonly HttpContent inner;
            readonly HTTPRequest request;

            public ProgressContent(HttpContent inner, HTTPRequest request)
            {
                this.inner = inner;
                this.request = request;
                foreach (var h in inner.Headers) Headers.TryAddWithoutValidation(h.Key, h.Value);
            }

            protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
            {
                byte[] body = await inner.ReadAsByteArrayAsync();
                Interlocked.Exchange(ref request.uploadLength, body.Length);
                for (int sent = 0; sent < body.Length; )
                {
                    int n = Math.Min(16 * 1024, body.Length - sent);
                    await stream.WriteAsync(body, sent, n);
                    sent += n;
                    Interlocked.Exchange(ref request.uploaded, sent);
                }
            }

            protected override bool TryComputeLength(out long length)
            {
                length = -1;
                return false;
            }
        }
    }

    public class HTTPResponse : IDisposable
    {
        internal HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data;
        }
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }
        public string DataAsText { get { return Data == null ? null : System.Text.Encoding.UTF8.GetString(Data); } }
        /// <summary>The body read as an image (PNG or JPEG), made once.</summary>
        public Texture2D DataAsTexture2D
        {
            get
            {
                if (Data == null) return null;
                if (texture == null)
                {
                    texture = new Texture2D(0, 0);
                    texture.LoadImage(Data);
                }
                return texture;
            }
        }
        Texture2D texture;
        /// <summary>A 2xx status (or 304).</summary>
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }

        /// <summary>Lets the body go: Data is null afterwards (a texture already made stays with its holder).</summary>
        public void Dispose()
        {
            Data = null;
            texture = null;
        }
    }
}
