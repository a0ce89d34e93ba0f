// Stand-in for the BestHTTP plugin's request API (HTTPRequest, HTTPResponse, HTTPMethods, HTTPRequestStates), written
// from its callers and the plugin's public documentation; only the members the built code calls. The work is handed to
// .NET's HttpClient: Send starts the request in the background; when it ends, State becomes Finished (any HTTP status:
// the response tells success), Error (with Exception), Aborted, or TimedOut, and the callback runs on the thread that
// got the answer, so code that waits for State (polling or blocking) sees it without frames running.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

    /// <summary>The request's life, in this order: every state from Finished on is an end state.</summary>
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        bool aborted;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Timeout = TimeSpan.FromSeconds(60);
        }

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        /// <summary>How long the whole request may take.</summary>
        public TimeSpan Timeout { get; set; }
        public HTTPRequestStates State { get; private set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>A form field, sent url-encoded as the request's body.</summary>
        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (fields.Count > 0)
                message.Content = new FormUrlEncodedContent(fields);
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
    }

    public class HTTPResponse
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
        /// <summary>A 2xx status (or 304).</summary>
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
    }
}
