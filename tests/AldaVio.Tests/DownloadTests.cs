/*
 * End-to-end xUnit tests of the download manager, driven through its download page as a user would
 * drive it. Each test starts a local HTTP FileServer or an FtpServer, queues one download with
 * Run, and polls with Wait or WaitUntil until a status is reached. It then compares the saved file
 * with the served bytes and compares the server's recorded requests with the expected ones. Tests
 * that change shared Config options save the old value and restore it in finally. Split reaches
 * the private segment splitter through reflection, and FileServer logs each request as "METHOD
 * range" and serves byte ranges in 16 KB chunks with an optional delay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.DownloadManager;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.FileSystem.Disk;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Network.Protocols.Ftp;
using AldaVio.DownloadManager.Network.Protocols.Http;
using AldaVio.DownloadManager.Presentation;
using AldaVio.Logging;
using AldaVio.Startup;
using AldaVio.Workspace;
using AldaVio.Workspace.Forms;
using Xunit;

namespace AldaVio.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Runs once with a server that advertises byte ranges and once with one that does not.
        /// Without ranges the only GET carries no Range header, so it is logged as "GET " (method,
        /// space, null range).
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void QueuedDownloadFinishesWithTheServersFile(bool ranges)
        {
            // 3 MB is 3145728 bytes, and the content is seeded by its length, so every server of
            // this size serves the same bytes.
            using (var server = new FileServer(3 * 1024 * 1024) { Ranges = ranges })
            {
                var download = Run(server, p => { });

                Assert.Equal(DownloadStatus.Finished, Wait(download.Process, DownloadStatus.Finished));
                Assert.Equal(server.Data, File.ReadAllBytes(download.Properties.State.FileLocation));
                // Requests also holds the HEAD probes, so only GET lines are compared. With
                // ranges, two or more distinct lines mean at least two different ranges were asked
                // for.
                string[] gets = server.Requests.Where(r => r.StartsWith("GET")).ToArray();
                if (ranges)
                    Assert.True(gets.Distinct().Count() >= 2, String.Join("|", gets));
                else
                    Assert.Equal(new[] { "GET " }, gets);

                // The grid row belongs to the UI thread, so its cells are read there.
                TestEnvironment.OnUiThread(() =>
                {
                    Assert.Equal(100, ((DataGridViewProgressBarCell)download.Row.Cells["Progress"]).CurrentValue);
                    Assert.Equal(DownloadStatus.Finished.ToDisplayString(), download.Row.Cells["Status"].Value);
                });
            }
        }

        [Fact]
        public void PausedDownloadResumesFromItsSegments()
        {
            // A 20 ms sleep after each 16 KB chunk slows the transfer enough that the pause lands
            // mid-download. One connection would need 192 chunks × 20 ms ≈ 3.8 s.
            using (var server = new FileServer(3 * 1024 * 1024) { Delay = 20 })
            {
                var download = Run(server, p => { });
                // 300000 bytes is well past the start and well before the end of the 3 MB file.
                WaitUntil(() => download.Properties.State.BytesRead > 300000);
                TestEnvironment.OnUiThread(() => download.Process.Pause());
                // Gives the connections time to stop so the segments' Read values are settled
                // before they are copied.
                Thread.Sleep(500);

                // Copies the values into anonymous objects because the Segment objects themselves
                // keep changing once the download resumes.
                var saved = download.Properties.State.Segments.Select(s => new { s.Offset, s.Length, s.Read }).ToArray();
                Assert.True(saved.Length > 1);
                // At least one segment must be only partly read, so the resume has to ask for a
                // mid-segment offset.
                Assert.Contains(saved, s => s.Read > 0 && s.Read < s.Length);
                // The delay is dropped so the resume finishes quickly, and the log is cleared so
                // only the resume's requests are compared.
                server.Delay = 0;
                server.ClearRequests();

                TestEnvironment.OnUiThread(() => download.Process.Start());
                Assert.Equal(DownloadStatus.Finished, Wait(download.Process, DownloadStatus.Finished));
                Assert.Equal(server.Data, File.ReadAllBytes(download.Properties.State.FileLocation));

                // Each segment is asked for from where it stopped; finished ones are not asked for.
                var expected = saved.Where(s => s.Read < s.Length).Select(s => "GET bytes=" + (s.Offset + s.Read) + "-" + (s.Offset + s.Length - 1));
                // Both sides are sorted because the connections start in no fixed order. For
                // example, a segment at offset 1048576 with length 1048576 and 200000 bytes read
                // expects "GET bytes=1248576-2097151".
                Assert.Equal(expected.OrderBy(r => r), server.Requests.Where(r => r.StartsWith("GET")).OrderBy(r => r));
            }
        }

        [Fact]
        public void ResumedDownloadWhoseFileIsGoneIsDownloadedAgainWhole()
        {
            using (var server = new FileServer(3 * 1024 * 1024))
            {
                // Paused with its first segment finished, and its file deleted since.
                var download = Run(server, p =>
                {
                    // The saved state claims a paused download with 1 MB + 1000 bytes already
                    // read, but its file location is in a new, empty folder. The test only passes
                    // if the result still matches the server's bytes in full.
                    p.State.PreviousStatus = DownloadStatus.Paused;
                    p.State.FileLocation = Path.Combine(TestEnvironment.NewFolder(), "file.bin");
                    p.State.ContentLength = server.Data.Length;
                    p.State.Segments.AddRange(new[] { new Segment(1, 0, 1024 * 1024) { Read = 1024 * 1024 }, new Segment(2, 1024 * 1024, 2 * 1024 * 1024) { Read = 1000 } });
                });

                Assert.Equal(DownloadStatus.Finished, Wait(download.Process, DownloadStatus.Finished));
                Assert.Equal(server.Data, File.ReadAllBytes(download.Properties.State.FileLocation));
            }
        }

        [Fact]
        public void ViewMenuShowsTheActiveDownloadsWindowWithTheRunningDownload()
        {
            // Initialize is needed before Config.Query can be used.
            TestEnvironment.Initialize();
            var options = Config.Query<ActiveDownloadsOptions>();
            // The option is turned off for this test and restored in finally because options are
            // shared between tests. The test then shows and hides the window itself through the
            // menu.
            options.AutoShowHide = false;
            try
            {
                using (var server = new FileServer(3 * 1024 * 1024) { Delay = 20 })
                {
                    var download = Run(server, p => { });
                    // Waits until bytes arrive so a download is running when the window opens.
                    WaitUntil(() => download.Properties.State.BytesRead > 0);
                    ToolStripItem item = null;
                    TestEnvironment.OnUiThread(() =>
                    {
                        // The menu item is found by name. The first click shows the window, and
                        // the second click hides it again.
                        item = ((ToolStripMenuItem)Program.Environment.MainForm.MainMenuStrip.Items["viewMenu"]).DropDownItems["activeDownloadsItem"];
                        item.PerformClick();
                        Assert.True(ActiveDownloadsManager.WindowShown);
                    });
                    // The download's next progress step names its entry.
                    var shown = TestEnvironment.WaitFor(() =>
                    {
                        var controls = Application.OpenForms.OfType<ActiveDownloadsWindow>().Single().Controls.OfType<DownloadUserControl>().ToList();
                        // Returns null while no entry exists or any entry still has an empty name,
                        // which keeps WaitFor polling.
                        return controls.Any() && controls.All(c => c.DownloadName != "") ? controls : null;
                    });
                    Assert.Equal(new[] { "file.bin" }, shown.Select(c => c.DownloadName));
                    TestEnvironment.OnUiThread(() =>
                    {
                        item.PerformClick();
                        Assert.False(ActiveDownloadsManager.WindowShown);
                        // Aborts the download before the using block disposes the server.
                        download.Process.Abort();
                    });
                }
            }
            finally
            {
                options.AutoShowHide = true;
            }
        }

        [Fact]
        public void FtpDownloadWithCredentialsFinishesInSegmentsAfterAPause()
        {
            TestEnvironment.Initialize();
            string folder = TestEnvironment.NewFolder();
            // Writes 3 MB of bytes seeded with 5 into the folder that the FtpServer serves.
            byte[] data = new byte[3 * 1024 * 1024];
            new Random(5).NextBytes(data);
            File.WriteAllBytes(Path.Combine(folder, "file.bin"), data);

            var options = Config.Query<QueueManagerOptions>();
            // The old value is put back at two points: before the resume, so it runs at normal
            // speed, and in finally, in case an assertion fails first.
            var previous = options.TrafficUsage;
            try
            {
                using (var server = new FtpServer(folder, "ann", "secret"))
                {
                    // Low traffic usage slows the connections down enough to pause them.
                    options.TrafficUsage = TrafficUsage.Low;
                    // These credentials match the user name and password the FtpServer was given.
                    var download = Run(new Uri(server.Root, "file.bin").ToString(), p => p.Credentials = new Credentials("ann", "secret"));
                    WaitUntil(() => download.Properties.State.BytesRead > 300000);
                    TestEnvironment.OnUiThread(() => download.Process.Pause());
                    Thread.Sleep(500);

                    var saved = download.Properties.State.Segments;
                    Assert.True(saved.Count > 1);
                    // Offset > 0 requires a segment other than the first to be partly read, so the
                    // FTP resume must start past the beginning of the file.
                    Assert.Contains(saved, s => s.Offset > 0 && s.Read > 0 && s.Read < s.Length);

                    options.TrafficUsage = previous;
                    TestEnvironment.OnUiThread(() => download.Process.Start());
                    Assert.Equal(DownloadStatus.Finished, Wait(download.Process, DownloadStatus.Finished));
                    Assert.Equal(data, File.ReadAllBytes(download.Properties.State.FileLocation));
                }
            }
            finally
            {
                options.TrafficUsage = previous;
            }
        }

        [Fact]
        public void NotFoundFailsAtTheErrorLimitWithItsErrorsInTheLogFile()
        {
            // The parser reads a path starting with "/" as a switch, so the file is named relative
            // to the working folder.
            string file = "errors-" + Guid.NewGuid().ToString("N") + ".txt";
            // The -log switch points the log at a unique file name, so concurrent or earlier runs
            // do not mix into the count below.
            Program.ReadCommandLine(new[] { "-log", file });
            try
            {
                using (var server = new FileServer(1000) { NotFound = true })
                {
                    var download = Run(server, p =>
                    {
                        // The limit is cast straight from the number 2, and the assertion below
                        // expects exactly 2 errors. One-second retries keep the test short.
                        p.GeneralOptions.ErrorLimit = (ErrorLimit)2;
                        p.GeneralOptions.RetryTime = RetryTime.Sec1;
                    });

                    Assert.Equal(DownloadStatus.Failed, Wait(download.Process, DownloadStatus.Failed));
                    Assert.Equal(2, download.Properties.State.ErrorCount);
                    // A 404 on the HEAD probe ends each attempt before any GET is sent, so two
                    // attempts leave exactly two HEAD lines.
                    Assert.Equal(new[] { "HEAD ", "HEAD " }, server.Requests);
                    // Each failure is logged as the URL, a space, a newline and the exception
                    // type. The URL is escaped because its dots and colon would otherwise act as
                    // regex syntax.
                    Assert.Equal(2, Regex.Matches(File.ReadAllText(file), Regex.Escape(server.Url) + " " + Environment.NewLine + "System.Net.WebException").Count);
                }
            }
            finally
            {
                // The command line is read again with no arguments, which undoes the -log switch
                // before the file is deleted.
                Program.ReadCommandLine(new string[0]);
                File.Delete(file);
            }
        }

        [Fact]
        public void PausedWhileTheServerIsAskedAgainStaysPaused()
        {
            using (var server = new FileServer(1000) { NotFound = true })
            {
                var download = Run(server, p =>
                {
                    // With an error limit of 5 and 1 s retries, an unpaused download would keep
                    // asking the server again.
                    p.GeneralOptions.ErrorLimit = (ErrorLimit)5;
                    p.GeneralOptions.RetryTime = RetryTime.Sec1;
                });
                WaitUntil(() => server.Requests.Length == 1);
                // Pause is called here from the test thread, not through OnUiThread.
                download.Process.Pause();

                // 1.5 s is longer than the 1 s retry time, so a retry that escaped the pause would
                // have been logged by now.
                Thread.Sleep(1500);
                Assert.Equal(DownloadStatus.Paused, download.Process.Status);
                Assert.Single(server.Requests);
            }
        }

        /// <summary>
        /// AbortedOnly expects the partial file to be deleted on abort, and Never expects it to be
        /// kept.
        /// </summary>
        [Theory]
        [InlineData(RemoveFileCondition.AbortedOnly, false)]
        [InlineData(RemoveFileCondition.Never, true)]
        public void AbortRemovesTheFileAsRemoveFileSays(RemoveFileCondition condition, bool kept)
        {
            TestEnvironment.Initialize();
            var options = Config.Query<QueueManagerOptions>();
            var previous = options.RemoveFile;
            try
            {
                options.RemoveFile = condition;
                using (var server = new FileServer(3 * 1024 * 1024) { Delay = 20 })
                {
                    var download = Run(server, p => { });
                    // Waiting for the first bytes ensures the file exists and is being written
                    // before the abort.
                    WaitUntil(() => download.Properties.State.BytesRead > 0);
                    string file = download.Properties.State.FileLocation;

                    TestEnvironment.OnUiThread(() => download.Process.Abort());
                    Assert.Equal(DownloadStatus.Aborted, Wait(download.Process, DownloadStatus.Aborted));
                    Assert.Equal(kept, File.Exists(file));
                    // The segment list is empty after an abort in both cases.
                    Assert.Empty(download.Properties.State.Segments);
                }
            }
            finally
            {
                options.RemoveFile = previous;
            }
        }

        [Fact]
        public void ExistingFileWithAutogenerateGetsANumberedName()
        {
            TestEnvironment.Initialize();
            // Checks the default first, because the test depends on the Autogenerate action.
            Assert.Equal(ExistingFileAction.Autogenerate, Config.Query<QueueManagerOptions>().ExistingFileAction);
            using (var server = new FileServer(50000))
            {
                string folder = TestEnvironment.NewFolder();
                File.WriteAllText(Path.Combine(folder, "file.bin"), "older");

                var download = Run(server, p => p.GeneralOptions.DownloadPath = folder);

                Assert.Equal(DownloadStatus.Finished, Wait(download.Process, DownloadStatus.Finished));
                // The new name asserted here is "file(1)", and it carries no extension.
                Assert.Equal(Path.Combine(folder, "file(1)"), download.Properties.State.FileLocation);
                Assert.Equal(server.Data, File.ReadAllBytes(Path.Combine(folder, "file(1)")));
                // The existing file keeps its old contents.
                Assert.Equal("older", File.ReadAllText(Path.Combine(folder, "file.bin")));
            }
        }

        [Fact]
        public void SplitSegmentsCountsFragmentsBySizeRangesAndConnections()
        {
            TestEnvironment.Initialize();
            const long MB = 1024 * 1024;
            // The expected segment counts, in order: 3 MB on 5 connections gives 5, 200000 bytes
            // gives 1, 60 MB gives 10, 250 MB gives 25 and 600 MB gives 50. Without ranges the
            // result is 1, and with 1 or 2 connections it is 1 or 2.
            Assert.Equal(new[] { 5, 1, 10, 25, 50, 1, 1, 2 }, new[]
            {
                Split(3 * MB, 5), Split(200000, 5), Split(60 * MB, 5), Split(250 * MB, 5), Split(600 * MB, 5),
                Split(3 * MB, 5, ranges: false), Split(3 * MB, 1), Split(3 * MB, 2)
            }.Select(s => s.Length));

            // 1005 KB is 1029120 bytes, split across 10 connections.
            Segment[] segments = Split(1005 * 1024, 10);
            Assert.Equal(Enumerable.Range(1, 10), segments.Select(s => s.Id));
            Assert.Equal(1005 * 1024, segments.Sum(s => s.Length));
            // Zip pairs each segment with the one before it, so every offset must start exactly
            // where the previous segment ends: no gaps and no overlaps.
            Assert.True(segments.Skip(1).Zip(segments, (s, before) => s.Offset == before.Offset + before.Length).All(b => b));
        }

        [Fact]
        public void CreateQualifierKeepsNamesInsideTheFolder()
        {
            string folder = TestEnvironment.NewFolder();
            var manager = new DiskFileManager();

            // The first name is percent-decoded and the second is cut down to its file name. A
            // name that climbs out of the folder with "../" throws ArgumentException.
            Assert.Equal(Path.Combine(folder, "a b.zip"), manager.CreateQualifier(folder, "a%20b.zip"));
            Assert.Equal(Path.Combine(folder, "x.iso"), manager.CreateQualifier(folder, "http://example.org/files/x.iso"));
            Assert.Throws<ArgumentException>(() => manager.CreateQualifier(folder, "../outside.txt"));
        }

        [Fact]
        public void SavedQueueIsReadBackWithCredentialsAndSegments()
        {
            TestEnvironment.Initialize();
            // Protocols are registered before any properties are built, the same way Run does it.
            PageHost.RegisterProtocols();
            var options = Config.Query<QueueManagerOptions>();
            // The queue path option is restored in finally, whatever the queue calls do to it.
            string previousPath = options.QueueDefinitionPath;
            string path = Path.Combine(TestEnvironment.NewFolder(), "queue.xml");
            try
            {
                var first = new DownloadProperties { Url = new Uri("http://127.0.0.1/a.zip"), NewName = "b.zip" };
                first.GeneralOptions.Priority = DownloadPriority.High;
                first.Proxy.Type = ProxyType.None;
                var second = new DownloadProperties { Url = new Uri("http://127.0.0.1/c.iso"), Credentials = new Credentials("ann", "secret") };
                second.State.PreviousStatus = DownloadStatus.Paused;
                second.State.FileLocation = "/tmp/c.iso";
                second.State.ContentLength = 3000;
                second.State.Segments.AddRange(new[] { new Segment(1, 0, 1500) { Read = 1500 }, new Segment(2, 1500, 1500) { Read = 700 } });
                second.ProtocolOptions.OfType<HttpOptions>().Single().UserAgent = "Test agent";

                var queue = QueueDefinition.CreateQueue(path);
                queue.Downloads.AddRange(new[] { first, second });
                queue.Save();

                // Read is the queue's Downloads collection after opening the file again.
                var read = QueueDefinition.OpenQueue(path).Downloads;
                // The queue is saved again after it was read (a sharing violation if the reader keeps it open).
                File.Open(path, FileMode.Truncate).Dispose();
                Assert.Equal(new[] { "http://127.0.0.1/a.zip", "http://127.0.0.1/c.iso" }, read.Select(d => d.Url.ToString()));
                Assert.Equal("b.zip", read[0].NewName);
                // The first download had no credentials, and it reads back as null.
                Assert.Null(read[0].Credentials);
                Assert.Equal(DownloadPriority.High, read[0].GeneralOptions.Priority);
                Assert.Equal(ProxyType.None, read[0].Proxy.Type);
                Assert.Equal("ann", read[1].Credentials.UserName);
                Assert.Equal("secret", read[1].Credentials.Password);
                Assert.Equal(DownloadStatus.Paused, read[1].State.PreviousStatus);
                Assert.Equal("/tmp/c.iso", read[1].State.FileLocation);
                Assert.Equal(3000, read[1].State.ContentLength);
                // 2200 is the 1500 bytes read in segment 1 plus the 700 read in segment 2, so
                // BytesRead is derived from the saved segments.
                Assert.Equal(2200, read[1].State.BytesRead);
                // Each segment is formatted as Id:Offset:Length:Read.
                Assert.Equal(new[] { "1:0:1500:1500", "2:1500:1500:700" }, read[1].State.Segments.Select(s => s.Id + ":" + s.Offset + ":" + s.Length + ":" + s.Read));
                Assert.Equal("Test agent", read[1].ProtocolOptions.OfType<HttpOptions>().Single().UserAgent);
            }
            finally
            {
                options.QueueDefinitionPath = previousPath;
            }
        }

        /// <summary>
        /// Builds a bare DownloadProcess and sets its connection information and connection limit
        /// through reflection. It then invokes the private SplitSegments and copies the result into
        /// an array.
        /// </summary>
        private static Segment[] Split(long size, int connections, bool ranges = true)
        {
            var process = new DownloadProcess();
            typeof(DownloadProcess).GetProperty("ConnectionInformation").SetValue(process, new Information { ContentLength = size, SupportRanges = ranges });
            typeof(DownloadProcess).GetProperty("MaximumConnections").SetValue(process, connections);
            var split = (IEnumerable<Segment>)typeof(DownloadProcess).GetMethod("SplitSegments", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(process, null);
            return split.ToArray();
        }

        /// <summary>
        /// A stub that carries only what Split sets: the content length and whether ranges are
        /// supported.
        /// </summary>
        private sealed class Information : IConnectionInformation
        {
            public bool ChunkedMode { get; set; }
            public long ContentLength { get; set; }
            public string ContentType { get; set; }
            public string FileName { get; set; }
            public bool NeedRestart { get; set; }
            public bool SupportRanges { get; set; }
        }

        /// <summary>
        /// Holds one queued download's properties, its grid row and its process. The process is
        /// taken from the row's Tag.
        /// </summary>
        internal sealed class Download
        {
            public DownloadProperties Properties;
            public DownloadProcess Process;
            public DataGridViewRow Row;
        }

        private static Download Run(FileServer server, Action<DownloadProperties> configure)
        {
            return Run(server.Url, configure);
        }

        /// <summary>
        /// Queues the download on the download page and starts it with the page's Start command,
        /// as the user does: its row's ProgressIndicator and its log are the page's.
        /// </summary>
        internal static Download Run(string url, Action<DownloadProperties> configure)
        {
            PageHost.RegisterProtocols();
            var download = new Download { Properties = PageHost.NewDownload(url, DownloadStatus.Default) };
            // Configuration is applied before the properties are added to the page, so changes
            // such as saved segments are there from the start.
            configure(download.Properties);

            PageHost.OnUi((form, page) =>
            {
                // Switches to the download manager page so that its toolbar's Start button acts on
                // this page's queue.
                form.ChangeCurrentPage(Workspace.ComponentModel.Page.DownloadManager);
                page.AddDownloads(new[] { download.Properties }, true);
                download.Row = PageHost.Row(page, download.Properties);
                download.Process = (DownloadProcess)download.Row.Tag;
                form.ToolBar.Items["startButton"].PerformClick();
            });
            // Returns as soon as Start is clicked; callers wait with Wait or WaitUntil.
            return download;
        }

        /// <summary>
        /// Waits for the status and for the file to be closed after it.
        /// </summary>
        internal static DownloadStatus Wait(DownloadProcess process, DownloadStatus status)
        {
            // Failed also ends the wait, so a failed download doesn't use up the whole timeout. A
            // null State.File means the file is closed again and can be read. After a timeout the
            // current status is returned anyway.
            WaitUntil(() => (process.Status == status || process.Status == DownloadStatus.Failed) && process.Properties.State.File == null);
            return process.Status;
        }

        private static void WaitUntil(Func<bool> condition)
        {
            // Polls every 50 ms for up to 30 s. A timeout does not throw, so the caller's asserts
            // report it.
            var end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(50);
        }

        /// <summary>
        /// Serves one file at /file.bin on 127.0.0.1, with byte ranges unless told otherwise, and
        /// notes each request as "METHOD range".
        /// </summary>
        private sealed class FileServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public FileServer(int length)
            {
                Data = new byte[length];
                // Seeding with the length makes the content the same for every server of a given
                // size.
                new Random(length).NextBytes(Data);
                Ranges = true;

                // Binding to port 0 makes the system pick a free loopback port. The port is read
                // and the probe stopped so that HttpListener can use it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                Url = "http://127.0.0.1:" + port + "/file.bin";
                // HttpListener prefixes must end with "/".
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // A background thread, so an unstopped listener does not keep the test process
                // alive.
                new Thread(Listen) { IsBackground = true }.Start();
            }

            public byte[] Data { get; private set; }
            public string Url { get; private set; }
            public bool Ranges { get; set; }
            public bool NotFound { get; set; }
            /// <summary>
            /// Volatile because the test thread changes it while the serving threads read it.
            /// </summary>
            public volatile int Delay;
            private readonly List<string> requests = new List<string>();

            public string[] Requests
            {
                // The copy is made under the lock, so callers get a snapshot while serving threads
                // keep adding lines.
                get { lock (requests) return requests.ToArray(); }
            }

            public void ClearRequests()
            {
                lock (requests) requests.Clear();
            }

            private void Listen()
            {
                try
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // Each request runs on its own thread so the download's segment
                        // connections are served in parallel.
                        new Thread(() => Serve(context)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }

            private void Serve(HttpListenerContext context)
            {
                HttpListenerResponse response = context.Response;
                try
                {
                    string range = context.Request.Headers["Range"];
                    // A request without a Range header logs as "GET " or "HEAD ", since the null
                    // range adds nothing.
                    lock (requests) requests.Add(context.Request.HttpMethod + " " + range);
                    // The request is logged before the 404, so failed attempts are counted too.
                    if (NotFound)
                    {
                        response.StatusCode = 404;
                        response.Close();
                        return;
                    }

                    // The default is the whole file, from byte 0 to the last byte. When Ranges is
                    // off, any Range header is ignored and the full file goes out with the default
                    // status.
                    long from = 0, to = Data.Length - 1;
                    if (Ranges)
                    {
                        response.AddHeader("Accept-Ranges", "bytes");
                        if (range != null)
                        {
                            // Parses "bytes=from-to". An empty upper bound reads to the end, and
                            // the upper bound is capped at the last byte. For example,
                            // "bytes=1048576-2097151" on 3 MB returns 206 with "bytes
                            // 1048576-2097151/3145728" and a length of 1048576.
                            string[] bounds = range.Substring("bytes=".Length).Split('-');
                            from = long.Parse(bounds[0]);
                            if (bounds[1].Length > 0)
                                to = Math.Min(to, long.Parse(bounds[1]));
                            response.StatusCode = 206;
                            response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + Data.Length);
                        }
                    }

                    response.ContentType = "application/octet-stream";
                    // The length is set for HEAD requests too, which lets a HEAD probe report the
                    // size.
                    response.ContentLength64 = to - from + 1;
                    if (context.Request.HttpMethod != "HEAD")
                    {
                        // Writes in 16 KB chunks and sleeps Delay ms after each one. The last
                        // chunk may be shorter.
                        for (long position = from; position <= to; position += 16384)
                        {
                            response.OutputStream.Write(Data, (int)position, (int)Math.Min(16384, to - position + 1));
                            if (Delay > 0)
                                Thread.Sleep(Delay);
                        }
                    }
                    response.Close();
                }
                catch (Exception)
                {
                    // Any failure, such as a write to a connection the client has closed, aborts
                    // the response instead of closing it.
                    response.Abort();
                }
            }

            public void Dispose()
            {
                // Closing the listener makes the blocked GetContext throw, which ends Listen.
                listener.Close();
            }
        }
    }
}
