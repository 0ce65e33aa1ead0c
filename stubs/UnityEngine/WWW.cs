// Stand-in for Unity's WWW and WWWForm: real HTTP GET and form POST (the standard proxy setting applies).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        public string text = "", error;
        public bool isDone;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                // Unlike Unity's WWW, which downloads in the background, this stub finishes the
                // request inside the constructor, so isDone is already true when it returns.
                using (var response = client.Send(request))
                using (var reader = new System.IO.StreamReader(response.Content.ReadAsStream()))
                {
                    text = reader.ReadToEnd();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }
    }
}
