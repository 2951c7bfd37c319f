namespace AldaVio.HostManager.Configuration
{
    using Core.Runtime;
    using AldaVio.Configuration;
    using AldaVio.Configuration.ComponentModel;
    using Core.Network;
    using DownloadManager.Configuration;
    using DownloadManager.Network.ObjectModel;
    using DownloadManager.Network;
    using System.Collections.Generic;
    [Options]
    public sealed class Host : Options, IStringComparable
    {

        /// <summary>
        /// Initializes a new instance of the <c>Host</c> class.
        /// </summary>
        public Host()
        {
            // Each host gets its own copies of the global proxy settings and of every registered
            // protocol's options, so editing a host never changes the shared defaults.
            ProtocolOptions = new List<Options>();
            GeneralOptions = new DownloadProcessOptions();
            // Config.Query returns the application-wide instance; cloning it keeps later proxy
            // edits local to this host.
            Proxy = (ProxyOptions)Config.Query<ProxyOptions>().Clone();

            // The list holds one entry per protocol known when the host is created; protocols
            // registered later are not added here.
            foreach (DownloadProtocol protocol in DownloadProtocolManager.EnumerateDownloadTypes())
                ProtocolOptions.Add(protocol.Options.Clone());
        }

        /// <summary>
        /// Gets or sets the name of the host used by the user to recognize the host.
        /// </summary>
        [Editor("Host.HostName", ColSpan = true, Description = "Host.HostNameDescription")]
        public string HostName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description that defines the host.
        /// </summary>
        [Editor("Host.Description", Editor = PropertyEditor.MultilineTextBox, ColSpan = true, Height = 80)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the authentication information for the host.
        /// </summary>
        [Editor(SkipLabel = true, ColSpan = true, Height = 100)]
        public AldaVio.Core.Network.Credentials Credentials
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the <see cref="AldaVio.DownloadManager.Configuration.DownloadProcessOptions"/> instance used by the host.
        /// </summary>
        [SaveRule(Rule = SaveRule.NestedOptions, OnlyEnabled = true)]
        public DownloadProcessOptions GeneralOptions
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the <see cref="ProxyOptions"/> instance that defined the proxy server used by the host.
        /// </summary>
        [SaveRule(Rule = SaveRule.NestedOptions, OnlyEnabled = true)]
        public ProxyOptions Proxy
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a list of protocol options used by the host.
        /// </summary>
        [SaveRule(Rule = SaveRule.Collection, OnlyEnabled = true)]
        public List<Options> ProtocolOptions
        {
            get;
            private set;
        }

        /// <summary>
        /// Hosts are compared and shown by HostName; this is excluded from saving because it only
        /// mirrors that property.
        /// </summary>
        [SaveRule(Ignore = true)]
        string IStringComparable.StringValue
        {
            get { return HostName; }
        }
    }
}
