// Unity stand-in: WWW posts a WWWForm's fields as a form with a new HttpClient, so the standard proxy setting holds.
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
        readonly Task request;

        /// <summary>Null on success, else what failed.</summary>
        public string error { get; private set; }
        /// <summary>The reply's body.</summary>
        public string data { get; private set; }
        public bool isDone => request.IsCompleted;

        public WWW(string url, WWWForm form) { request = Post(url, form); }

        async Task Post(string url, WWWForm form)
        {
            try
            {
                using var client = new HttpClient();
                var reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                data = await reply.Content.ReadAsStringAsync();
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
