using System.IO;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Ftp
{
    /// <summary>
    /// The server sends from the segment's offset to the file's end; DownloadConnection reads no
    /// more than the segment and closes the stream at its end.
    /// </summary>
    internal sealed class FtpDownloadConnection : DownloadConnection
    {
        public FtpDownloadConnection(IDownloadProcess process)
            : base(process)
        {
        }

        protected override Stream ObtainResponseStream(IDownloadResponse response)
        {
            return ((FtpDownloadResponse)response).Response.GetResponseStream();
        }

        /// <summary>
        /// A server that does not resume sends the whole file: the (only) segment starts over.
        /// </summary>
        protected override void AnalyzeResponse(IDownloadResponse response)
        {
            IConnectionInformation information = Process.ConnectionInformation;
            if (information != null && !information.SupportRanges)
                Segment.Read = 0;
        }
    }
}
