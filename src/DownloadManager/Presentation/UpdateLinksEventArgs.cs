/*
 * Passes a list of DownloadProperties to event handlers; the constructor keeps the given list
 * reference without copying it, so later changes to the list are visible.
 */
using System;
using System.Collections.Generic;

using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Presentation
{
    public sealed class UpdateLinksEventArgs : EventArgs
    {
        public UpdateLinksEventArgs(List<DownloadProperties> properties)
        {
            Properties = properties;
        }

        public List<DownloadProperties> Properties { get; private set; }
    }
}
