/*
 * Drives the FTP explorer and page against a real FTP server started as a Python child process,
 * and checks the listing parser on single directory lines. FtpServer picks a free loopback port,
 * starts the server on it and blocks until a TCP connect succeeds, so a test can list as soon as
 * construction returns; disposing it kills the process. The UI tests run on TestEnvironment's
 * shared UI thread, start listings through the FtpExplorer singleton and pump messages until rows
 * arrive and the explorer is idle. They change shared options (retry mode, hosts, history) and
 * clear or reset several of them at the end, which works because the run is serial. Private
 * reaches the page's non-public fields by reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.FtpManager;
using AldaVio.FtpManager.Configuration;
using AldaVio.FtpManager.Presentation;
using AldaVio.HostManager.Configuration;
using AldaVio.Logging;
using Xunit;

namespace AldaVio.Tests
{
    /// <summary>
    /// Debian's pyftpdlib serving a folder on 127.0.0.1 and a free port, read-only, anonymous
    /// or with one user.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        /// <summary>
        /// The server process, running until Dispose kills it.
        /// </summary>
        private readonly Process process;

        /// <summary>
        /// With user null no -u or -P is passed, so the server is started without a named user.
        /// </summary>
        public FtpServer(string folder, string user = null, string password = null)
        {
            // Binding a listener to port 0 lets the system pick a free port; it is stopped right
            // away so the server can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The folder is quoted so a path with spaces stays one argument.
            string args = "-m pyftpdlib -i 127.0.0.1 -p " + Port + " -d \"" + folder + "\"" + (user == null ? "" : " -u " + user + " -P " + password);
            // Both streams are redirected and read asynchronously by the BeginErrorReadLine and
            // BeginOutputReadLine calls below, and the lines read are discarded.
            process = Process.Start(new ProcessStartInfo("/usr/bin/python3", args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            process.ErrorDataReceived += (o, e) => { };
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();

            // Polls every 100 ms for up to 10 s: a successful connect returns from the
            // constructor, while a refused one retries unless the time is up or the process has
            // already exited, in which case it throws.
            for (var end = DateTime.Now.AddSeconds(10); ; System.Threading.Thread.Sleep(100))
            {
                try
                {
                    // The client only proves the port accepts connections and is closed at once.
                    using (var client = new TcpClient("127.0.0.1", Port))
                        return;
                }
                catch (SocketException)
                {
                    if (DateTime.Now > end || process.HasExited)
                        throw new InvalidOperationException("pyftpdlib did not start");
                }
            }
        }

        public int Port { get; private set; }

        public Uri Root
        {
            get { return new Uri("ftp://127.0.0.1:" + Port + "/"); }
        }

        /// <summary>
        /// Kills the server only if it still runs, then waits for the exit before releasing the
        /// process object.
        /// </summary>
        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }

    public class FtpManagerTests
    {
        [Fact]
        public void RefusedLoginShowsErrorAndUpRowThenLoginLists()
        {
            TestEnvironment.Initialize();
            string folder = TestEnvironment.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "c.txt"), "c");

            using (var server = new FtpServer(folder, "ann", "secret"))
            {
                TestEnvironment.OnUiThread(() =>
                {
                    var view = new ExplorerView();
                    var sub = new Uri(server.Root, "sub");
                    // The server answers a refused login after 3 s; one attempt is enough here.
                    Config.Query<FtpManagerOptions>().RetryMode = RetryMode.None;
                    // The restore sits in finally so a failing listing still puts the retry mode
                    // back to Retry3 for later tests.
                    try { view.List(new DirectoryProperties { Uri = sub }, 1); }
                    finally { Config.Query<FtpManagerOptions>().RetryMode = RetryMode.Retry3; }

                    // Single also proves the failed listing added exactly one row, and its null
                    // Tag shows it holds no FileNode.
                    Assert.Null(view.Grid.Rows.Cast<DataGridViewRow>().Single().Tag);
                    Assert.NotEqual(string.Empty, view.Label.ToolTipText);

                    // Same folder, now with the credentials the server was started with.
                    view.List(new DirectoryProperties { Uri = sub, Credentials = new Core.Network.Credentials("ann", "secret") }, 1);
                    Assert.Equal("c.txt", ((FileNode)view.Grid.Rows[0].Tag).FileName);
                    Assert.Equal(string.Empty, view.Label.ToolTipText);
                    view.Form.Dispose();
                });
            }
        }

        [Fact]
        public void PageOpensAddressWithHostLoginListsItAndRemembersIt()
        {
            TestEnvironment.Initialize();
            string folder = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "b");
            var hosts = Config.Query<HostManagerOptions>().Hosts;
            // The pattern 127.0.0.* covers the loopback address the server listens on.
            hosts.Add(new Host { HostName = "127.0.0.*", Credentials = new Core.Network.Credentials("ann", "pw") });
            // Emptied so the single history entry asserted below is the one this open adds.
            Config.Query<ExplorerHistoryOptions>().History.Clear();

            using (var server = new FtpServer(folder, "ann", "pw"))
            {
                TestEnvironment.OnUiThread(() =>
                {
                    var form = new Form();
                    var page = new FtpManagerPage();
                    form.Controls.Add(page);
                    page.Initialize(null, new DataGridView());
                    page.Open();
                    form.Show();
                    // Copy all on the empty list copies nothing.
                    Private<ToolStripMenuItem>(page, "copyallDownloadsURLsToolStripMenuItem").PerformClick();
                    var address = Private<ToolStripComboBox>(page, "addressCombo");
                    address.Text = server.Root.ToString();
                    // The listing runs asynchronously; the loop below pumps messages for up to 15
                    // s until at least two rows exist and the explorer is no longer working.
                    Private<ToolStripButton>(page, "openButton").PerformClick();

                    for (var end = DateTime.Now.AddSeconds(15); DateTime.Now < end && (page.DisplayControl.Rows.Count < 2 || FtpExplorer.Instance.IsWorking); )
                        TestEnvironment.Pump(50);
                    // Names are sorted before comparing so the listing's own order does not
                    // matter.
                    var names = page.DisplayControl.Rows.Cast<DataGridViewRow>().Select(r => ((FileNode)r.Tag).FileName).OrderBy(n => n);
                    Assert.Equal(new[] { "a.txt", "b.txt" }, names);
                    Assert.Equal("ann", page.CurrentCredentials.UserName);
                    // One open adds exactly one history entry and one combo item, both equal to
                    // the server root.
                    Assert.Equal(server.Root, Config.Query<ExplorerHistoryOptions>().History.Single().Url);
                    Assert.Equal(server.Root.ToString(), address.Items.Cast<object>().Single().ToString());

                    // Copy with no file selected leaves the clipboard as it was.
                    Clipboard.SetText("before");
                    // Clearing removes any selected row so the copy has no file to act on.
                    page.DisplayControl.ClearSelection();
                    Private<ToolStripMenuItem>(page, "copyDownloadURLToolStripMenuItem").PerformClick();
                    Assert.Equal("before", Clipboard.GetText());
                    form.Dispose();
                });
            }
            // Clears the whole host list, not only the entry added, after the server is gone.
            hosts.Clear();
        }

        [Fact]
        public void LoginSetForAnAddressVisitedWithoutOneComesBackWithIt()
        {
            TestEnvironment.Initialize();
            var history = Config.Query<ExplorerHistoryOptions>().History;
            history.Clear();
            // Nothing is listed in this test, so no server runs on this port; only the address
            // string matters.
            var root = new Uri("ftp://127.0.0.1:2121/");
            // As the options file gives back an address saved without a login.
            history.Add(new HistoryItem(root, (Core.Network.Credentials)null));
            TestEnvironment.OnUiThread(() =>
            {
                using (var page = new FtpManagerPage())
                {
                    page.Initialize(null, new DataGridView());
                    var address = Private<ToolStripComboBox>(page, "addressCombo");
                    // What the login dialog does on OK.
                    typeof(FtpManagerPage).GetMethod("UpdateHistory", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { root.ToString(), new Core.Network.Credentials("ann", "pw") });

                    // Listing a folder writes its address, which picks the history entry.
                    address.Text = root.ToString();
                    // Writing the root into the combo picks the history entry, which must now
                    // carry the login handed to UpdateHistory.
                    Assert.Equal("ann", page.CurrentCredentials.UserName);
                }
            });
            history.Clear();
        }

        [Fact]
        public void PageHistoryFollowsItsSaveRuleAndSize()
        {
            TestEnvironment.Initialize();
            var options = Config.Query<ExplorerHistoryOptions>();
            TestEnvironment.OnUiThread(() =>
            {
                var page = new FtpManagerPage();
                page.Initialize(null, new DataGridView());
                var address = Private<ToolStripComboBox>(page, "addressCombo");
                Func<HistorySaveRule, string[], string[]> add = (rule, urls) =>
                {
                    options.HistorySaveRule = rule;
                    options.History.Clear();
                    // As the options dialog announces its changes.
                    Config.Update();
                    foreach (string url in urls)
                        typeof(FtpManagerPage).GetMethod("AddHistory", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { new HistoryItem(new Uri(url), "ann", "pw") });
                    Assert.Equal(options.History.Select(h => h.ToString()), address.Items.Cast<object>().Select(i => i.ToString()));
                    return options.History.Select(h => h.Url.AbsolutePath).ToArray();
                };
                // Two equal links, then a third on another path whose host differs only in letter
                // case.
                string[] three = { "ftp://a.example.org/1", "ftp://a.example.org/1", "ftp://A.example.org/2" };

                // All keeps every entry, the repeated one too: /1, /1, /2.
                Assert.Equal(new[] { "/1", "/1", "/2" }, add(HistorySaveRule.All, three));
                // OnlyDifferentLinks drops the second /1 but keeps /2, whose path differs.
                Assert.Equal(new[] { "/1", "/2" }, add(HistorySaveRule.OnlyDifferentLinks, three));
                // OnlyDifferentDomains keeps the first /1, drops the second /1 and /2 because
                // their host equals the first ignoring case, and keeps /3 on a different host.
                Assert.Equal(new[] { "/1", "/3" }, add(HistorySaveRule.OnlyDifferentDomains, three.Concat(new[] { "ftp://b.example.org/3" }).ToArray()));

                options.HistorySize = HistorySize.Size10;
                // Twelve different links with a limit of 10: the two oldest, /1 and /2, are
                // dropped, leaving /3 through /12.
                var kept = add(HistorySaveRule.OnlyDifferentLinks, Enumerable.Range(1, 12).Select(i => "ftp://a.example.org/" + i).ToArray());
                Assert.Equal(Enumerable.Range(3, 10).Select(i => "/" + i), kept);
                // Size and history are reset for later tests.
                options.HistorySize = HistorySize.Size100;
                options.History.Clear();
                page.Dispose();
            });
        }

        /// <summary>
        /// Looks the field up on the runtime type of owner by name; an unknown name makes GetField
        /// return null, so GetValue throws NullReferenceException.
        /// </summary>
        private static T Private<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The explorer's grid and status label on a shown form, as the FTP page holds them.
        /// </summary>
        private sealed class ExplorerView
        {
            public readonly Form Form = new Form();
            public readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            public readonly ToolStripLabel Label = new ToolStripLabel();

            public ExplorerView()
            {
                // The grid gets four text columns before the explorer fills it, and the form is
                // shown so its controls have handles.
                Grid.Columns.AddRange(Enumerable.Range(0, 4).Select(i => new DataGridViewTextBoxColumn()).ToArray());
                Form.Controls.Add(Grid);
                Form.Controls.Add(new ToolStrip(Label));
                Form.Show();
            }

            /// <summary>
            /// Lists the folder and waits until the explorer is done and holds the rows expected.
            /// </summary>
            public void List(DirectoryProperties properties, int rows)
            {
                // A new Explorer is built for each listing around the same label and grid, with
                // empty image lists and menu, and the log goes to a grid that is never shown.
                var explorer = new Explorer(Label, Grid, new ImageList(), new ImageList(), new ContextMenuStrip());
                FtpExplorer.Instance.ListDirectory(properties, new GridLog(new DataGridView()), explorer);
                // Waits up to 15 s for at least rows rows and an idle explorer, then pumps another
                // 100 ms before the caller asserts.
                for (var end = DateTime.Now.AddSeconds(15); DateTime.Now < end && (Grid.Rows.Count < rows || FtpExplorer.Instance.IsWorking); )
                    TestEnvironment.Pump(50);
                TestEnvironment.Pump(100);
            }
        }

        /// <summary>
        /// Folder under which every parsed node's FileUri is built.
        /// </summary>
        private static readonly Uri Folder = new Uri("ftp://ftp.example.org/pub");

        [Fact]
        public void UnixLineWithYearGivesFileAndDate()
        {
            var parser = new ListingParser(Folder);
            var node = parser.Parse("-rw-r--r--   1 owner    group        1234 Dec 25  2009 release notes.zip");

            Assert.Null(parser.LastError);
            Assert.Equal("release notes.zip", node.FileName);
            Assert.False(node.IsDirectory);
            Assert.Equal(1234, node.Size);
            Assert.Equal(".zip", node.FileExtension);
            Assert.Equal(new DateTime(2009, 12, 25), node.ChangeDate);
            Assert.Equal("ftp://ftp.example.org/pub/release%20notes.zip", node.FileUri.AbsoluteUri);
        }

        [Fact]
        public void UnixLineWithTimeIsOfThisYear()
        {
            var node = new ListingParser(Folder).Parse("drwxr-xr-x   2 owner    group        4096 Jan 25 10:30 incoming");

            Assert.True(node.IsDirectory);
            Assert.Equal("incoming", node.FileName);
            Assert.Equal(new DateTime(DateTime.Now.Year, 1, 25, 10, 30, 0), node.ChangeDate);

            // A later month than the current one (none in December) is last year's.
            DateTime next = DateTime.Now.AddMonths(1);
            // Worked case: in May, next is June, and 6 > 5, so last year is expected; in December
            // next wraps to January, 1 is not greater than 12, and the current year is expected.
            node = new ListingParser(Folder).Parse("-rw-r--r--   1 owner    group        4096 " + next.ToString("MMM", System.Globalization.CultureInfo.InvariantCulture) + " 01 10:30 later.txt");
            Assert.Equal(new DateTime(next.Month > DateTime.Now.Month ? DateTime.Now.Year - 1 : DateTime.Now.Year, next.Month, 1, 10, 30, 0), node.ChangeDate);
        }

        [Fact]
        public void UnixLinkIsFolderLeadingToItsTarget()
        {
            // The name is the text before the arrow, and the target, resolved against the folder,
            // gives the URI of a node treated as a folder.
            var node = new ListingParser(Folder).Parse("lrwxrwxrwx   1 owner    group           8 Dec 25  2009 latest -> releases");

            Assert.True(node.IsDirectory);
            Assert.Equal("latest", node.FileName);
            Assert.Equal("ftp://ftp.example.org/pub/releases", node.FileUri.AbsoluteUri);
        }

        [Fact]
        public void DotEntriesAndShortLinesAreSkippedWithoutError()
        {
            var parser = new ListingParser(Folder);
            // The . and .. entries and a total line all give null and leave LastError unset.
            foreach (string line in new[] { "drwxr-xr-x   2 owner    group        4096 Jan 25 10:30 .", "drwxr-xr-x   9 owner    group        4096 Jan 25  2009 ..", "total 12" })
            {
                Assert.Null(parser.Parse(line));
                Assert.Null(parser.LastError);
            }
        }

        [Fact]
        public void UnixLineWithBadLinkCountIsAnError()
        {
            var parser = new ListingParser(Folder);
            // A non-numeric link count gives null, with the FormatException kept in LastError
            // instead of thrown.
            Assert.Null(parser.Parse("-rw-r--r--   x owner    group        1234 Dec 25  2009 a.zip"));
            Assert.IsType<FormatException>(parser.LastError);
        }

        [Fact]
        public void WindowsLinesGiveFolderAndFileWithTwelveHourTime()
        {
            var parser = new ListingParser(Folder);
            // Only the parsing runs under the German culture; the saved culture is put back before
            // the asserts.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Read the same on a machine whose dates put the day first.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // Windows listing form: month-day-year with two-digit year, a 12-hour time, then <DIR>
            // or a size, then the name.
            var folder = parser.Parse("12-25-09  12:05AM       <DIR>          incoming");
            var file = parser.Parse("12-25-98  03:15PM               1234 report.txt");
            var recent = parser.Parse("03-14-24  09:00AM                 10 recent.txt");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            Assert.True(folder.IsDirectory);
            Assert.Equal("incoming", folder.FileName);
            Assert.Equal(0, folder.Size);
            // 12:05AM gives hour 0, and the folder's size is 0.
            Assert.Equal(new DateTime(2009, 12, 25, 0, 5, 0), folder.ChangeDate);

            Assert.False(file.IsDirectory);
            Assert.Equal("report.txt", file.FileName);
            Assert.Equal(1234, file.Size);
            Assert.Equal(".txt", file.FileExtension);
            // 03:15PM gives hour 15.
            Assert.Equal(new DateTime(1998, 12, 25, 15, 15, 0), file.ChangeDate);
            Assert.Equal("ftp://ftp.example.org/pub/report.txt", file.FileUri.AbsoluteUri);
            Assert.Equal(new DateTime(2024, 3, 14, 9, 0, 0), recent.ChangeDate);
        }
    }
}
