using System.Linq;
using System.Net;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Ftp
{
    internal sealed class FtpDownloadConfiguration : DownloadConfiguration
    {
        public FtpDownloadConfiguration(IDownloadProcess process)
            : base(process)
        {
        }

        /// <summary>
        /// Without credentials (from the link, the dialog or a host) the login is anonymous.
        /// </summary>
        public override void Authorize(IDownloadRequest request)
        {
            if (Properties.Credentials != null)
                ((FtpDownloadRequest)request).Request.Credentials = Properties.Credentials;
        }

        public override void Configure(IDownloadRequest request)
        {
            base.Configure(request);

            FtpWebRequest ftp = ((FtpDownloadRequest)request).Request;
            ftp.Timeout = ftp.ReadWriteTimeout = (int)Properties.GeneralOptions.Timeout;
        }

        public override void Negotiate(IDownloadRequest request)
        {
            FtpOptions options = Properties.ProtocolOptions.OfType<FtpOptions>().FirstOrDefault() ?? Config.Query<FtpOptions>();
            ((FtpDownloadRequest)request).Request.UsePassive = options.UsePassive;
        }

        /// <summary>
        /// Starts at the part of the segment not read yet (REST), where the server resumes (and
        /// when a pause has just dropped what the server told).
        /// </summary>
        public override void PrepareForDownload(IDownloadRequest request, Segment segment)
        {
            IConnectionInformation information = Process.ConnectionInformation;
            if (information == null || information.SupportRanges)
                ((FtpDownloadRequest)request).Request.ContentOffset = segment.Offset + segment.Read;
        }
    }
}
