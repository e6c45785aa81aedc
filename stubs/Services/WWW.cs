// Web stand-in for the engine's WWW: a real HTTP GET; the setting Redirect sends every request to a server on this machine instead.
// A coroutine waiting on it blocks its frame until the answer comes, so simulated runs repeat.
using System;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        /// <summary>A setting: scheme, host and port that take the place of each request's own.</summary>
        public static string Redirect;
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        private readonly System.Threading.Tasks.Task<string> _request;

        public WWW(string url)
        {
            if (Redirect != null) url = Redirect.TrimEnd('/') + new Uri(url).PathAndQuery;
            _request = Client.GetStringAsync(url);
        }

        public bool isDone { get { return _request.IsCompleted; } }
        public override bool keepWaiting { get { return !((IAsyncResult)_request).AsyncWaitHandle.WaitOne(Client.Timeout); } }
        public string text { get { return _request.IsCompletedSuccessfully ? _request.Result : ""; } }
        public string error { get { return _request.IsFaulted ? _request.Exception.GetBaseException().Message : null; } }
    }
}
