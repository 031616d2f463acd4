// Stand-in for the Unity engine (headless): UnityEngine.Networking (UnityWebRequest over local files and real HTTP).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        /// <summary>
        /// Always decodes as UTF-8, whereas Unity's picks the encoding from a charset in the
        /// response's Content-Type header and uses UTF-8 only when none is given.
        /// </summary>
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    /// <summary>Plain paths and file:// URLs are read from disk at once; http(s) is sent with HttpClient and polled each frame.</summary>
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();
        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private Task<HttpResponseMessage> m_Task;
        private Task<byte[]> m_Body;
        private UnityWebRequestAsyncOperation m_Op;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public long responseCode { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, "POST")
            {
                downloadHandler = new DownloadHandlerBuffer(),
                uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))) { contentType = "application/x-www-form-urlencoded" }
            };
        }

        public void SetRequestHeader(string name, string value)
        {
            m_Headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
            bool remote = url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (!remote)
            {
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                if (File.Exists(path))
                {
                    Finish(200, File.ReadAllBytes(path), null);
                }
                else
                {
                    Finish(0, null, "Cannot connect to destination host");
                }
                return m_Op;
            }
            var request = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
            }
            foreach (var h in m_Headers)
            {
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                {
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            if (request.Content != null && request.Content.Headers.ContentType == null && uploadHandler.contentType != null)
            {
                request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
            }
            m_Task = s_Client.SendAsync(request);
            World.webRequests.Add(this);
            return m_Op;
        }

        /// <summary>Called each frame by the engine; true once the request has finished.</summary>
        internal bool Poll()
        {
            if (m_Body == null)
            {
                if (!m_Task.IsCompleted)
                {
                    return false;
                }
                if (m_Task.IsFaulted || m_Task.IsCanceled)
                {
                    Finish(0, null, "Cannot connect to destination host");
                    return true;
                }
                m_Body = m_Task.Result.Content.ReadAsByteArrayAsync();
            }
            if (!m_Body.IsCompleted)
            {
                return false;
            }
            HttpResponseMessage response = m_Task.Result;
            int code = (int)response.StatusCode;
            byte[] body = m_Body.IsCompletedSuccessfully ? m_Body.Result : null;
            Finish(code, body, code >= 400 ? "HTTP/1.1 " + code + " " + response.ReasonPhrase : null);
            return true;
        }

        private void Finish(int code, byte[] body, string err)
        {
            responseCode = code;
            error = err;
            isNetworkError = err != null && code == 0;
            isHttpError = code >= 400;
            if (downloadHandler != null)
            {
                downloadHandler.data = body;
            }
            isDone = true;
            m_Op.isDone = true;
            m_Op.progress = 1f;
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Dispose frees the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
