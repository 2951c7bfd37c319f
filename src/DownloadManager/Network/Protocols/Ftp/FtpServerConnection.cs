using System;
using System.IO;
using System.Linq;
using System.Net;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.FtpManager;

namespace AldaVio.DownloadManager.Network.Protocols.Ftp
{
    /// <summary>
    /// Learns the file's size and whether the server starts a download at an offset.
    /// </summary>
    internal sealed class FtpServerConnection : ServerConnection
    {
        public FtpServerConnection(IDownloadProcess process)
            : base(process)
        {
        }

        protected override IConnectionInformation Discover()
        {
            long length;
            try
            {
                using (FtpWebResponse response = Ask(WebRequestMethods.Ftp.GetFileSize, 0))
                    length = response.ContentLength;
            }
            catch (WebException ex) when (ex.Response is FtpWebResponse)
            {
                // FtpWebRequest sends SIZE without TYPE I, and servers that refuse SIZE in ASCII
                // mode tell the size in the file's listing line instead.
                using (FtpWebResponse response = Ask(WebRequestMethods.Ftp.ListDirectoryDetails, 0))
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    ListingParser parser = new ListingParser(Properties.Url);
                    FileNode node = reader.ReadToEnd().Split('\r', '\n').Select(parser.Parse).FirstOrDefault(n => n != null);
                    if (node == null || node.IsDirectory)
                        throw;
                    length = node.Size;
                }
            }

            // Asking for the file from its end (REST) shows whether segments can start at an offset.
            bool resume = false;
            if (length > 0)
            {
                try
                {
                    using (Ask(WebRequestMethods.Ftp.DownloadFile, length))
                        resume = true;
                }
                catch (WebException ex) when (ex.Response is FtpWebResponse)
                {
                }
            }

            return new FtpConnectionInformation { Method = WebRequestMethods.Ftp.DownloadFile, ContentLength = length, SupportRanges = resume };
        }

        private FtpWebResponse Ask(string method, long offset)
        {
            FtpDownloadConfiguration configuration = new FtpDownloadConfiguration(Process);
            FtpDownloadRequest request = (FtpDownloadRequest)new FtpDownloadProtocol().CreateRequest(Properties.Url);
            request.Request.Method = method;
            request.Request.ContentOffset = offset;

            configuration.Authorize(request);
            configuration.Configure(request);
            configuration.Negotiate(request);
            ((DownloadProcess)Process).Adapter.Negotiate(request);

            return (FtpWebResponse)request.Request.GetResponse();
        }
    }

    internal sealed class FtpConnectionInformation : ConnectionInformation
    {
    }
}
