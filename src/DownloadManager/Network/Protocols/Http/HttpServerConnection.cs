using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    /// <summary>
    /// Asks the adapter's discovery link about the file.
    /// </summary>
    internal sealed class HttpServerConnection : ServerConnection
    {
        public HttpServerConnection(IDownloadProcess process)
            : base(process)
        {
        }

        /// <summary>
        /// The download is then read from the adapter's download link, or from the link the
        /// server redirected the discovery to.
        /// </summary>
        protected override IConnectionInformation Discover()
        {
            HttpDownloadAdapter adapter = (HttpDownloadAdapter)((DownloadProcess)Process).Adapter;
            HttpDownloadProtocol protocol = new HttpDownloadProtocol();
            HttpDownloadConfiguration configuration = new HttpDownloadConfiguration(Process);

            Uri discoveryUrl = adapter.DiscoveryUrl;
            HttpDownloadRequest request = (HttpDownloadRequest)protocol.CreateRequest(discoveryUrl);
            request.Request.Method = adapter.DiscoveryMethod;

            configuration.Authorize(request);
            configuration.Configure(request);
            configuration.Negotiate(request);
            adapter.Negotiate(request);

            using (HttpDownloadResponse response = (HttpDownloadResponse)protocol.ObtainResponse(request))
            {
                bool restart;
                if (adapter.Analyze(new HttpHeaders(response.Response.Headers), response, out restart) == AdapterResult.Failed)
                    return null;

                Uri downloadUrl = adapter.DownloadUrl;
                if (downloadUrl == discoveryUrl && response.Response.ResponseUri != discoveryUrl)
                    downloadUrl = response.Response.ResponseUri;
                Properties.RedirectUrl = downloadUrl == Properties.Url ? null : downloadUrl;

                return new HttpConnectionInformation(request.Request, response.Response) { NeedRestart = restart };
            }
        }
    }

    internal sealed class HttpConnectionInformation : ConnectionInformation
    {
        public HttpConnectionInformation(HttpWebRequest request, HttpWebResponse response)
        {
            Method = request.Method;
            ContentType = response.ContentType;
            FileDate = response.LastModified;
            ResponseString = response.StatusDescription;

            // long.MaxValue marks a length the server does not tell.
            ContentLength = response.ContentLength < 0 ? long.MaxValue : response.ContentLength;
            ChunkedMode = response.ContentLength < 0 || String.Equals(response.Headers[HttpResponseHeader.TransferEncoding], "chunked", StringComparison.OrdinalIgnoreCase);
            SupportRanges = !ChunkedMode && (response.Headers[HttpResponseHeader.AcceptRanges] ?? String.Empty).IndexOf("bytes", StringComparison.OrdinalIgnoreCase) != -1;

            if (response.ResponseUri != request.RequestUri)
                Location = response.ResponseUri.ToString();

            Match name = Regex.Match(response.Headers["Content-Disposition"] ?? String.Empty, "filename\\s*=\\s*\"?([^\";]+)", RegexOptions.IgnoreCase);
            if (name.Success)
                FileName = Path.GetFileName(name.Groups[1].Value.Trim());
        }
    }
}
