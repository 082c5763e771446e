// Stand-in for the Unity engine's WWW (Unity is not rebuilt): fetches an http(s) or file URL at once.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    text = File.ReadAllText(uri.LocalPath);
                    return;
                }
                HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public string text { get; } = string.Empty;

        /// <summary>Null when the request worked.</summary>
        public string error { get; }
    }
}
