/*
 * Declares the contracts through which a protocol carries out a download. A server connection
 * learns the file's facts once. A protocol makes requests and gets responses. A configuration sets
 * up each request before it is sent. A connection reads one segment from a response. Each
 * protocol's creator makes these parts for a download, and an adapter may negotiate each request.
 */
using System;
using AldaVio.Logging;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// Asks the server about the file before the download is split.
    /// </summary>
    public interface IServerConnection
    {
        IConnectionInformation EstablishConnection();
    }

    public interface IConnectionInformation
    {
        bool ChunkedMode { get; }
        long ContentLength { get; }
        string ContentType { get; }
        string FileName { get; }
        bool NeedRestart { get; }
        /// <summary>
        /// When false, the FTP and HTTP configurations set no offset or range, and the FTP
        /// connection restarts its segment from zero.
        /// </summary>
        bool SupportRanges { get; }
    }

    public interface IDownloadProtocol
    {
        IDownloadRequest CreateRequest(Uri url);
        IDownloadResponse ObtainResponse(IDownloadRequest request);
    }

    public interface IDownloadRequest
    {
    }

    /// <summary>
    /// In both shown protocols, disposing closes the wrapped web response.
    /// </summary>
    public interface IDownloadResponse : IDisposable
    {
    }

    public interface IDownloadConfiguration
    {
        void Authorize(IDownloadRequest request);
        void Configure(IDownloadRequest request);
        void Negotiate(IDownloadRequest request);
        /// <summary>
        /// The shown configurations start the request at the segment's Offset plus Read.
        /// </summary>
        void PrepareForDownload(IDownloadRequest request, Segment segment);
    }

    public interface IDownloadConnection
    {
        bool Active { get; }
        bool Complete { get; }
        Segment Segment { get; }
        void Initialize(Segment segment);
        void Start(IDownloadResponse response);
        void Stop();
        event EventHandler Finished;
        event EventHandler<ConnectionErrorEventArgs> ErrorOccured;
    }

    public interface IDownloadTask
    {
        IDownloadProcess Process { get; }
    }

    public interface IDownloadAdapter
    {
        int? MaximumConnections { get; }
        void Initialize(IDownloadProcess process);
        /// <summary>
        /// HttpDownloadAdapter passes requests that are not HTTP through unchanged.
        /// </summary>
        void Negotiate(IDownloadRequest request);
    }

    /// <summary>
    /// Watches the certificates of a download's HTTPS connections and writes them to its log.
    /// </summary>
    public interface IServicePointHandler
    {
        void Subscribe(ILog log);
        void Unsubscribe();
    }

    public sealed class ConnectionErrorEventArgs : EventArgs
    {
        public ConnectionErrorEventArgs(Exception exception, bool critical)
        {
            Exception = exception;
            Critical = critical;
        }

        public Exception Exception { get; private set; }

        /// <summary>
        /// A critical error fails the download at once.
        /// </summary>
        public bool Critical { get; private set; }
    }
}
