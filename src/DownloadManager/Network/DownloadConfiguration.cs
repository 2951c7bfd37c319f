using System;
using AldaVio.DownloadManager.Network.ObjectModel;
using System.Net;

namespace AldaVio.DownloadManager.Network
{
    /// <summary>
    /// Encapsulates the mechanism used by a DownloadProcess object to download a file.
    /// </summary>
    public abstract class DownloadConfiguration : DownloadTask, IDownloadConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the DownloadConfiguration class.
        /// </summary>
        /// <param name="process">Task owner</param>
        protected DownloadConfiguration(IDownloadProcess process)
            : base(process)
        {
        }

        /// <inheritdoc />
        public virtual void Configure(IDownloadRequest request)
        {
            // Resume only when segments exist and at least one byte was read. Otherwise the
            // download starts over.
            this.State.ResumeMode = this.State.Segments.Count > 0 && this.State.BytesRead > 0;
            // Runs on every Configure call. The flag is process-wide, so it affects every web
            // request in the app domain.
            this.SetUseUnsafeHeaderParsing(true);
        }

        /// <inheritdoc />
        public abstract void Authorize(IDownloadRequest request);

        /// <inheritdoc />
        public abstract void Negotiate(IDownloadRequest request);

        /// <inheritdoc />
        public abstract void PrepareForDownload(IDownloadRequest request, Segment segment);

        /// <summary>
        /// Configures the Proxy object of the request according
        /// to current download configuration.
        /// </summary>
        /// <param name="request">Object that implements the download logic</param>
        protected void ConfigureProxy(WebRequest request)
        {
            // Used only when no branch below replaces it, i.e. for the system proxy case.
            string useMsg = Startup.Resources.StringTable.GetString("Downloads.ProxySystem");

            if (this.Properties.Proxy.Type == ProxyType.None)
            {
                // A null proxy means a direct connection, bypassing the default proxy as well.
                request.Proxy = null;
                useMsg = Startup.Resources.StringTable.GetString("Downloads.ProxyNone");
            }
            else if (this.Properties.Proxy.Type == ProxyType.Custom)
            {
                // Port 0 counts as unset and falls back to 80.
                request.Proxy = new WebProxy(this.Properties.Proxy.ProxyAddress,
                                    this.Properties.Proxy.ProxyPort == 0 ? 80 : this.Properties.Proxy.ProxyPort);

                if (this.Properties.Proxy.Credentials != null)
                {
                    request.Proxy.Credentials = this.Properties.Proxy.Credentials;
                }

                useMsg = Startup.Resources.StringTable.GetString("Downloads.ProxyCustom",
                    this.Properties.Proxy.ProxyAddress);
            }
            else if (this.Properties.Proxy.Type == ProxyType.Default)
            {
                request.Proxy = WebRequest.DefaultWebProxy;
                useMsg = Startup.Resources.StringTable.GetString("Downloads.ProxyDefault");
            }
            else
            {
                // Any type not matched above uses the system proxy settings.
                request.Proxy = WebRequest.GetSystemWebProxy();
            }

            this.Process.Log.AddEntry(
                Logging.LogEntryType.Information,
                Startup.Resources.StringTable.GetString("Downloads.ProxyUsedBanner", useMsg));
        }
        
        /// <summary>
        /// Allows custom HTTP parsers knowing that many of the headers used
        /// by MP work in "unsafe" mode, without a breaking line. 
        /// </summary>
        private void SetUseUnsafeHeaderParsing(bool val)
        {
            // useUnsafeHeaderParsing has no public setter. Reflection gets the internal settings
            // singleton through its static Section property. If that internal type is absent,
            // GetType returns null and the next call throws.
            Type netAssemblyType = System.Reflection.Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection)).GetType("System.Net.Configuration.SettingsSectionInternal");
            object getInstanceObject = netAssemblyType.InvokeMember("Section",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.NonPublic,
                null,
                null,
                new object[] { }
            );

            // Sets the field on the shared section instance, so the change holds for all later
            // requests. Mono's section has no such field, so nothing is set there.
            netAssemblyType.GetField("useUnsafeHeaderParsing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                ?.SetValue(getInstanceObject, val);
        }
    }
}
