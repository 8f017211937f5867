// Stand-in for the Unity engine's downloads (UnityWebRequest, WWW): a real GET through HttpClient, and file:// read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        public string url { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public AsyncOperation SendWebRequest()
        {
            var op = new AsyncOperation();
            new Thread(() =>
            {
                try
                {
                    var uri = new Uri(url);
                    downloadHandler.data = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    // Any failure, a non-success HTTP status included, sets error to the
                    // exception's message and empties data, while the engine keeps the response
                    // body.
                    error = e.Message;
                    downloadHandler.data = new byte[0];
                }
                isDone = true;
                op.progress = 1f;
                op.isDone = true;
            }) { IsBackground = true }.Start();
            return op;
        }

        public AsyncOperation Send() { return SendWebRequest(); }

        /// <summary>
        /// The engine frees the request's native buffers here; this stand-in holds none.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly Networking.UnityWebRequest request;
        readonly AsyncOperation operation;

        public WWW(string url)
        {
            request = Networking.UnityWebRequest.Get(url);
            operation = request.SendWebRequest();
        }

        public bool isDone { get { return operation.isDone; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return request.error; } }
        public byte[] bytes { get { return request.downloadHandler.data; } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(0, 0);
                return t.LoadImage(bytes) ? t : null;
            }
        }
    }
}
