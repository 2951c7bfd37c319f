/*
 * Holds the proxy type, address, port and credentials. Type starts at ProxyType.Default, while the
 * address stays null, the port 0 and Credentials null until they are set. The Credentials Editor
 * attribute gives no text key.
 */
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Configuration
{
    [Options(ShortName = "ProxyOptions.ShortName", LongName = "ProxyOptions.LongName", Category = "ProxyOptions.Category")]
    public class ProxyOptions : Options
    {
        public ProxyOptions()
        {
            Type = ProxyType.Default;
        }

        [Editor("ProxyOptions.Type")]
        public ProxyType Type { get; set; }

        [Editor("ProxyOptions.ProxyAddress")]
        public string ProxyAddress { get; set; }

        [Editor("ProxyOptions.ProxyPort")]
        public int ProxyPort { get; set; }

        [Editor(SkipLabel = true, ColSpan = true, Height = 100)]
        public Credentials Credentials { get; set; }
    }
}
