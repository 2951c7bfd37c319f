using System;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    /// <summary>
    /// An adapter between an HTTP download and its site. The server connection asks DiscoveryUrl
    /// with DiscoveryMethod, lets the adapter negotiate the request and analyze the answer, and
    /// restarts while RequiresRestart says so; the file is then read from DownloadUrl.
    /// </summary>
    public abstract class HttpDownloadAdapter : IDownloadAdapter
    {
        protected HttpDownloadAdapter()
        {
        }

        public IDownloadProcess Process { get; private set; }

        /// <summary>
        /// Set once the first discovery answer has been analyzed.
        /// </summary>
        protected bool Discovered { get; private set; }

        protected bool HasCredentials
        {
            get { return Process.Properties.Credentials != null && !String.IsNullOrEmpty(Process.Properties.Credentials.UserName); }
        }

        public virtual bool RequiresRestart
        {
            get { return false; }
        }

        /// <summary>
        /// The download's link at first, the download link once discovered.
        /// </summary>
        public virtual Uri DiscoveryUrl
        {
            get { return Discovered ? DownloadUrl : Process.Properties.Url; }
        }

        public virtual Uri DownloadUrl
        {
            get { return Process.Properties.Url; }
        }

        public virtual string DiscoveryMethod
        {
            get { return "HEAD"; }
        }

        public virtual int? MaximumConnections
        {
            get { return null; }
        }

        public void Initialize(IDownloadProcess process)
        {
            Process = process;
            Discovered = false;
        }

        /// <summary>
        /// An adapter negotiates HTTP requests only; another protocol's request (FTP) goes through
        /// untouched.
        /// </summary>
        public void Negotiate(IDownloadRequest request)
        {
            HttpDownloadRequest http = request as HttpDownloadRequest;
            if (http != null)
                InternalNegotiate(http);
        }

        /// <summary>
        /// Hands the discovery answer to the adapter; RequiresRestart is read before the adapter
        /// counts as discovered.
        /// </summary>
        internal AdapterResult Analyze(HttpHeaders headers, HttpDownloadResponse response, out bool restart)
        {
            AdapterResult result = InternalAnalyze(headers, response);
            restart = RequiresRestart;
            Discovered = true;
            return result;
        }

        protected abstract AdapterResult InternalAnalyze(HttpHeaders headers, HttpDownloadResponse response);
        protected abstract AdapterResult InternalNegotiate(HttpDownloadRequest request);
    }
}
