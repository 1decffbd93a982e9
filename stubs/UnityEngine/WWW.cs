// Stands in for the Unity engine: WWW (a real HTTP request, done when constructed) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine;

public class WWWForm
{
    internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

    public void AddField(string fieldName, string value) { Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
}

public class WWW
{
    /// <summary>
    /// Requests fail after five seconds, with the exception message as error. Unity's WWW has no
    /// such time limit.
    /// </summary>
    private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

    public WWW(string url) : this(new HttpRequestMessage(HttpMethod.Get, url)) { }
    public WWW(string url, WWWForm form)
        : this(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.Fields) }) { }

    private WWW(HttpRequestMessage request)
    {
        try
        {
            using (HttpResponseMessage response = Client.Send(request))
            using (var body = new MemoryStream())
            {
                response.Content.ReadAsStream().CopyTo(body);
                bytes = body.ToArray();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
        }
        catch (Exception e)
        {
            bytes = new byte[0];
            error = e.Message;
        }
    }

    public string error { get; }
    public byte[] bytes { get; }
    public string text { get { return Encoding.UTF8.GetString(bytes); } }
}
