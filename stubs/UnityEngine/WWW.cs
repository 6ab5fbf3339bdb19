// Stand-in for UnityEngine.WWW (Unity engine): real HTTP GET/POST run in the background (System.Net.Http); a file:// URL reads the local file.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_Done;
        volatile float m_Progress;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.contentType) { }
        public WWW(string url, byte[] postData) : this(url, postData, "application/x-www-form-urlencoded") { }
        WWW(string url, byte[] postData, string contentType)
        {
            this.url = url;
            Task.Run(() => Fetch(postData, contentType));
        }

        public string url { get; }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        /// <summary>
        /// The body is always decoded as UTF-8, while Unity's WWW uses the charset named in the
        /// response's Content-Type.
        /// </summary>
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
        public int size { get { return bytes.Length; } }
        public override bool keepWaiting { get { return !m_Done; } }

        public void Dispose() { m_Cancel.Cancel(); }

        async Task Fetch(byte[] postData, string contentType)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) m_Bytes = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                    {
                        long? length = response.Content.Headers.ContentLength;
                        var body = new MemoryStream();
                        using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token))
                        {
                            var buffer = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token)) > 0)
                            {
                                body.Write(buffer, 0, n);
                                if (length > 0) m_Progress = Math.Min(0.99f, (float)body.Length / length.Value);
                            }
                        }
                        m_Bytes = body.ToArray();
                        if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException) { m_Error = "Request aborted"; }
            catch (Exception e) { m_Error = e.Message; }
            m_Progress = 1f;
            m_Done = true;
        }
    }
}
