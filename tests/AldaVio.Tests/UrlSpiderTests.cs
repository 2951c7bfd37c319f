/*
 * Tests the link spider both on its own and through its dialog, against pages served by a local
 * PageServer. CrawlAndClick opens the dialog from the main window's Downloads menu, types the page
 * and a "*.zip" mask, and waits for the crawl to list links. It then checks them all and clicks
 * Copy or Download. UI steps are posted with BeginInvoke or polled with WaitFor, so dialogs opened
 * by a click do not block the test thread. PageServer answers every path with the same body, so
 * any page address returns the test HTML.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Presentation;
using AldaVio.Startup.Resources;
using Xunit;

namespace AldaVio.Tests
{
    public class UrlSpiderTests
    {
        [Fact]
        public void DialogFromTheDownloadsMenuListsAPagesLinksToCopyOrDownload()
        {
            string html = "<a href=\"a.zip\">a</a> <img src='pictures/b.png'> <a href=\"files/c.zip\">c</a>";
            using (var server = new PageServer("text/html", Encoding.UTF8.GetBytes(html)))
            {
                // The page lives under dir/, so relative links resolve there. The zip mask leaves
                // out the png.
                string[] links = { server.Root + "dir/a.zip", server.Root + "dir/files/c.zip" };
                CrawlAndClick(server.Root + "dir/page.html", "copyButton");
                string copied = null;
                // The clipboard is read on the UI thread.
                TestEnvironment.OnUiThread(() => copied = Clipboard.GetText());
                Assert.Equal(links, copied.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

                CrawlAndClick(server.Root + "dir/page.html", "downloadButton");
                // Download opens the add-download dialog, which lists the same checked links.
                ConfigureDownloadDialog dialog = TestEnvironment.WaitFor(() => Application.OpenForms.OfType<ConfigureDownloadDialog>().FirstOrDefault(d => d.Visible));
                TestEnvironment.OnUiThread(() =>
                {
                    Assert.Equal(links, dialog.Downloads.Select(d => d.Url.ToString()));
                    ((Button)dialog.CancelButton).PerformClick();
                });
            }
        }

        /// <summary>
        /// Opens the dialog from the download page's Downloads menu, lists the page's zip links,
        /// checks them all and clicks the button.
        /// </summary>
        private static void CrawlAndClick(string page, string button)
        {
            Workspace.Main form = TestEnvironment.MainWindow();
            TestEnvironment.OnUiThread(() =>
            {
                form.ChangeCurrentPage(Workspace.ComponentModel.Page.DownloadManager);
                var downloads = (ToolStripMenuItem)form.MainMenuStrip.Items["downloadsMenuItem"];
                // The menu item is found by its text from the string table, the same text the menu
                // shows.
                ToolStripItem find = downloads.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == StringTable.GetString("DownloadPage.FindLinks"));
                // Posted rather than clicked directly, so this call returns while the item's
                // dialog is still open.
                form.BeginInvoke(new MethodInvoker(find.PerformClick));
            });
            UrlSpiderDialog dialog = TestEnvironment.WaitFor(() => Application.OpenForms.OfType<UrlSpiderDialog>().FirstOrDefault(d => d.Visible));
            TestEnvironment.OnUiThread(() =>
            {
                dialog.Controls.Find("linkTextBox", true).Single().Text = page;
                dialog.Controls.Find("maskTextBox", true).Single().Text = "*.zip";
                ((Button)dialog.Controls.Find("crawlButton", true).Single()).PerformClick();
            });
            // The crawl finishes after the click returns, so this waits until the list holds
            // links.
            var list = TestEnvironment.WaitFor(() => dialog.Controls.Find("linkListBox", true).Cast<CheckedListBox>().SingleOrDefault(l => l.Items.Count > 0));
            TestEnvironment.OnUiThread(() =>
            {
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, true);
            });
            // Copy and Download are enabled when the window is next idle.
            var click = TestEnvironment.WaitFor(() => dialog.Controls.Find(button, true).Cast<Button>().SingleOrDefault(b => b.Enabled));
            // Download opens the add-download dialog before the click returns.
            dialog.BeginInvoke(new MethodInvoker(click.PerformClick));
        }

        [Fact]
        public void SpiderResolvesRelativeLinksAndKeepsOnlyItsProtocols()
        {
            string html = "<a href=\"/root.zip\"> <a href=\"../up.zip\"> <a href = ' spaced.zip'> <a href=\"//other.org/x.zip\">"
                + " <a href=\"ftp://example.org/f.zip\"> <a href=\"mailto:ann@example.org\">";
            var page = new Uri("http://example.org/dir/page.html");

            // Links resolve against the page. A leading slash goes to the host root, "../" leaves
            // dir, spaces inside the quotes are dropped, and "//" keeps the page's scheme with the
            // other host. With "http" as its only protocol, the spider drops the ftp and mailto
            // links.
            Assert.Equal(new[] { "http://example.org/root.zip", "http://example.org/up.zip", "http://example.org/dir/spaced.zip", "http://other.org/x.zip" },
                new UrlSpider("http").Parse(page, html).Select(u => u.AbsoluteUri));
            // With no protocols given, every link is kept, in document order.
            Assert.Equal(new[] { "http", "http", "http", "http", "ftp", "mailto" }, new UrlSpider().Parse(page, html).Select(u => u.Scheme));
        }

        [Fact]
        public void BlankOrNonHttpLinkShowsItsError()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                using (var dialog = new UrlSpiderDialog())
                {
                    dialog.Show();
                    var link = (TextBox)dialog.Controls.Find("linkTextBox", true).Single();
                    var crawl = (Button)dialog.Controls.Find("crawlButton", true).Single();
                    // The error provider is a private field, so it is read by reflection.
                    var errors = (ErrorProvider)typeof(UrlSpiderDialog).GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);

                    // Whitespace alone counts as a blank address.
                    link.Text = " ";
                    crawl.PerformClick();
                    Assert.Equal("Type the address of a page.", errors.GetError(link));
                    link.Text = "ftp://example.org/";
                    crawl.PerformClick();
                    Assert.Equal("Type an http or https address.", errors.GetError(link));
                }
            });
        }
    }

    /// <summary>
    /// Serves one body at every path on 127.0.0.1 and a free port.
    /// </summary>
    internal sealed class PageServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public PageServer(string contentType, byte[] body)
        {
            // Port 0 makes the system pick a free port. The probe is stopped so HttpListener can
            // take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Root = "http://127.0.0.1:" + port + "/";
            // The prefix ends in a slash, as HttpListener requires, and matches every path under
            // the root.
            listener.Prefixes.Add(Root);
            listener.Start();
            // A background thread, so an open server does not keep the process alive.
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        // Blocks until a request arrives. Once the listener is closed it throws,
                        // which ends the loop.
                        HttpListenerContext context = listener.GetContext();
                        context.Response.ContentType = contentType;
                        context.Response.ContentLength64 = body.Length;
                        // HEAD requests get the headers, including the body's length, but no body.
                        if (context.Request.HttpMethod != "HEAD")
                            context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }) { IsBackground = true }.Start();
        }

        public string Root { get; private set; }

        public void Dispose()
        {
            // Closing the listener stops the accept loop.
            listener.Close();
        }
    }
}
