// Stand-in for Unity's UI, event system and networking modules: only the members that the game
// scripts call. Web requests are real HTTP GETs; where the environment variable STUB_WEB_HOST
// (host:port) is set, every request goes to that host on this machine, keeping the URL's path.
using System;
using System.Net.Http;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class AspectRatioFitter : Component
    {
        public float aspectRatio;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter;
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private string url;
        public long responseCode;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        /// <summary>
        /// Makes the request; responseCode is 0 when it fails.
        /// </summary>
        public AsyncOperation Send()
        {
            try {
                var response = Fetch(url);
                responseCode = (long)response.StatusCode;
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
            } catch (Exception) {
                responseCode = 0;
            }
            return new AsyncOperation();
        }

        public void Dispose()
        {
        }

        internal static HttpResponseMessage Fetch(string url)
        {
            var host = Environment.GetEnvironmentVariable("STUB_WEB_HOST");
            if (!string.IsNullOrEmpty(host)) {
                url = "http://" + host + new Uri(url).PathAndQuery;
            }
            return client.GetAsync(url).GetAwaiter().GetResult();
        }
    }
}
