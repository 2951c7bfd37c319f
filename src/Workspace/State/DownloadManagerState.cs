using System.Linq;
using System.Windows.Forms;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Workspace.ComponentModel;

namespace AldaVio.Workspace.State
{
    /// <summary>
    /// Enable conditions of the download page's items: selected downloads, any download, a
    /// selected download that can be started (not working) and one that can be paused.
    /// </summary>
    public static class DownloadManagerState
    {
        [EnableCondition(EnableConditions.HasCurrentAny)]
        public static State HasCurrentAny(IPage page)
        {
            return page == null || page.DisplayControl.SelectedRows.Count == 0 ? State.Disabled : State.Enabled;
        }

        [EnableCondition(EnableConditions.HasAny)]
        public static State HasAny(IPage page)
        {
            return page == null || page.DisplayControl.Rows.Count == 0 ? State.Disabled : State.Enabled;
        }

        [EnableCondition(EnableConditions.NotWorking)]
        public static State NotWorking(IPage page)
        {
            // A mixed selection can enable both start and stop. A finished download counts as not
            // startable.
            return Selected(page).Any(p => p.Status != DownloadStatus.Started && p.Status != DownloadStatus.Finished) ? State.Enabled : State.Disabled;
        }

        [EnableCondition(EnableConditions.CanStop)]
        public static State CanStop(IPage page)
        {
            return Selected(page).Any(p => p.Status == DownloadStatus.Started) ? State.Enabled : State.Disabled;
        }

        /// <summary>
        /// Rows whose Tag is not a DownloadProcess are skipped. A null page gives an empty array,
        /// so both conditions above come out Disabled.
        /// </summary>
        private static DownloadProcess[] Selected(IPage page)
        {
            return page == null ? new DownloadProcess[0] : page.DisplayControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Tag as DownloadProcess).Where(p => p != null).ToArray();
        }
    }
}
