/*
 * Checks the download page's navigation-pane filters against the shared main window that PageHost
 * keeps. PageHost creates that window once, under a lock, with the HTTP and FTP protocols
 * registered. It runs each action on the UI thread against the download page. NewDownload builds
 * download properties, and Row finds the grid row whose process carries them. Each test adds its
 * downloads inside OnUi, removes them through Remove in a finally block, and puts back any filter
 * it changed in the shared display options.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Network.Protocols.Ftp;
using AldaVio.DownloadManager.Network.Protocols.Http;
using AldaVio.DownloadManager.Presentation;
using AldaVio.Startup;
using AldaVio.Workspace;
using AldaVio.Workspace.ComponentModel;
using Xunit;

namespace AldaVio.Tests
{
    public class NavigationPaneTests
    {
        [Fact]
        public void StatusFilterLeavesOnlyTheFinishedDownloadsRow()
        {
            // One finished and one paused download, so the Finished filter must keep one row and
            // hide the other.
            var finished = PageHost.NewDownload("http://127.0.0.1/done.zip", DownloadStatus.Finished);
            var paused = PageHost.NewDownload("http://127.0.0.1/half.zip", DownloadStatus.Paused);
            var options = Config.Query<DownloadManagerDisplayOptions>();
            try
            {
                PageHost.OnUi((form, page) =>
                {
                    page.AddDownloads(new[] { finished, paused }, false);
                    ((NavigationPane)page.NavigationPane).FilterStatus = FilterStatus.Finished;
                    // The rows' visibility is only checked after ProcessState has run.
                    page.ProcessState();

                    // Setting the pane's filter also writes it to the shared display options,
                    // which is why the finally block resets them.
                    Assert.Equal(FilterStatus.Finished, options.FilterStatus);
                    Assert.True(PageHost.Row(page, finished).Visible);
                    Assert.False(PageHost.Row(page, paused).Visible);
                });
            }
            finally
            {
                options.FilterStatus = FilterStatus.All;
                PageHost.Remove(finished, paused);
            }
        }

        [Fact]
        public void TagsOfBothSeparatorsAreListedOnceAndFilterTheRows()
        {
            // One tag string uses ';' and the other ',', and "b" appears in both.
            var first = PageHost.NewDownload("http://127.0.0.1/first.zip", DownloadStatus.Paused, "a;b");
            var second = PageHost.NewDownload("http://127.0.0.1/second.zip", DownloadStatus.Paused, "b,c");
            var options = Config.Query<DownloadManagerDisplayOptions>();
            try
            {
                PageHost.OnUi((form, page) =>
                {
                    page.AddDownloads(new[] { first, second }, false);
                    // The list starts with the "All tags" entry and then holds each tag once, so
                    // the shared "b" is listed a single time.
                    Assert.Equal(new[] { "All tags", "a", "b", "c" }, ((NavigationPane)page.NavigationPane).AllTags);

                    // Here the filter is set on the options directly, not through the pane.
                    options.FilterTag = "c";
                    page.ProcessState();
                    Assert.False(PageHost.Row(page, first).Visible);
                    Assert.True(PageHost.Row(page, second).Visible);
                });
            }
            finally
            {
                // Null clears the tag filter for later tests.
                options.FilterTag = null;
                PageHost.Remove(first, second);
            }
        }
    }

    /// <summary>
    /// The main window with its download page for the page tests, on a UI thread that pumps for
    /// the whole run (the progress indicators and pop-ups use it), as Program.Environment's form.
    /// </summary>
    internal static class PageHost
    {
        /// <summary>
        /// The main window shared by all page tests. It is null until Start first runs.
        /// </summary>
        private static Main form;

        public static void OnUi(Action<Main, DownloadPage> action)
        {
            Start();
            // The action runs on the UI thread with the page object that LoadPage returns, cast to
            // DownloadPage.
            TestEnvironment.OnUiThread(() => action(form, (DownloadPage)form.LoadPage(Page.DownloadManager)));
        }

        public static DownloadProperties NewDownload(string url, DownloadStatus status, string tag = null)
        {
            TestEnvironment.Initialize();
            var properties = new DownloadProperties { Url = new Uri(url) };
            properties.State.PreviousStatus = status;
            properties.GeneralOptions.DownloadTag = tag;
            // Each download gets its own new folder to save into.
            properties.GeneralOptions.DownloadPath = TestEnvironment.NewFolder();
            return properties;
        }

        public static DataGridViewRow Row(DownloadPage page, DownloadProperties download)
        {
            // Matches by reference to the properties object. Single throws when no row, or more
            // than one row, holds it.
            return page.DisplayControl.Rows.Cast<DataGridViewRow>().Single(r => ((DownloadProcess)r.Tag).Properties == download);
        }

        public static void Remove(params DownloadProperties[] downloads)
        {
            OnUi((form, page) =>
            {
                // ToList copies the matching rows first, so rows can be removed without changing
                // the collection being enumerated.
                foreach (DataGridViewRow row in page.DisplayControl.Rows.Cast<DataGridViewRow>().Where(r => downloads.Contains(((DownloadProcess)r.Tag).Properties)).ToList())
                {
                    // The process is taken out of the queue as well as out of the grid.
                    QueueManager.Instance.RemoveDownload((DownloadProcess)row.Tag);
                    page.DisplayControl.Rows.Remove(row);
                }
            });
        }

        /// <summary>
        /// The HTTP and FTP protocols, registered once as Program.Main does.
        /// </summary>
        public static void RegisterProtocols()
        {
            TestEnvironment.Initialize();
            lock (typeof(PageHost))
            {
                // A protocol is registered only if nothing answers for its scheme yet, so repeated
                // calls register nothing twice.
                if (DownloadProtocolManager.IdentifyProtocol(new Uri("http://127.0.0.1/")) == null)
                    DownloadProtocolManager.RegisterProtocol(new DownloadProtocol(new HttpProtocolProvider(), Config.Query<HttpOptions>()));
                if (DownloadProtocolManager.IdentifyProtocol(new Uri("ftp://127.0.0.1/")) == null)
                    DownloadProtocolManager.RegisterProtocol(new DownloadProtocol(new FtpProtocolProvider(), Config.Query<FtpOptions>()));
            }
        }

        private static void Start()
        {
            TestEnvironment.Initialize();
            lock (typeof(PageHost))
            {
                // Later calls return here and reuse the window.
                if (form != null)
                    return;
                // RegisterProtocols takes the same lock on this thread. Monitor locks are
                // re-entrant, so the nested lock does not block.
                RegisterProtocols();
                form = TestEnvironment.MainWindow();
                TestEnvironment.OnUiThread(() => form.ChangeCurrentPage(Page.DownloadManager));
            }
        }
    }
}
