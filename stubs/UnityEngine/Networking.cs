// Stand-in for the Unity engine: UnityWebRequest, WWW and WWWForm over real HTTP (HttpClient), answered asynchronously.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? "" : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        UnityWebRequestAsyncOperation op;

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public bool isDone => op != null && op.isDone;
        public float uploadProgress { get; private set; }

        public UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri)
        {
            method = "POST",
            uploadHandler = new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" },
            downloadHandler = new DownloadHandlerBuffer(),
        };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call hands back the same operation and starts nothing new, whereas Unity
            // throws an InvalidOperationException when a request that was already sent is sent
            // again.
            if (op != null) return op;
            op = new UnityWebRequestAsyncOperation { webRequest = this };
            Interlocked.Increment(ref Engine.pending);
            _ = Run();
            return op;
        }

        async Task Run()
        {
            try
            {
                if (timeout > 0) abort.CancelAfter(timeout * 1000);
                using var req = new HttpRequestMessage(new HttpMethod(method), url);
                var body = uploadHandler?.data;
                if (body != null)
                {
                    req.Content = new ByteArrayContent(body);
                    headers.TryGetValue("Content-Type", out var type);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", type ?? uploadHandler.contentType ?? "application/octet-stream");
                }
                foreach (var h in headers.Where(h => !h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
                    req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                if (!useHttpContinue) req.Headers.ExpectContinue = false;
                using var resp = await http.SendAsync(req, abort.Token);
                // Upload progress stays 0 until the response headers arrive and then jumps
                // straight to 1, whereas Unity raises it step by step while the body is being
                // sent.
                uploadProgress = 1;
                var bytes = await resp.Content.ReadAsByteArrayAsync(abort.Token);
                if (downloadHandler != null) downloadHandler.data = bytes;
                responseCode = (long)resp.StatusCode;
                if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is OperationCanceledException ? (disposed ? "Request aborted" : "Request timeout")
                    : e is HttpRequestException h && h.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host"
                    : e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
            }
            finally
            {
                Interlocked.Decrement(ref Engine.pending);
                op.finished = true;
            }
        }

        bool disposed;
        // Like Unity's, disposing a request still on its way aborts it.
        public void Dispose()
        {
            disposed = true;
            if (op != null && !op.isDone) abort.Cancel();
        }
    }
}

namespace UnityEngine
{
    // The old web request: it is sent (POST with the data and headers) as soon as it is made.
    public class WWW
    {
        readonly Networking.UnityWebRequest request;
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = new Networking.UnityWebRequest(url)
            {
                method = postData == null ? "GET" : "POST",
                uploadHandler = postData == null ? null : new Networking.UploadHandlerRaw(postData),
                downloadHandler = new Networking.DownloadHandlerBuffer(),
            };
            foreach (var h in headers ?? new Dictionary<string, string>()) request.SetRequestHeader(h.Key, h.Value);
            request.SendWebRequest();
        }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value ?? ""));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }
}
