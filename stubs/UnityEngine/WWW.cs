// Stand-in for the Unity engine: WWW (an HTTP GET through System.Net.Http; a coroutine yielding it waits for the answer).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task m_task;
        bool m_waited;
        string m_error;
        readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();

        public WWW(string url)
        {
            m_task = Fetch(url);
        }

        async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage r = await s_client.GetAsync(address).ConfigureAwait(false))
                {
                    lock (m_headers)
                    {
                        m_headers["STATUS"] = "HTTP/" + r.Version + " " + (int)r.StatusCode + " " + r.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers) m_headers[h.Key] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in r.Content.Headers) m_headers[h.Key] = string.Join(", ", h.Value);
                    }
                    if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.GetBaseException().Message;
            }
        }

        // A quick answer is waited for, so the frames stay the same from run to run; a slow one
        // lets the frames run on while it comes, as on a device.
        internal bool Wait()
        {
            if (!m_waited) { m_waited = true; m_task.Wait(TimeSpan.FromSeconds(2)); }
            return isDone;
        }

        public bool isDone { get { return m_task.IsCompleted; } }
        public string error { get { return isDone ? m_error : null; } }
        public Dictionary<string, string> responseHeaders
        {
            get { lock (m_headers) return isDone ? new Dictionary<string, string>(m_headers) : new Dictionary<string, string>(); }
        }
    }
}
