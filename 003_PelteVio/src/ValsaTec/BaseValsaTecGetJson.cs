/*
 * Wraps one BestHTTP request. The constructor stores the URL, parameters, method and timeout, Send
 * dispatches to Get or Post, and OnFinishConnection records the final State and the response text
 * in Result. The object is also an IEnumerator whose MoveNext returns true until the callback sets
 * a state at or after Finished. That lets a Unity coroutine yield it and then read State and
 * Result. Dispose aborts a request still held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using ValsaTec;
using UnityEngine;

namespace ValsaTec
{
    /// <summary>
    /// 其他需要访问http请求时可以继承该模板
    /// </summary>
    public class BaseValsaTecGetJson : IDisposable, IEnumerator, IEnumerator<BaseValsaTecGetJson>
    {
        /// <summary>
        /// The generic Current returns this object, while the non-generic Current returns null.
        /// </summary>
        BaseValsaTecGetJson IEnumerator<BaseValsaTecGetJson>.Current
        {
            get { return this; }
        }

        public BaseValsaTecGetJson(string _url, IDictionary<string, string> _parameters, HTTPMethods _method = HTTPMethods.Get, int _timeout = -1)
        {
            SetData(_url, _parameters, _method, _timeout);
        }

        private string url;
        private IDictionary<string, string> parameters;
        private HTTPMethods method;
        private HTTPRequestStates state;
        private string result;
        private HTTPRequest request;

        public HTTPRequestStates State
        {
            get { return state; }
        }

        public string Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// The value is in milliseconds; zero or less leaves BestHTTP's own timeout in place.
        /// </summary>
        private int timeout = -1;// 请求超时的时间，单位是毫秒
        private void SetData(string _url, IDictionary<string, string> _parameters, HTTPMethods _method, int _timeout = -1)
        {
            this.url = _url;
            this.parameters = _parameters;
            this.method = _method;
            this.timeout = _timeout;
            // Resetting to Initial keeps MoveNext true until the callback runs.
            this.state = HTTPRequestStates.Initial;
        }

        public void Send()
        {
            UnityEngine.Debug.Log("Visit Url : " + url);
            // Any method other than Get or Post only logs. No request is sent, and the state stays
            // Initial.
            if (this.method.Equals(HTTPMethods.Get))
            {
                this.Get();
            }
            else if (this.method.Equals(HTTPMethods.Post))
            {
                this.Post();
            }
            else
            {
                Debug.LogError("Plz Config ValsaTec.httpmethod!");
            }
        }

        public void Get()
        {
            string paras = string.Empty;
            // Builds key=value pairs joined with '&' and without encoding. For example, {a:1, b:2}
            // gives "a=1&b=2".
            if (parameters != null && parameters.Count != 0)
            {
                StringBuilder sb = new StringBuilder();
                int count = 0;
                foreach (var key in parameters.Keys)
                {
                    // count only marks whether the first pair has been written; it stops at 1.
                    if (count > 0)
                    {
                        sb.AppendFormat("&{0}={1}", key, parameters[key]);
                    }
                    else
                    {
                        sb.AppendFormat("{0}={1}", key, parameters[key]);
                        count++;
                    }
                }
                paras = sb.ToString();
                int pos = url.IndexOf('?');
                // An existing query gets the new pairs right after '?': "x?c=3" becomes
                // "x?a=1&b=2&c=3". A '?' at index 0 counts as absent. The url field itself is
                // rewritten.
                if (pos > 0)
                {
                    url = url.Insert(pos + 1, paras + "&");
                }
                else
                {
                    url += "?" + paras;
                }
            }
            request = new HTTPRequest(new Uri(url), method, OnFinishConnection);
            // Only the part before '?' is logged, so parameter values are not written here.
            Debug.Log("Get URL: " + url.Split('?')[0]);
            if (timeout > 0)
            {
                request.Timeout = TimeSpan.FromMilliseconds(timeout);
            }
            request.Send();
        }

        public void Post()
        {
            request = new HTTPRequest(new Uri(url), method, OnFinishConnection);
            if (timeout > 0)
            {
                request.Timeout = TimeSpan.FromMilliseconds(timeout);
            }
            if (parameters != null && parameters.Count != 0)
            {
                foreach (var key in parameters.Keys)
                {
                    // Post sends the parameters as form fields instead of in the URL.
                    request.AddField(key, parameters[key]);
                }
            }
            request.Send();
        }

        public void OnFinishConnection(HTTPRequest req, HTTPResponse resp)
        {
            switch (req.State)
            {
                case HTTPRequestStates.Finished:
                    state = req.State;
                    // A finished request with a non-success status is recorded as Error, but the
                    // response body is still kept in Result.
                    if (resp.IsSuccess)
                    {
                        result = resp.DataAsText;
                    }
                    else
                    {
                        state = HTTPRequestStates.Error;
                        result = resp.DataAsText;
                        Debuger.LogWarning(string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}", resp.StatusCode, resp.Message, resp.DataAsText));
                    }
                    Debug.Log("For url: " + url.Split('?')[0]);
                    Debug.Log("Result: " + result);
                    break;

                // Error, Aborted and the two timeout states set only State, leaving Result as it
                // was.
                case HTTPRequestStates.Error:
                    state = req.State;
                    Debuger.LogError("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                    break;

                case HTTPRequestStates.Aborted:
                    state = req.State;
                    Debuger.LogWarning("Request Aborted!");
                    break;
                case HTTPRequestStates.ConnectionTimedOut:
                    state = req.State;
                    Debuger.LogError("Connection Timed Out!");
                    break;

                case HTTPRequestStates.TimedOut:
                    state = req.State;
                    Debuger.LogError("Processing the request Timed Out!");
                    break;
            }
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            // In BestHTTP's state order, Initial, Queued and Processing come before Finished, and
            // the end states run from Finished on.
            return state < HTTPRequestStates.Finished;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            if (request != null)
            {
                // Clearing the reference after Abort makes a second Dispose call do nothing.
                request.Abort();
                request = null;
            }
        }
    }
}
