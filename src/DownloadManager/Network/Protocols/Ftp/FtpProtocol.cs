/*
 * Plugs FTP into the download manager. The provider claims ftp links and hands out a creator,
 * which builds the server connection, protocol, configuration and connection parts of one download
 * when asked. The protocol wraps FtpWebRequest and FtpWebResponse in the manager's request and
 * response types, and the other FTP parts cast them back to reach the framework objects.
 */
using System;
using System.Net;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Ftp
{
    /// <summary>
    /// The FTP protocol, registered with DownloadProtocolManager at start.
    /// </summary>
    public sealed class FtpProtocolProvider : IProtocolProvider
    {
        public bool Match(Uri url)
        {
            return url != null && url.Scheme == Uri.UriSchemeFtp;
        }

        public IDownloadCreator ObtainCreator()
        {
            // Each call returns a new creator, which keeps no state.
            return new FtpDownloadCreator();
        }
    }

    internal sealed class FtpDownloadCreator : IDownloadCreator
    {
        public T Create<T>(IDownloadProcess process)
        {
            object part = null;
            // The requested type must equal one of these four interfaces exactly; any other type,
            // even a concrete class such as FtpDownloadConnection, throws NotSupportedException
            // with its name.
            if (typeof(T) == typeof(IServerConnection))
                part = new FtpServerConnection(process);
            else if (typeof(T) == typeof(IDownloadProtocol))
                part = new FtpDownloadProtocol();
            else if (typeof(T) == typeof(IDownloadConfiguration))
                part = new FtpDownloadConfiguration(process);
            else if (typeof(T) == typeof(IDownloadConnection))
                part = new FtpDownloadConnection(process);
            else
                throw new NotSupportedException(typeof(T).Name);
            return (T)part;
        }
    }

    /// <summary>
    /// Requests download the file (RETR) unless their method is changed.
    /// </summary>
    internal sealed class FtpDownloadProtocol : IDownloadProtocol
    {
        public IDownloadRequest CreateRequest(Uri url)
        {
            var request = (FtpWebRequest)WebRequest.Create(url);
            // RETR is the default here; FtpServerConnection replaces the method afterwards for its
            // SIZE and listing requests.
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            return new FtpDownloadRequest(request);
        }

        public IDownloadResponse ObtainResponse(IDownloadRequest request)
        {
            return new FtpDownloadResponse((FtpWebResponse)((FtpDownloadRequest)request).Request.GetResponse());
        }
    }

    internal sealed class FtpDownloadRequest : IDownloadRequest
    {
        public FtpDownloadRequest(FtpWebRequest request)
        {
            Request = request;
        }

        public FtpWebRequest Request { get; private set; }
    }

    internal sealed class FtpDownloadResponse : IDownloadResponse
    {
        public FtpDownloadResponse(FtpWebResponse response)
        {
            Response = response;
        }

        public FtpWebResponse Response { get; private set; }

        public void Dispose()
        {
            // Closing the response also releases its data stream.
            Response.Close();
        }
    }
}
