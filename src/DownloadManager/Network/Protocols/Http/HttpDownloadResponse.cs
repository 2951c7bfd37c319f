using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    public class HttpDownloadResponse : IDownloadResponse
    {
        public HttpDownloadResponse(HttpWebResponse response)
        {
            Response = response;
        }

        public HttpWebResponse Response { get; private set; }

        public void Dispose()
        {
            Response.Close();
        }
    }

    /// <summary>
    /// The headers of a response, with the cookies it sets.
    /// </summary>
    public class HttpHeaders
    {
        public HttpHeaders(WebHeaderCollection headers)
        {
            Headers = headers;
            string[] cookies = headers.GetValues("Set-Cookie");
            if (cookies != null)
                Cookies = new HttpCookies(cookies);
        }

        public WebHeaderCollection Headers { get; private set; }

        /// <summary>
        /// Null when the response sets no cookie.
        /// </summary>
        public HttpCookies Cookies { get; private set; }
    }

    public class HttpCookies
    {
        private readonly List<string> cookies;

        /// <summary>
        /// Takes Set-Cookie values and keeps their name=value parts (a date split off at its comma
        /// has none).
        /// </summary>
        public HttpCookies(IEnumerable<string> setCookies)
        {
            cookies = setCookies.Select(c => c.Split(';')[0].Trim()).Where(c => c.IndexOf('=') > 0).ToList();
        }

        /// <summary>
        /// The value of a Cookie header sending them back.
        /// </summary>
        public override string ToString()
        {
            return String.Join("; ", cookies.ToArray());
        }
    }
}
