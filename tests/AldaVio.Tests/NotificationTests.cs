/*
 * Checks that a finished download raises a completion pop-up only when another page is current.
 * Each run starts a real download from a local PageServer through the shared PageHost window and
 * waits for it to finish. It then looks among the main window's owned forms for a matching
 * notification, closing any it finds.
 */
using System;
using System.Linq;
using System.Threading;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Presentation;
using AldaVio.Workspace.ComponentModel;
using Xunit;

namespace AldaVio.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void FinishedDownloadPopsUpOnlyWhenTheDownloadPageIsNotCurrent()
        {
            // 5000 zero bytes are served at every path, so both downloads can complete.
            using (var server = new PageServer("application/zip", new byte[5000]))
            {
                Assert.True(FinishShowsNotification(server.Root + "one.zip", Page.HostManager));
                Assert.False(FinishShowsNotification(server.Root + "two.zip", Page.DownloadManager));
            }
        }

        private static bool FinishShowsNotification(string url, Page current)
        {
            var download = PageHost.NewDownload(url, DownloadStatus.Default);
            DownloadProcess process = null;
            try
            {
                PageHost.OnUi((form, page) =>
                {
                    form.ChangeCurrentPage(current);
                    page.AddDownloads(new[] { download }, false);
                    process = (DownloadProcess)PageHost.Row(page, download).Tag;
                    process.Start();
                });
                var end = DateTime.Now.AddSeconds(30);
                // Polls every 50 ms for up to 30 seconds. It stops early on Failed, so a broken
                // download fails the assertion instead of waiting out the time.
                while (process.Status != DownloadStatus.Finished && process.Status != DownloadStatus.Failed && DateTime.Now < end)
                    Thread.Sleep(50);
                Assert.Equal(DownloadStatus.Finished, process.Status);
                // Leaves time for the pop-up to open before the owned forms are read.
                Thread.Sleep(300);

                bool shown = false;
                PageHost.OnUi((form, page) =>
                {
                    var windows = form.OwnedForms.OfType<NotificationWindow>().ToList();
                    shown = windows.Any(w => w.Type == Notifications.DownloadCompleted && w.DownloadDisplayName == download.GetDisplayName());
                    // Closing the windows keeps a pop-up from this run from being counted in the
                    // next one.
                    windows.ForEach(w => w.Close());
                });
                return shown;
            }
            finally
            {
                PageHost.Remove(download);
            }
        }
    }
}
