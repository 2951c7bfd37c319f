/*
 * Logs into a forum with the download's credentials and then fetches the link with the session
 * cookie. Without a cookie but with credentials, discovery posts a login form to login.php beside
 * the link. InternalAnalyze keeps any cookies the response carries, and later requests send them
 * in a Cookie header. Every negotiated request's user agent is tagged with a GUID made per adapter
 * instance.
 */
namespace AldaVio.DownloadManager.Network.Adapters
{
    using System;
    using AldaVio.DownloadManager.Network.ObjectModel;
    using AldaVio.DownloadManager.Network.Protocols.Http;

    /// <summary>
    /// A download adapter for VBulletin forums.
    /// </summary>
    public sealed class VbulletinAdapter : HttpDownloadAdapter
    {
        private const string
            CONTENT_TYPE = "application/x-www-form-urlencoded";

        public VbulletinAdapter()
        {
            // Each adapter instance gets its own GUID, so its requests carry a distinct tag in the
            // user agent.
            UserAgentKey = Guid.NewGuid().ToString();
        }

        protected override AdapterResult InternalAnalyze(HttpHeaders headers, HttpDownloadResponse response)
        {
            HttpCookies cookies = headers.Cookies;
            if (cookies != null)
            {
                // The string is replaced only when a response carries cookies, so a response
                // without them keeps the earlier one.
                this.CookieString = cookies.ToString();
            }
            return AdapterResult.Default;
        }

        protected override AdapterResult InternalNegotiate(HttpDownloadRequest request)
        {
            request.Request.UserAgent += string.Format("; AdapterHash={0}", this.UserAgentKey);
            // Until a cookie is held, the login form is posted when there are credentials;
            // afterwards the cookie is sent instead.
            if (String.IsNullOrEmpty(CookieString))
            {
                if (!HasCredentials)
                    return AdapterResult.Default;
                request.Form = new HttpForm();
                request.Form.SetField("do", "login");
                request.Form.SetField("vb_login_username", Process.Properties.Credentials.UserName);
                request.Form.SetField("vb_login_password", Process.Properties.Credentials.Password);
            }
            else
                request.Request.Headers.Add("Cookie", CookieString);
            return AdapterResult.Default;
        }

        private Uri ObtainDiscoveryUri()
        {
            // Without credentials there is no login, so the link itself is asked.
            if (!string.IsNullOrEmpty(CookieString) || !HasCredentials)
            {
                return Process.Properties.Url;
            }
            else
            {
                string url = Process.Properties.Url.ToString();
                // A link ending in /forum/attachment.php gives a root ending in /forum, so login
                // goes to /forum/login.php.
                string root = url.Substring(0, url.LastIndexOf("/"));
                return new Uri(root + "/login.php");
            }
        }

        public override bool RequiresRestart
        {
            get
            {
                // Without credentials there is no login round, so no restart is requested.
                return this.HasCredentials && !Discovered;
            }
        }

        public override Uri DiscoveryUrl
        {
            get
            {
                return ObtainDiscoveryUri();
            }
        }

        public override Uri DownloadUrl
        {
            get
            {
                return Process.Properties.Url;
            }
        }

        public override string DiscoveryMethod
        {
            get
            {
                // This matches ObtainDiscoveryUri: POST to login.php is used only while
                // credentials exist and no cookie is held.
                return !this.HasCredentials || !string.IsNullOrEmpty(this.CookieString) ? "HEAD" : "POST";
            }
        }

        internal string CookieString
        {
            get;
            private set;
        }

        internal string UserAgentKey
        {
            get;
            private set;
        }
    }
}
