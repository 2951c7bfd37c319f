/*
 * Check and enable states for view menu items, each bound by attribute to an EnableConditions
 * value. Most report Checked or Unchecked from the main window's visibility flags or the current
 * page's type, and give Unchecked when there is no environment, main window or page. The page
 * parameter is not read; the main window's current page is used. Log combines a check part and an
 * enable part, and NotWorking gives Disabled while the FTP explorer is working.
 */
using System;
using AldaVio.DownloadManager.Presentation;
using AldaVio.FtpManager;
using AldaVio.Startup;
using AldaVio.Workspace.ComponentModel;

namespace AldaVio.Workspace.State
{
    public static class VisibleElementsState
    {
        [EnableCondition(EnableConditions.StatusBar)]
        public static State StatusBar(IPage page)
        {
            return MainForm == null || !MainForm.StatusBarVisible ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.ToolBar)]
        public static State ToolBar(IPage page)
        {
            return MainForm == null || !MainForm.ToolBar.Visible ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.DownloadPage)]
        public static State DownloadPage(IPage page)
        {
            // Checked only while the current page is the download manager; the two page conditions
            // below work the same way for their pages.
            return CurrentPage == null || CurrentPage.PageType != Page.DownloadManager ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.FtpManagerPage)]
        public static State FtpManagerPage(IPage page)
        {
            return CurrentPage == null || CurrentPage.PageType != Page.FtpExplorer ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.HostManagerPage)]
        public static State HostManagerPage(IPage page)
        {
            return CurrentPage == null || CurrentPage.PageType != Page.HostManager ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.ActiveDownloads)]
        public static State ActiveDownloads(IPage page)
        {
            // Depends only on the active downloads window's shown flag, so it is reported even
            // without a main window.
            return !ActiveDownloadsManager.WindowShown ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.NavigationPane)]
        public static State NavigationPane(IPage page)
        {
            return MainForm == null || !MainForm.NavigationPaneVisible ? State.Unchecked : State.Checked;
        }

        [EnableCondition(EnableConditions.Log)]
        public static State Log(IPage page)
        {
            // One result carries both parts: a visible log on the host manager page gives Checked
            // | Disabled, and no page at all gives Unchecked or Checked together with Disabled.
            return (MainForm != null && MainForm.LogVisible ? State.Checked : State.Unchecked) | (CurrentPage == null || CurrentPage.PageType == Page.HostManager ? State.Disabled : State.Enabled);
        }

        [EnableCondition(EnableConditions.NotWorking)]
        public static State NotWorking(IPage page)
        {
            // Disabled for as long as the FTP explorer reports work in progress, whatever page is
            // shown.
            return FtpExplorer.Instance.IsWorking ? State.Disabled : State.Enabled;
        }

        private static IPage CurrentPage
        {
            get { return MainForm == null ? null : MainForm.CurrentPage; }
        }

        private static Main MainForm
        {
            get { return Program.Environment == null ? null : Program.Environment.MainForm; }
        }
    }
}
