// Stand-in for Unity's WWW: real HTTP GET/POST through HttpClient (gzip decoded), file:// reads the file
// (a missing .unity3d bundle is a blank one); done in the constructor.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });
        AssetBundle bundle;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) Request(postData);
                else
                {
                    string path = url.StartsWith("file://") ? url.Substring(7) : url;
                    if (File.Exists(path)) bytes = File.ReadAllBytes(path);
                    else if (path.EndsWith(".unity3d")) bytes = new byte[0]; // a bundle not shipped here: a blank one
                    else error = "Couldn't open file " + path;
                }
            }
            catch (Exception e) { error = e.Message; }
            if (bytes == null) bytes = new byte[0];
            isDone = true;
        }

        void Request(byte[] postData)
        {
            HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            using (HttpResponseMessage res = client.Send(req))
            {
                MemoryStream m = new MemoryStream();
                res.Content.ReadAsStream().CopyTo(m);
                bytes = m.ToArray();
                if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
            }
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd(); } }
        public AssetBundle assetBundle
        {
            get
            {
                // The downloaded bytes are never read: while there is no error, a new AssetBundle
                // is given, where Unity loads one from the data.
                if (bundle == null && error == null) bundle = new AssetBundle();
                return bundle;
            }
        }
        /// <summary>
        /// Does nothing, as the request finished in the constructor; Unity's Dispose aborts a
        /// download still running.
        /// </summary>
        public void Dispose() { }
    }
}
