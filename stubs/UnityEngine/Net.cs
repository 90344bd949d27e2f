// Stand-in of the game engine's (Unity's) API for running the project's scripts here; it is not the engine.
// Web requests: the request is made when the WWW is created, so it is done by the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public string text = "";
        /// <summary>Null on success; the message on failure or a non-success status.</summary>
        public string error;
        public bool isDone;

        /// <summary>GET.</summary>
        public WWW(string url) : this(url, null) { }

        /// <summary>POST of the form's fields, url-encoded.</summary>
        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                using var response = client.Send(request);
                text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }
    }
}
