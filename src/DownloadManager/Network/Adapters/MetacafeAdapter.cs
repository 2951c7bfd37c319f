/*
 * Pulls the media link and its query keys out of a page's flashvars and names the saved file after
 * the last segment of the page's path. InternalAnalyze reads the page body while no link is known
 * and fills Properties. VideoUrl then builds the link lazily from mediaURL, gdaKey and sessionID
 * and caches it. Until that link exists, DownloadUrl is the page address and discovery uses GET;
 * afterwards DownloadUrl is the video and discovery uses HEAD. RequiresRestart stays true while
 * Discovered is false, and one connection is allowed.
 */
namespace AldaVio.DownloadManager.Network.Adapters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using AldaVio.DownloadManager.Network.ObjectModel;
    using AldaVio.DownloadManager.Network.Protocols.Http;

    /// <summary>
    /// Adapter for metacafe.com.
    /// </summary>
    public sealed class MetacafeAdapter : HttpDownloadAdapter
    {
        private const string VAR_URL = "mediaURL";
        private const string VAR_SESSID = "sessionID";
        private const string VAR_GDA = "gdaKey";
        /// <summary>
        /// With mediaURL M, gdaKey K and sessionID S the link is M?__gda__=K&amp;aksessionid=S. A
        /// key missing from Properties formats as an empty slot.
        /// </summary>
        private const string QRY_FORMAT = "{0}?__gda__={1}&aksessionid={2}";
        private Uri _videoUrl;
        private string _videoName;

        public MetacafeAdapter()
        {
            Properties = new Dictionary<string, string>();
        }

        protected override AdapterResult InternalAnalyze(HttpHeaders headers, HttpDownloadResponse response)
        {
            if (VideoUrl == null)
            {
                using (StreamReader reader = new StreamReader(response.Response.GetResponseStream()))
                    ParseProperties(reader.ReadToEnd());
            }
            // This runs even when parsing found nothing. VideoName may be null, which leaves the
            // name unset.
            if (string.IsNullOrEmpty(Process.Properties.NewName))
            {
                Process.Properties.NewName = VideoName;
            }
            return AdapterResult.Default;
        }

        protected override AdapterResult InternalNegotiate(HttpDownloadRequest request)
        {
            return AdapterResult.Default;
        }

        private void ParseProperties(string source)
        {
            const string varFlashvars = "flashvars";

            // Properties are read from the text after the first "flashvars" up to the next '>' (or
            // the end); a page without "flashvars" gives none.
            int tokenStart = source.IndexOf(varFlashvars);
            if (tokenStart == -1) return;
            string data = source.Substring(tokenStart + varFlashvars.Length);
            int tokenEnd = data.IndexOf(">");
            if (tokenEnd == -1) tokenEnd = data.Length;
            // The whole span is decoded before it is split on '&', so separators that were encoded
            // inside it split entries too. The trim removes the leading '=', quote and '&' left
            // from the attribute text.
            string[] props = HttpUtility.UrlDecode(data.Substring(0, tokenEnd).Trim('=', '&', '"')).Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < props.Length; ++i)
            {
                // Only the text between the first and second '=' is kept as the value. A repeated
                // name keeps its first value.
                string[] prop = props[i].Split('=');
                string name;
                if (prop.Length > 1 && !Properties.ContainsKey(name = prop[0].Trim(' ')))
                    Properties.Add(name, prop[1].Trim(' '));
            }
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
                return VideoUrl ?? base.Process.Properties.Url;
            }
        }

        internal Uri VideoUrl
        {
            get
            {
                if (_videoUrl != null) return _videoUrl;
                // The link is built only once mediaURL has been parsed. Until then null is
                // returned, and the build is tried again on each access.
                if (_videoUrl == null && Properties.Count > 0 && Properties.ContainsKey(VAR_URL))
                {
                    string url = Properties[VAR_URL], gdaKey, sessId;
                    Properties.TryGetValue(VAR_GDA, out gdaKey);
                    Properties.TryGetValue(VAR_SESSID, out sessId);
                    _videoUrl = new Uri(string.Format(QRY_FORMAT, url, gdaKey, sessId));
                }
                return _videoUrl;
            }
        }

        internal string VideoName
        {
            get
            {
                if (_videoName == null)
                {
                    // A path of /watch/123/my-clip/ trims to watch/123/my-clip, so the name
                    // becomes my-clip.flv. A path with a single segment has no '/' and leaves the
                    // name null, so the check is repeated on each access.
                    string path = Process.Properties.Url.LocalPath.Trim('/');
                    int lastIndex = path.LastIndexOf('/');
                    string videoName = null;
                    if (lastIndex > 0)
                    {
                        if ((videoName = path.Substring(lastIndex + 1)).Length > 0)
                            _videoName = videoName + ".flv";
                    }
                }
                return _videoName;
            }
        }

        /// <summary>
        /// Filled only by ParseProperties. Names are trimmed of spaces and unique.
        /// </summary>
        internal Dictionary<string, string> Properties
        {
            get;
            private set;
        }

        public override string DiscoveryMethod
        {
            get { return VideoUrl == null ? "GET" : "HEAD"; }
        }

        public override int? MaximumConnections
        {
            get { return 1; }
        }
    }
}
