using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Core.Network;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.Adapters;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Startup;
using Xunit;

namespace AldaVio.Tests
{
    public class AdapterTests
    {
        private const string MetacafeLink = "http://www.metacafe.com/watch/123/clip-name/";
        private const string ForumLink = "http://forum.example.com/forum/attachment.php?attachmentid=7";

        [Fact]
        public void MetacafeLinkDownloadsTheMediaLinkTheAdapterFinds()
        {
            using (var sites = new Sites())
            {
                var download = DownloadTests.Run(MetacafeLink, p => sites.Use(p, "metacafe"));

                Assert.Equal(DownloadStatus.Finished, DownloadTests.Wait(download.Process, DownloadStatus.Finished));
                string media = download.Properties.RedirectUrl.AbsoluteUri;
                Assert.StartsWith("http://media.metacafe.com/ItemFiles/123.flv?__gda__=", media);
                // The exact order is one page request, then a HEAD and a ranged GET (206) of the
                // media link the adapter found.
                Assert.Equal(new[] { "GET " + MetacafeLink + " 200", "HEAD " + media + " 200", "GET " + media + " 206" }, sites.Requests);
                Assert.Equal("clip-name.flv", Path.GetFileName(download.Properties.State.FileLocation));
                Assert.Equal(Sites.Media("/ItemFiles/123.flv"), File.ReadAllBytes(download.Properties.State.FileLocation));
            }
        }

        [Fact]
        public void VbulletinDownloadLogsInAndSendsTheCookie()
        {
            using (var sites = new Sites())
            {
                var download = DownloadTests.Run(ForumLink, p =>
                {
                    sites.Use(p, "vbulletin");
                    p.Credentials = new Credentials("tester", "secret");
                });

                Assert.Equal(DownloadStatus.Finished, DownloadTests.Wait(download.Process, DownloadStatus.Finished));
                string[] requests = sites.Requests;
                // The login POST comes first, and its cookie goes with both later requests.
                Assert.Equal("POST http://forum.example.com/forum/login.php 200 user=tester", requests[0]);
                Assert.StartsWith("HEAD " + ForumLink + " 200 cookie=bbuserid=1; bbsessionhash=", requests[1]);
                Assert.StartsWith("GET " + ForumLink + " 206 cookie=bbuserid=1; bbsessionhash=", requests[2]);
                // Exactly three requests are made, so there is no second login and no extra page
                // fetch.
                Assert.Equal(3, requests.Length);
                Assert.Equal("attachment7.zip", Path.GetFileName(download.Properties.State.FileLocation));
                Assert.Equal(Sites.Media("/forum/attachment.php?attachmentid=7"), File.ReadAllBytes(download.Properties.State.FileLocation));
            }
        }

        [Fact]
        public void VbulletinDownloadWithoutLoginAsksTheLinkItself()
        {
            using (var sites = new Sites())
            {
                var download = DownloadTests.Run(ForumLink, p => sites.Use(p, "vbulletin"));

                Assert.Equal(DownloadStatus.Finished, DownloadTests.Wait(download.Process, DownloadStatus.Finished));
                // Without credentials there is no login POST, and the refusal page itself becomes
                // the saved file.
                Assert.Equal(new[] { "HEAD " + ForumLink + " 200", "GET " + ForumLink + " 200" }, sites.Requests);
                Assert.Contains("You are not logged in", File.ReadAllText(download.Properties.State.FileLocation));
            }
        }

        [Fact]
        public void ClevverLinkEndingInASlashDownloadsTheVideoNamedAfterThePage()
        {
            using (var sites = new Sites())
            {
                var download = DownloadTests.Run("http://www.clevver.com/video/1234/some-news/", p => sites.Use(p, "clevver"));

                Assert.Equal(DownloadStatus.Finished, DownloadTests.Wait(download.Process, DownloadStatus.Finished));
                Assert.Equal("some-news.flv", Path.GetFileName(download.Properties.State.FileLocation));
                Assert.Equal(Sites.Media("/flv/1234.flv"), File.ReadAllBytes(download.Properties.State.FileLocation));
            }
        }

        [Fact]
        public void GoogleVideoLinkDownloadsTheMediaLinkWithItsOwnLastCharacters()
        {
            using (var sites = new Sites())
            {
                var download = DownloadTests.Run("http://video.google.com/videoplay?docid=-42", p => sites.Use(p, "googlevideo"));

                Assert.Equal(DownloadStatus.Finished, DownloadTests.Wait(download.Process, DownloadStatus.Finished));
                Assert.Equal("http://vp.video.google.com/videodownload?docid=-42", download.Properties.RedirectUrl.AbsoluteUri);
                Assert.Equal("gvideo-42.flv", Path.GetFileName(download.Properties.State.FileLocation));
                Assert.Equal(Sites.Media("/videodownload?docid=-42"), File.ReadAllBytes(download.Properties.State.FileLocation));
            }
        }

        [Fact]
        public void MatchingAdaptersComeBeforeTheOnesForEveryLinkAndTheDefaultLast()
        {
            RegisterAdapters();
            // This registration lives in a static manager shared by every test, so the finally
            // block removes it.
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin("every", "Every link", null, null, typeof(DefaultAdapter), null));
            try
            {
                Assert.Equal(new[] { "metacafe", "every", "default" }, Keys(MetacafeLink));
                Assert.Equal(new[] { "vbulletin", "every", "default" }, Keys(ForumLink));
                Assert.Equal(new[] { "clevver", "every", "default" }, Keys("http://www.clevver.com/video/1234/some-news"));
                Assert.Equal(new[] { "googlevideo", "every", "default" }, Keys("http://video.google.com/videoplay?docid=-42"));
                Assert.Equal(new[] { "megaupload", "every", "default" }, Keys("http://www.megaupload.com/?d=AB12CD34"));
                Assert.Equal(new[] { "every", "default" }, Keys("http://example.org/watch/123/clip.flv"));
            }
            finally
            {
                // The private static field is read by name through reflection. Renaming the field
                // breaks this cleanup.
                var adapters = (Dictionary<string, DownloadAdapterAddin>)typeof(DownloadAdapterManager).GetField("adapters", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                adapters.Remove("every");
            }
        }

        [Fact]
        public void AdaptersUncheckedOnTheOptionsPageAreLeftOutAfterARestart()
        {
            RegisterAdapters();
            var options = Config.Query<AdapterManagerOptions>();
            try
            {
                // The option page's controls are built and edited on the UI thread.
                TestEnvironment.OnUiThread(() =>
                {
                    var renderer = new OptionPageRenderer();
                    Control page = renderer.RenderOptions(options);
                    var editor = page.Controls.OfType<AdapterListEditor>().Single();
                    CheckBox[] boxes = editor.Controls[0].Controls.Cast<CheckBox>().ToArray();
                    // The boxes are sorted by their text, and the default adapter gets no box.
                    Assert.Equal(new[] { "Clevver", "Google Video", "Megaupload", "Metacafe", "vBulletin" }, boxes.Select(b => b.Text));
                    Assert.True(boxes.All(b => b.Checked));
                    boxes.Single(b => (string)b.Tag == "metacafe").Checked = false;
                    renderer.ApplyChanges();
                });
                Config.Save();
                // The in-memory list is cleared, so the check after Config.Initialize proves the
                // value was read back from the saved file.
                options.DisabledAdapters = new List<string>();
                TestEnvironment.ForgetOptions();
                Config.Initialize();

                Assert.Equal(new[] { "metacafe" }, Config.Query<AdapterManagerOptions>().DisabledAdapters);
                Assert.Equal(new[] { "default" }, Keys(MetacafeLink));
                Assert.Equal(new[] { "clevver", "default" }, Keys("http://www.clevver.com/video/1234/some-news"));
            }
            finally
            {
                // Resetting and saving keeps every adapter enabled for later tests and runs.
                Config.Query<AdapterManagerOptions>().DisabledAdapters = new List<string>();
                Config.Save();
            }
        }

        private static string[] Keys(string link)
        {
            return DownloadAdapterManager.ObtainAdaptersInformation(new Uri(link)).Select(a => a.Key).ToArray();
        }

        internal static void RegisterAdapters()
        {
            TestEnvironment.Initialize();
            // The lock makes the check and the registration one step, so tests running in parallel
            // register the adapters only once.
            lock (typeof(AdapterTests))
            {
                if (!DownloadAdapterManager.EnumerateAdapters().Any(a => a.Key == "metacafe"))
                    Program.RegisterAdapters();
            }
        }

        /// <summary>
        /// The sites' stand-in (stubs/sites/sites.py) on a free port, with the requests it printed.
        /// </summary>
        private sealed class Sites : IDisposable
        {
            private readonly Process process;
            private readonly List<string> requests = new List<string>();

            public Sites()
            {
                string root = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the output directory. TrimEnd makes GetDirectoryName drop a whole
                // level, not just a trailing slash. If the script is never found, the root ends as
                // null and Path.Combine throws.
                while (!File.Exists(Path.Combine(root, "stubs/sites/sites.py")))
                    root = Path.GetDirectoryName(root.TrimEnd('/'));
                process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "stubs/sites/sites.py 0")
                {
                    WorkingDirectory = root,
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                // The first output line is "port N". It is read before the reader thread starts,
                // so it never lands in Requests.
                Port = int.Parse(process.StandardOutput.ReadLine().Substring("port ".Length));
                // A background thread does not keep the test process alive. Its loop ends when
                // Kill closes the output.
                new System.Threading.Thread(() =>
                {
                    string line;
                    while ((line = process.StandardOutput.ReadLine()) != null)
                        lock (requests) requests.Add(line);
                }) { IsBackground = true }.Start();
            }

            public int Port { get; private set; }

            public string[] Requests
            {
                get { lock (requests) return requests.ToArray(); }
            }

            public void Use(DownloadProperties properties, string adapter)
            {
                RegisterAdapters();
                properties.Adapter = adapter;
                // Every request goes through the local process as a proxy, so no outside host is
                // contacted.
                properties.Proxy.Type = ProxyType.Custom;
                properties.Proxy.ProxyAddress = "127.0.0.1";
                properties.Proxy.ProxyPort = Port;
            }

            /// <summary>
            /// The stand-in's media file for a path, computed as it says at its top.
            /// </summary>
            public static byte[] Media(string key)
            {
                using (var sha = SHA256.Create())
                {
                    // One SHA256 instance serves every hash. The lazy sequence is forced by
                    // ToArray inside the using block, before the instance is disposed.
                    Func<string, byte[]> hash = text => sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                    byte[] first = hash(key);
                    // The first two hash bytes, read big-endian, scale the size. For example, 0x01
                    // and 0x02 give 258, and the size is 100000 + 1548 = 101548. The size always
                    // lies between 100000 and 493210.
                    int size = 100000 + 6 * (first[0] * 256 + first[1]);
                    // Each hash gives 32 bytes. Rounding up gives enough blocks, for example 3125
                    // for 100000 bytes, and Take cuts off the excess.
                    return Enumerable.Range(0, (size + 31) / 32).SelectMany(j => hash(key + "#" + j)).Take(size).ToArray();
                }
            }

            public void Dispose()
            {
                // WaitForExit makes sure the process is gone before its handle is disposed.
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
        }
    }
}
