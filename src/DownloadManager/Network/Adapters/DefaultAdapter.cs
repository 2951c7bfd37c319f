using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Network.Protocols.Http;

namespace AldaVio.DownloadManager.Network.Adapters
{
    /// <summary>
    /// The adapter of a plain link: it lets every request and answer through.
    /// </summary>
    public sealed class DefaultAdapter : HttpDownloadAdapter
    {
        public DefaultAdapter()
        {
        }

        protected override AdapterResult InternalAnalyze(HttpHeaders headers, HttpDownloadResponse response)
        {
            return AdapterResult.Default;
        }

        protected override AdapterResult InternalNegotiate(HttpDownloadRequest request)
        {
            return AdapterResult.Default;
        }
    }
}
