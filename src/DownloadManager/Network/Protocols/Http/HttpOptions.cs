using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Network.Protocols.Http
{
    /// <summary>
    /// What the HTTP configuration reads; each download holds its own copy.
    /// </summary>
    [Options(ShortName = "HttpOptions.ShortName", LongName = "HttpOptions.LongName", Category = "HttpOptions.Category")]
    public sealed class HttpOptions : Options
    {
        public HttpOptions()
        {
            UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:40.0) Gecko/20100101 Firefox/40.0";
        }

        [Editor("HttpOptions.UserAgent", ColSpan = true)]
        public string UserAgent { get; set; }
    }
}
