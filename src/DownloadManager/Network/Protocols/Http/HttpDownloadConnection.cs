using System.IO;
using System.Net;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    internal sealed class HttpDownloadConnection : DownloadConnection
    {
        public HttpDownloadConnection(IDownloadProcess process)
            : base(process)
        {
        }

        protected override Stream ObtainResponseStream(IDownloadResponse response)
        {
            return ((HttpDownloadResponse)response).Response.GetResponseStream();
        }

        /// <summary>
        /// A server that sends the whole file again instead of a range restarts the first segment.
        /// </summary>
        protected override void AnalyzeResponse(IDownloadResponse response)
        {
            if (((HttpDownloadResponse)response).Response.StatusCode != HttpStatusCode.PartialContent && Segment.Offset == 0)
                Segment.Read = 0;
        }
    }
}
