// Stand-in for the Unity engine: UnityEngine.Networking. UnityWebRequest does the real HTTP request with .NET's HttpClient on a
// background task; the player loop sees it finish through isDone. Without a network it ends in an error as a phone offline would.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's Result also has DataProcessingError; this stub never produces it.
        /// </summary>
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        /// <summary>
        /// HttpClient's default timeout of 100 seconds applies to every request, and hitting it
        /// surfaces as a cancellation, giving "Request aborted"; Unity's requests have no timeout
        /// unless one is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone => done;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            HttpRequestMessage message;
            try { message = new HttpRequestMessage(new HttpMethod(method), url); }
            catch (Exception) { End(Result.ConnectionError, "Cannot connect to destination host"); return new UnityWebRequestAsyncOperation(this); }
            Task.Run(() => Send(message));
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Send(HttpRequestMessage message)
        {
            try
            {
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
                }
                foreach (var h in headers)
                {
                    if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && message.Content != null)
                    {
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using var response = await client.SendAsync(message, cancel.Token);
                byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                responseCode = (long)response.StatusCode;
                downloadHandler?.Receive(body);
                if (responseCode >= 400) End(Result.ProtocolError, "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase);
                else End(Result.Success, null);
            }
            catch (OperationCanceledException) { End(Result.ConnectionError, "Request aborted"); }
            catch (HttpRequestException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.HostNotFound)
            {
                End(Result.ConnectionError, "Cannot resolve destination host");
            }
            catch (Exception) { End(Result.ConnectionError, "Cannot connect to destination host"); }
        }

        void End(Result r, string message)
        {
            result = r;
            error = message;
            done = true;
        }

        public void Dispose() => cancel.Cancel();
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public override bool isDone => webRequest.isDone;
    }

    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public abstract class DownloadHandler
    {
        volatile byte[] received;

        public byte[] data => received;
        public string text => received == null ? "" : Encoding.UTF8.GetString(received);
        internal virtual void Receive(byte[] body) => received = body;
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D made;

        public DownloadHandlerTexture() { }

        public Texture2D texture
        {
            get
            {
                // The bytes are never decoded: any received body, even one that is not an image,
                // yields an empty Texture2D, where Unity would decode the image.
                if (made == null && data != null) made = new Texture2D();
                return made;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null);
    }
}
