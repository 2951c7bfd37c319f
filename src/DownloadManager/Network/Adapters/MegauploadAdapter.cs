/*
 * Leaves requests and responses unchanged and always discovers with GET. Its only rule caps
 * connections at one unless credentials with a non-empty user name are set, in which case no cap
 * is returned.
 */
namespace AldaVio.DownloadManager.Network.Adapters
{
    using AldaVio.DownloadManager.Network.ObjectModel;
    using AldaVio.DownloadManager.Network.Protocols.Http;

    /// <summary>
    /// A download adapter for megaupload.com
    /// </summary>
    public sealed class MegauploadAdapter : HttpDownloadAdapter
    {
        public MegauploadAdapter()
        {
        }

        protected override AdapterResult InternalAnalyze(HttpHeaders header, HttpDownloadResponse response)
        {
            return AdapterResult.Default;
        }

        protected override AdapterResult InternalNegotiate(HttpDownloadRequest request)
        {
            return AdapterResult.Default;
        }

        public override string DiscoveryMethod
        {
            get { return "GET"; }
        }

        public override int? MaximumConnections
        {
            get
            {
                // Null means this adapter sets no limit. Credentials whose UserName is empty still
                // give 1.
                return Process.Properties.Credentials != null &&
                    !string.IsNullOrEmpty(Process.Properties.Credentials.UserName) ?
                    null : new int?(1);
            }
        }
    }
}
