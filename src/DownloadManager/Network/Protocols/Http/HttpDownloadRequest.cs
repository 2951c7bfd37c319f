/*
 * Wraps an HttpWebRequest with an optional form, and builds that form's url-encoded body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    public class HttpDownloadRequest : IDownloadRequest
    {
        public HttpDownloadRequest(HttpWebRequest request)
        {
            Request = request;
        }

        public HttpWebRequest Request { get; private set; }

        /// <summary>
        /// A form set here is posted with the request.
        /// </summary>
        public HttpForm Form { get; set; }
    }

    /// <summary>
    /// The fields of a form sent as application/x-www-form-urlencoded.
    /// </summary>
    public class HttpForm
    {
        /// <summary>
        /// A list, not a dictionary, keeps the fields in the order they were set, while SetField
        /// keeps each name only once.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void SetField(string name, string value)
        {
            // Setting a name again drops its old value and moves it to the end; names compare
            // case-sensitively.
            fields.RemoveAll(f => f.Key == name);
            fields.Add(new KeyValuePair<string, string>(name, value));
        }

        public override string ToString()
        {
            // Null values become empty. For example, a = "x y" and b = null give "a=x%20y&b=".
            return String.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? String.Empty)).ToArray());
        }
    }
}
