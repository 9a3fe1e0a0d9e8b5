// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;

        public override bool isDone { get { return task.IsCompleted; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly HttpRequestMessage m_request;
        UnityWebRequestAsyncOperation m_operation;

        UnityWebRequest(HttpMethod method, string url, WWWForm form)
        {
            m_request = new HttpRequestMessage(method, url);
            if (form != null) m_request.Content = new FormUrlEncodedContent(form.fields);
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(HttpMethod.Get, uri, null); }

        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(HttpMethod.Post, uri, formData); }

        public DownloadHandler downloadHandler { get; private set; }

        public string error { get; private set; }

        public bool isDone { get { return m_operation != null && m_operation.isDone; } }

        public void Dispose() { m_request.Dispose(); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            m_operation = new UnityWebRequestAsyncOperation { task = Send() };
            return m_operation;
        }

        async Task Send()
        {
            try
            {
                using (HttpResponseMessage response = await s_client.SendAsync(m_request))
                {
                    downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                        error = string.Format("HTTP/1.1 {0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
