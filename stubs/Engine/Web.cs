// Stand-in for Unity's web requests (WWW and UnityEngine.Networking.UnityWebRequest), done for
// real with .NET's HttpClient, which honours the http_proxy setting. A coroutine that yields one
// resumes once the answer is in; the stand-in loop waits for it (10 s at most) within the frame.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly Task<(string text, string error)> request;
        bool polled;
        public WWW(string url) { request = Networking.UnityWebRequest.Fetch(url); }

        // Never done in the frame it was sent; by the next, the stand-in waits for the answer.
        public override bool keepWaiting
        {
            get
            {
                if (polled) return !request.Wait(TimeSpan.FromSeconds(10));
                polled = true;
                return true;
            }
        }
        public string text => request.Result.text;
        public string error => request.Result.error;
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        Task<(string text, string error)> request;
        public readonly DownloadHandler downloadHandler;

        UnityWebRequest(string url) { this.url = url; downloadHandler = new DownloadHandler { owner = this }; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);
        public static string EscapeURL(string s) => WWW.EscapeURL(s);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            request = Fetch(url);
            return new UnityWebRequestAsyncOperation(this);
        }

        public bool isDone => request != null && request.Wait(TimeSpan.FromSeconds(10));
        public string error => isDone ? request.Result.error : null;
        public void Dispose() { }

        internal string Text => isDone ? request.Result.text : null;

        internal static async Task<(string, string)> Fetch(string url)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                using var answer = await client.GetAsync(url).ConfigureAwait(false);
                string body = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
                return answer.IsSuccessStatusCode ? (body, null) : (body, "HTTP/1.1 " + (int)answer.StatusCode + " " + answer.ReasonPhrase);
            }
            catch (Exception e) { return ("", e.Message); }
        }

        public class DownloadHandler
        {
            internal UnityWebRequest owner;
            public string text => owner.Text;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest webRequest;
        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest) { this.webRequest = webRequest; }
        public override bool isDone => webRequest.isDone;
    }
}
