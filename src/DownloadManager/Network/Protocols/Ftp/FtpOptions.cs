using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Network.Protocols.Ftp
{
    /// <summary>
    /// What the FTP configuration reads; each download holds its own copy.
    /// </summary>
    [Options(ShortName = "FtpOptions.ShortName", LongName = "FtpOptions.LongName", Category = "FtpOptions.Category")]
    public sealed class FtpOptions : Options
    {
        public FtpOptions()
        {
            UsePassive = true;
        }

        [Editor("FtpOptions.UsePassive")]
        public bool UsePassive { get; set; }
    }
}
