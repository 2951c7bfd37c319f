using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// A protocol registered with DownloadProtocolManager: the provider that recognizes its links
    /// and makes its parts, and the options its configuration reads.
    /// </summary>
    public class DownloadProtocol
    {
        public DownloadProtocol(IProtocolProvider provider, Options options)
        {
            Provider = provider;
            Options = options;
        }

        public IProtocolProvider Provider { get; private set; }
        public Options Options { get; private set; }
    }

    public interface IProtocolProvider
    {
        bool Match(Uri url);
        IDownloadCreator ObtainCreator();
    }

    /// <summary>
    /// Makes the protocol's IServerConnection, IDownloadProtocol, IDownloadConfiguration and
    /// IDownloadConnection for a download.
    /// </summary>
    public interface IDownloadCreator
    {
        T Create<T>(IDownloadProcess process);
    }
}
