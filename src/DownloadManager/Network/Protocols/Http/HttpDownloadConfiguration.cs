/*
 * Sets up each HTTP request of a download from its properties: credentials, timeouts and proxy,
 * the user agent, and the byte range of the segment.
 */
using System.Linq;
using System.Net;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    internal sealed class HttpDownloadConfiguration : DownloadConfiguration
    {
        public HttpDownloadConfiguration(IDownloadProcess process)
            : base(process)
        {
        }

        public override void Authorize(IDownloadRequest request)
        {
            // Without credentials, the request keeps the credentials it was created with.
            if (Properties.Credentials != null)
                ((HttpDownloadRequest)request).Request.Credentials = Properties.Credentials;
        }

        public override void Configure(IDownloadRequest request)
        {
            base.Configure(request);

            HttpWebRequest http = ((HttpDownloadRequest)request).Request;
            // One value, converted to int, limits both the wait for the response and each read or
            // write of the stream.
            http.Timeout = http.ReadWriteTimeout = (int)Properties.GeneralOptions.Timeout;
            ConfigureProxy(http);
        }

        public override void Negotiate(IDownloadRequest request)
        {
            // The download's own copy of the HTTP options comes first; the global options are used
            // only when the properties hold none.
            HttpOptions options = Properties.ProtocolOptions.OfType<HttpOptions>().FirstOrDefault() ?? Config.Query<HttpOptions>();
            ((HttpDownloadRequest)request).Request.UserAgent = options.UserAgent;
        }

        /// <summary>
        /// Asks for the part of the segment not read yet, where the server serves ranges (and when
        /// a pause has just dropped what the server told).
        /// </summary>
        public override void PrepareForDownload(IDownloadRequest request, Segment segment)
        {
            IConnectionInformation information = Process.ConnectionInformation;
            // The range end is inclusive. A segment at offset 1000 with length 500, 200 bytes
            // already read, asks for bytes 1200 to 1499.
            if (information == null || information.SupportRanges)
                ((HttpDownloadRequest)request).Request.AddRange(segment.Offset + segment.Read, segment.Offset + segment.Length - 1);
        }
    }
}
