/*
 * Finds the real video link inside a page and names the saved file after the page's query. The
 * first pass fetches the page with GET, and InternalAnalyze reads the whole body so that
 * ParseProperties can set VideoUrl from the text between the escaped videoUrl and thumbnailUrl
 * tags. Once VideoUrl is set, DownloadUrl points at it and discovery switches to HEAD.
 * RequiresRestart stays true while Discovered is false, and only one connection is allowed.
 */
namespace AldaVio.DownloadManager.Network.Adapters
{
    using System;
    using System.IO;
    using System.Web;
    using AldaVio.DownloadManager.Network.ObjectModel;
    using AldaVio.DownloadManager.Network.Protocols.Http;

    /// <summary>
    /// Adapter for video.google.com.
    /// </summary>
    public sealed class GoogleVideoAdapter : HttpDownloadAdapter
    {
        /// <summary>
        /// {0} gets the text after the first '=' of the page's query, so a query of ?docid=123
        /// gives gvideo123.flv.
        /// </summary>
        private const string FILE_NAME = "gvideo{0}.flv";

        public GoogleVideoAdapter()
        {
        }

        protected override AdapterResult InternalAnalyze(HttpHeaders headers, HttpDownloadResponse response)
        {
            if (VideoUrl == null)
            {
                // The page is read only while no video link is known, so a later HEAD response is
                // not parsed as a page.
                using (StreamReader reader = new StreamReader(response.Response.GetResponseStream()))
                    ParseProperties(reader.ReadToEnd());
                UriBuilder uriBuilder = new UriBuilder(Process.Properties.Url);
                int key;
                // A name the user already chose is kept, and a query without '=' leaves the name
                // unset.
                if ((key = uriBuilder.Query.IndexOf('=')) != -1 && string.IsNullOrEmpty(Process.Properties.NewName))
                {
                    Process.Properties.NewName = string.Format(FILE_NAME, uriBuilder.Query.Substring(key + 1));
                }
            }
            return AdapterResult.Default;
        }

        protected override AdapterResult InternalNegotiate(HttpDownloadRequest request)
        {
            return AdapterResult.Default;
        }

        private void ParseProperties(string source)
        {
            const string uriPropStart = @"videoUrl\x3d"; // Url Start tag, with its escaped '='
            const string uriPropEnd = @"\x26thumbnailUrl"; // Url End tag, with its escaped '&'

            // Mark the start of the Uri with the extra tag subtracted
            int startIndex = source.IndexOf(uriPropStart);

            // Mark the end of the Uri; a page without both tags leaves VideoUrl unknown
            int endIndex = startIndex == -1 ? -1 : source.IndexOf(uriPropEnd, startIndex += uriPropStart.Length);
            if (endIndex == -1) return;

            // The text between the tags is URL-decoded before it becomes a Uri, and text that is
            // not a valid URI makes the constructor throw.
            VideoUrl = new Uri(HttpUtility.UrlDecode(
                    source.Substring(startIndex, endIndex - startIndex)
                    )
                );
        }

        public override bool RequiresRestart
        {
            get
            {
                return !Discovered;
            }
        }

        public override Uri DownloadUrl
        {
            get
            {
                // Until a link has been parsed, the page address itself is used.
                return VideoUrl ?? base.Process.Properties.Url;
            }
        }

        internal Uri VideoUrl
        {
            get;
            private set;
        }

        public override string DiscoveryMethod
        {
            // GET is needed while the page body must still be read for the link; after that HEAD
            // is enough.
            get { return VideoUrl == null ? "GET" : "HEAD"; }
        }

        public override int? MaximumConnections
        {
            get { return 1; }
        }
    }
}
