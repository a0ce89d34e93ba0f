using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;

namespace MelviVex
{
    /// <summary>
    /// The blocking HTTP calls of the REST client: a GET with the parameters in the query string, or a POST with
    /// them as a url-encoded form; the reply is parsed as the server's JSON envelope. Any failure (no answer, an
    /// HTTP error, a reply that is not the envelope) gives null. GetWantURL and GetLastData tell the last request's
    /// URL and reply text, for logging.
    /// </summary>
    public static class HttpHelper
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        [ThreadStatic] static string wantUrl;
        [ThreadStatic] static string lastData;

        public static string GetWantURL() { return wantUrl; }
        public static string GetLastData() { return lastData; }

        public static JsonRequest<T> RequestJsonRequest_Get<T>(string url, Dictionary<string, string> parameters)
        {
            return Parse<JsonRequest<T>>(Send(HttpMethod.Get, url, parameters));
        }
        public static JsonRequest RequestJsonRequest_Get(string url, Dictionary<string, string> parameters)
        {
            return Parse<JsonRequest>(Send(HttpMethod.Get, url, parameters));
        }
        public static JsonRequest<T> RequestJsonRequest_Post<T>(string url, Dictionary<string, string> parameters)
        {
            return Parse<JsonRequest<T>>(Send(HttpMethod.Post, url, parameters));
        }
        public static JsonRequest RequestJsonRequest_Post(string url, Dictionary<string, string> parameters)
        {
            return Parse<JsonRequest>(Send(HttpMethod.Post, url, parameters));
        }

        static string Send(HttpMethod method, string url, Dictionary<string, string> parameters)
        {
            // A null value is sent as an empty one.
            var pairs = parameters.Select(p => new KeyValuePair<string, string>(p.Key, p.Value ?? ""));
            var form = new FormUrlEncodedContent(pairs);
            lastData = null;
            try
            {
                HttpRequestMessage request;
                if (method == HttpMethod.Get)
                {
                    wantUrl = url + (url.Contains("?") ? "&" : "?") + form.ReadAsStringAsync().Result;
                    request = new HttpRequestMessage(HttpMethod.Get, wantUrl);
                }
                else
                {
                    wantUrl = url;
                    request = new HttpRequestMessage(HttpMethod.Post, url) { Content = form };
                }
                using (var response = http.Send(request))
                {
                    lastData = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        UnityEngine.Debug.LogError("HttpHelper: " + (int)response.StatusCode + " from " + wantUrl);
                        return null;
                    }
                    return lastData;
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("HttpHelper: " + wantUrl + ": " + e.GetBaseException().Message);
                return null;
            }
        }

        static T Parse<T>(string text) where T : JsonRequest
        {
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<T>(text);
            }
            catch (JsonException e)
            {
                UnityEngine.Debug.LogError("HttpHelper: the reply is not the expected JSON: " + e.Message);
                return null;
            }
        }
    }
}
