// Stand-in for UnityEngine.WWW and WWWForm: real HTTP requests through one shared HttpClient.
// A request starts when the WWW is made and finishes in the background; isDone, text and error
// report its result without waiting for it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
    }

    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly string m_Url;
        private readonly Task request;
        private string m_Text;
        private string m_Error;

        /// <summary>
        /// Starts a GET request for the address.
        /// </summary>
        public WWW(string url)
        {
            m_Url = url;
            request = Run(() => client.GetAsync(url));
        }

        /// <summary>
        /// Starts a POST request of the form (which no caller fills: it is sent empty).
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            request = Run(() => client.PostAsync(url, new StringContent("")));
        }

        private async Task Run(Func<Task<HttpResponseMessage>> send)
        {
            try
            {
                using (HttpResponseMessage response = await send())
                {
                    string body = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        m_Text = body;
                    }
                    else
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        /// <summary>
        /// The body of a successful reply; empty until it has arrived.
        /// </summary>
        public string text
        {
            get { return request.IsCompleted && m_Text != null ? m_Text : ""; }
        }

        /// <summary>
        /// null while the request runs or when it succeeded; otherwise what went wrong.
        /// </summary>
        public string error
        {
            get { return request.IsCompleted ? m_Error : null; }
        }

        /// <summary>
        /// The reply is read whole and released when it arrives, so nothing is left to free.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Form-encodes text: letters, digits and - _ . * stay, a space becomes '+', and every
        /// other byte of the text in the given encoding becomes %XX. No text escapes to "".
        /// </summary>
        public static string EscapeURL(string s, Encoding e)
        {
            StringBuilder result = new StringBuilder();
            foreach (byte b in e.GetBytes(s ?? ""))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
                    || c == '-' || c == '_' || c == '.' || c == '*')
                {
                    result.Append(c);
                }
                else if (c == ' ')
                {
                    result.Append('+');
                }
                else
                {
                    result.Append('%').Append(b.ToString("X2"));
                }
            }
            return result.ToString();
        }
    }
}
