// Stand-in for Unity's WWW: a real HTTP GET in the background. The environment variable
// STANDIN_WWW_HOST (host:port on this machine) takes the place of the host in every URL, so no
// run reaches a name or address that the code holds; without it nothing is reachable.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public const string HostVariable = "STANDIN_WWW_HOST";
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        string _text, _error;

        public WWW(string url) { task = Task.Run(() => Get(url)); }

        async Task Get(string url)
        {
            try
            {
                string host = Environment.GetEnvironmentVariable(HostVariable);
                if (string.IsNullOrEmpty(host)) throw new HttpRequestException("no route to " + new Uri(url).Host);
                UriBuilder b = new UriBuilder(url);
                string[] parts = host.Split(':');
                b.Host = parts[0];
                b.Port = parts.Length > 1 ? int.Parse(parts[1]) : 80;
                HttpResponseMessage response = await client.GetAsync(b.Uri);
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                _text = body;
            }
            catch (Exception e) { _error = e.Message; _text = ""; }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return isDone ? _text : ""; } }
        public string error { get { return isDone ? _error : null; } }
        public override bool keepWaiting { get { return !isDone; } }
    }
}
