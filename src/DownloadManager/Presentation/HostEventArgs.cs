/*
 * Carries a single Host to event handlers; it is set at construction and cannot be reassigned from
 * outside.
 */
using System;

using AldaVio.HostManager.Configuration;

namespace AldaVio.DownloadManager.Presentation
{
    public sealed class HostEventArgs : EventArgs
    {
        public HostEventArgs(Host host)
        {
            Host = host;
        }

        public Host Host { get; private set; }
    }
}
