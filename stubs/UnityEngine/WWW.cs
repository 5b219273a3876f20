// Stands in for Unity's UnityEngine.WWW: a real HTTP request through HttpClient (which takes the
// proxy from http_proxy), GET or, with post data, POST; a coroutine waits on it without blocking frames.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// This stub gives up after 30 seconds and reports that as an error; Unity's WWW has no
        /// timeout of its own.
        /// </summary>
        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(30) };
        internal static int s_InFlight;
        readonly Task m_Task;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Interlocked.Increment(ref s_InFlight);
            m_Task = Fetch(url, postData, headers);
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var kv in headers)
                    {
                        if (req.Content != null && kv.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        { req.Content.Headers.Remove(kv.Key); req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value); }
                        else req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                using var resp = await s_Client.SendAsync(req).ConfigureAwait(false);
                m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { m_Error = e.GetBaseException().Message; }
            finally { Interlocked.Decrement(ref s_InFlight); }
        }

        public bool isDone => m_Task.IsCompleted;
        public string error => isDone ? m_Error : null;
        public string text => isDone ? System.Text.Encoding.UTF8.GetString(m_Bytes) : "";
        public override bool keepWaiting => !isDone;
        public void Dispose() { }
    }
}
