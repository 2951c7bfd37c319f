using System;
using System.Collections.Generic;
using System.IO;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.DownloadManager.Configuration;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// What the queue keeps of a download. OptionsSerializer writes the plain properties as
    /// attributes, so they are declared before the nested ones.
    /// </summary>
    public class DownloadProperties
    {
        private Uri url;

        /// <summary>
        /// Starts with copies of the global general and proxy options and of every registered
        /// protocol's options, which a saved queue entry or a host then overrides.
        /// </summary>
        public DownloadProperties()
        {
            GeneralOptions = (DownloadProcessOptions)Config.Query<DownloadProcessOptions>().Clone();
            Proxy = (ProxyOptions)Config.Query<ProxyOptions>().Clone();
            ProtocolOptions = new List<Options>();
            foreach (DownloadProtocol protocol in DownloadProtocolManager.EnumerateDownloadTypes())
                ProtocolOptions.Add(protocol.Options.Clone());
            State = new DownloadState();
        }

        public Uri Url
        {
            get { return url; }
            set
            {
                url = value;
                var handler = UrlChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The link a server or adapter sent the download to; it is found again at each start.
        /// </summary>
        [SaveRule(Ignore = true)]
        public Uri RedirectUrl { get; set; }

        public string NewName { get; set; }
        public string Adapter { get; set; }
        public int Position { get; set; }
        public DateTime CompletedTime { get; set; }
        public Credentials Credentials { get; set; }

        [SaveRule(Rule = SaveRule.NestedOptions)]
        public DownloadProcessOptions GeneralOptions { get; set; }

        [SaveRule(Rule = SaveRule.NestedOptions)]
        public ProxyOptions Proxy { get; set; }

        [SaveRule(Rule = SaveRule.Collection)]
        public List<Options> ProtocolOptions { get; set; }

        [SaveRule(Rule = SaveRule.NestedOptions)]
        public DownloadState State { get; set; }

        public event EventHandler UrlChanged;

        /// <summary>
        /// The file's name on disk once it is created, else the name the user gave, else the last
        /// part of the link.
        /// </summary>
        public string GetFileName()
        {
            if (!String.IsNullOrEmpty(State == null ? null : State.FileLocation))
                return Path.GetFileName(State.FileLocation);
            if (!String.IsNullOrEmpty(NewName))
                return NewName;
            return Url == null ? null : Path.GetFileName(Uri.UnescapeDataString(Url.AbsolutePath));
        }

        public string GetDisplayName()
        {
            string name = GetFileName();
            return String.IsNullOrEmpty(name) ? (Url == null ? String.Empty : Url.ToString()) : name;
        }
    }
}
