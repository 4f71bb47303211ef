// Stand-in for UnityEngine's WWW and WWWForm: one shared HttpClient (default proxy from http_proxy), 10 s timeout.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task mTask;
        readonly string mUrl;
        byte[] mBytes = new byte[0];
        string mError;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            mUrl = url;
            mTask = Run(form == null ? null : new FormUrlEncodedContent(form.mFields));
        }

        async Task Run(HttpContent content)
        {
            try
            {
                using (HttpResponseMessage res = content == null ? await sClient.GetAsync(mUrl) : await sClient.PostAsync(mUrl, content))
                {
                    mBytes = await res.Content.ReadAsByteArrayAsync();
                    if (!res.IsSuccessStatusCode) mError = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
        }

        /// <summary>
        /// Blocks the calling thread for up to ten seconds, while Unity's WWW never blocks and
        /// reports progress through isDone.
        /// </summary>
        internal void WaitDone() { mTask.Wait(TimeSpan.FromSeconds(10)); }

        public string error { get { WaitDone(); return mError; } }
        public byte[] bytes { get { WaitDone(); return mBytes; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// The downloaded bytes are never decoded: each call gives a new Texture whose only set
        /// value is its name, the URL. Unity builds the image from the response.
        /// </summary>
        public Texture texture { get { return new Texture { name = mUrl }; } }
    }
}
