// Stand-in for UnityEngine.Networking (UnityWebRequest, WWWForm, textures by HTTP): real HTTP through
// HttpClient, finished before SendWebRequest returns. The setting STANDIN_HOSTS ("name=127.0.0.1:port;...")
// or StandIn.HostMap points a host name at an address on this machine (plain http there).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>
    /// SendWebRequest blocks until the response has arrived, so the operation it returns is always
    /// done and a coroutine yielding it carries on at the next frame, unlike Unity, which sends in
    /// the background. A failure to connect or the five-second timeout sets isNetworkError.
    /// </summary>
    public class WWWForm
    {
        internal readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { m_fields[fieldName] = value; }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        // 画像は大きさだけ読む（PNG の IHDR）
        public Texture2D texture
        {
            get
            {
                // The texture takes only its size from the PNG header and comes out white rather
                // than decoded, unlike Unity.
                if (data == null || data.Length < 24) return null;
                int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return new Texture2D(w, h);
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        // ホスト名 → このマシンのアドレス
        public static readonly Dictionary<string, string> HostMap = ReadHostSetting();

        readonly string m_url;
        readonly WWWForm m_form;

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url, WWWForm form) { m_url = url; m_form = form; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData);

        // 受け取ったデータを放す
        public void Dispose() { downloadHandler.data = null; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                HttpResponseMessage res = m_form == null
                    ? s_client.GetAsync(MapUrl(m_url)).Result
                    : s_client.PostAsync(MapUrl(m_url), new FormUrlEncodedContent(m_form.m_fields)).Result;
                downloadHandler.data = res.Content.ReadAsByteArrayAsync().Result;
                isHttpError = !res.IsSuccessStatusCode;
                if (isHttpError) error = "HTTP " + (int)res.StatusCode;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.GetBaseException().Message;
            }
            return new UnityWebRequestAsyncOperation();
        }


        static string MapUrl(string url)
        {
            Uri uri = new Uri(url);
            if (!HostMap.TryGetValue(uri.Host, out string address)) return url;
            return "http://" + address + uri.PathAndQuery;
        }

        static Dictionary<string, string> ReadHostSetting()
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            string setting = Environment.GetEnvironmentVariable("STANDIN_HOSTS") ?? "";
            foreach (string pair in setting.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                if (kv.Length == 2) map[kv[0].Trim()] = kv[1].Trim();
            }
            return map;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            UnityWebRequest req = UnityWebRequest.Get(uri);
            req.downloadHandler = new DownloadHandlerTexture();
            return req;
        }
    }
}
