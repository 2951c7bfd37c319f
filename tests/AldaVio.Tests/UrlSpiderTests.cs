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
using Xunit;

namespace AldaVio.Tests
{
    public class UrlSpiderTests
    {
        [Fact]
        public void ScanOfALocalPageGivesItsZipLinksAsAbsoluteUris()
        {
            string html = "<a href=\"a.zip\">a</a> <img src='pictures/b.png'> <a href=\"files/c.zip\">c</a>";
            using (var server = new PageServer("text/html", Encoding.UTF8.GetBytes(html)))
            {
                var links = new HtmlPageScanner().Scan(new Uri(server.Root + "dir/page.html"), "*.zip");
                Assert.Equal(new[] { server.Root + "dir/a.zip", server.Root + "dir/files/c.zip" }, links.Select(u => u.AbsoluteUri));
            }
        }

        [Fact]
        public void SpiderResolvesRelativeLinksAndKeepsOnlyItsProtocols()
        {
            string html = "<a href=\"/root.zip\"> <a href=\"../up.zip\"> <a href = ' spaced.zip'> <a href=\"//other.org/x.zip\">"
                + " <a href=\"ftp://example.org/f.zip\"> <a href=\"mailto:ann@example.org\">";
            var page = new Uri("http://example.org/dir/page.html");

            Assert.Equal(new[] { "http://example.org/root.zip", "http://example.org/up.zip", "http://example.org/dir/spaced.zip", "http://other.org/x.zip" },
                new UrlSpider("http").Parse(page, html).Select(u => u.AbsoluteUri));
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
                    var errors = (ErrorProvider)typeof(UrlSpiderDialog).GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);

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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Root = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Root);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context = listener.GetContext();
                        context.Response.ContentType = contentType;
                        context.Response.ContentLength64 = body.Length;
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
            listener.Close();
        }
    }
}
