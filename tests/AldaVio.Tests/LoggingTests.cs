/*
 * Drives the application's log views and checks what ends up in the grid, on the clipboard and in
 * saved files. The main-window test works through the current page's log context menu. Save fills
 * the platform's save dialog by reflection from a timer. The other tests use WithLog, which builds
 * a standalone four-column grid on the UI thread and hands it an active GridLog. Tests that change
 * the shared LogOptions or WorkspaceOptions set them back afterwards, because every test reads the
 * same configuration.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Logging;
using AldaVio.Logging.Configuration;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.Configuration;
using Xunit;

namespace AldaVio.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Runs the action with a GridLog on a shown grid of the log panel's kind, with its four
        /// columns.
        /// </summary>
        private static void WithLog(System.Action<GridLog, DataGridView> action)
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                using (var form = new Form())
                {
                    var grid = new Workspace.Forms.BufferedDataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                    // The tests rely on this column order: cell 0 holds the entry number and cell
                    // 3 the message.
                    foreach (string name in new[] { "Number", "Date", "Time", "Message" })
                        grid.Columns.Add(name, name);
                    form.Controls.Add(grid);
                    form.Show();
                    // Only an active log writes rows to the grid. The form is disposed when the
                    // action returns, so the grid must not be used after that.
                    action(new GridLog(grid) { Active = true }, grid);
                }
            });
        }

        [Fact]
        public void LogMenuClearsCopiesAndSavesTheCurrentPagesLog()
        {
            Workspace.Main form = TestEnvironment.MainWindow();
            string folder = TestEnvironment.NewFolder();
            // With no prompt dialogs, the clear item empties the log without asking for
            // confirmation, so the test does not stop at a message box.
            Config.Query<WorkspaceOptions>().PromptDialogs = PromptDialogs.None;
            TestEnvironment.OnUiThread(() =>
            {
                form.ChangeCurrentPage(Page.FtpExplorer);
                ToolStripItemCollection menu = form.LogView.ContextMenuStrip.Items;
                form.CurrentPage.ActiveLog.AddEntry(LogEntryType.Information, "earlier");
                menu["clearLogItem"].PerformClick();
                Assert.Equal(0, form.LogView.Rows.Count);

                ILog log = form.CurrentPage.ActiveLog;
                // After the clear, numbering starts again at 1, which the CSV check for "first"
                // relies on.
                log.AddEntry(LogEntryType.Information, "first");
                log.AddEntry(new LogEntry(LogEntryType.Error, "line one\r\nline two"));
                log.AddEntry(LogEntryType.Success, "third {0}", "<3>");
                // Three entries give four rows because the two-line message takes one row per
                // line.
                Assert.Equal(4, form.LogView.Rows.Count);
                form.LogView.ClearSelection();
                form.LogView.Rows[0].Selected = true;
                menu["copyLogItem"].PerformClick();
                // Copied rows come out as tab-separated cells, one row per line. Selecting only
                // row 0 copies just the "first" row.
                Assert.EndsWith("\tfirst" + System.Environment.NewLine, Clipboard.GetText());
                menu["copyAllLogItem"].PerformClick();
                // Copy all ends with the last row, whose format argument has been put into the
                // message.
                Assert.EndsWith("\tthird <3>" + System.Environment.NewLine, Clipboard.GetText());

                // The file-type index picks the format: 2 for the CSV file and 3 for the HTML file
                // checked below.
                Save(menu["saveLogItem"], Path.Combine(folder, "log.csv"), 2);
                Save(menu["saveLogItem"], Path.Combine(folder, "log.html"), 3);
            });
            // Puts back the prompt settings the test turned off.
            Config.Query<WorkspaceOptions>().PromptDialogs = PromptDialogs.RemoveHost | PromptDialogs.ClearLog;

            string[] csv = File.ReadAllLines(Path.Combine(folder, "log.csv"));
            Assert.Equal(4, csv.Length);
            // Each CSV field is quoted and separated by semicolons, in the order number, date,
            // time, message.
            Assert.Matches("^\"1\";\"[0-9-]+\";\"[^\"]+\";\"first\"$", csv[0]);
            Assert.Matches("^\"2\";\"[0-9-]+\";\"[^\"]+\";\"line one\"$", csv[1]);
            // The second line of a multi-line message gets its own CSV line with empty number,
            // date and time fields.
            Assert.Equal("\"\";\"\";\"\";\"line two\"", csv[2]);
            Assert.Matches("^\"3\";\"[0-9-]+\";\"[^\"]+\";\"third <3>\"$", csv[3]);

            string html = File.ReadAllText(Path.Combine(folder, "log.html"));
            // Takes each table row's inner markup and collapses whitespace runs to one space, so
            // the checks ignore the file's line breaks and indentation.
            var rows = Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, "\\s+", " ")).ToList();
            // One header row plus the four log rows.
            Assert.Equal(5, rows.Count);
            Assert.Equal("<th>No.</th><th>Date</th><th>Time</th><th>Message</th>", rows[0]);
            Assert.Matches("^<td>2</td><td>[0-9-]+</td><td>[^<]+</td><td>line one</td>$", rows[2]);
            // In HTML the continuation line spans the three leading columns with a non-breaking
            // space, and its message ends with a line break.
            Assert.Equal("<td colspan=3>&nbsp;</td><td>line two<br> </td>", rows[3]);
            // HTML escapes the angle brackets that the CSV kept as they were.
            Assert.EndsWith("<td>third &lt;3&gt;</td>", rows[4]);
            Assert.EndsWith("</table></body></html>", html);
        }

        /// <summary>
        /// Clicks the item and gives (Mono's) save dialog it opens the file and the file type at
        /// the index.
        /// </summary>
        private static void Save(ToolStripItem item, string file, int type)
        {
            // A WinForms timer ticks on this UI thread, so it can only fire while the dialog
            // opened by the click is pumping messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                // The save dialog's form is recognised as a type nested inside CommonDialog. Until
                // that form is open, each tick returns and waits for the next one.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().DeclaringType == typeof(CommonDialog));
                if (form == null)
                    return;
                // Stopped first so that a later tick does not fill the dialog a second time.
                timer.Stop();
                // The form's private owner field leads back to the FileDialog whose private
                // controls are set below.
                object dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // Reads a private FileDialog field by name. The combo-box index is the 1-based
                // type less one, so type 2 selects the second file type.
                Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                ((ComboBox)field("fileTypeComboBox")).SelectedIndex = type - 1;
                ((ComboBox)field("fileNameComboBox")).Text = file;
                ((Button)field("openSaveButton")).PerformClick();
            };
            // Started before the click because the click does not return until the dialog has
            // closed.
            timer.Start();
            item.PerformClick();
            timer.Dispose();
        }

        [Fact]
        public void InactiveLogPastItsMaximumLeavesTheShownLogsRows()
        {
            WithLog((log, grid) =>
            {
                var options = Config.Query<LogOptions>();
                // With a maximum of 100 entries, the 101 entries added below overflow the hidden
                // log by one.
                options.MaxEntry = MaxEntry.Entry100;
                try
                {
                    log.AddEntry(LogEntryType.Information, "shown");
                    // A second GridLog on the same grid, left inactive, keeps its entries without
                    // writing any rows.
                    var hidden = new GridLog(grid);
                    for (int i = 0; i <= 100; i++)
                        hidden.AddEntry(LogEntryType.Information, "hidden {0}", i);
                    // The grid still shows only the active log's single row.
                    Assert.Equal(new[] { "shown" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value));

                    // Activating the hidden log replaces the grid's rows with its own entries,
                    // capped at the maximum.
                    hidden.Active = true;
                    Assert.Equal(100, grid.Rows.Count);
                    // Entries 0 to 100 are 101 entries. With a cap of 100 the oldest one, "hidden
                    // 0", is dropped, so the first row is "hidden 1".
                    Assert.Equal("hidden 1", grid.Rows[0].Cells[3].Value);
                }
                finally
                {
                    // Puts the maximum back for the other tests.
                    options.MaxEntry = MaxEntry.Entry500;
                }
            });
        }

        [Fact]
        public void NewEntriesScrollIntoView()
        {
            TestEnvironment.Initialize();
            Config.Query<LogOptions>().ScrollRule = LogScroll.Always;
            WithLog((log, grid) =>
            {
                for (int i = 0; i < 40; i++)
                    log.AddEntry(LogEntryType.Information, "entry {0}", i);
                // Gives the grid time to scroll and repaint before the hit test reads it.
                TestEnvironment.Pump(300);

                // The row at the top of the grid is one of the last entries'.
                Assert.Equal(grid.Rows.Count - grid.DisplayedRowCount(false), grid.HitTest(10, grid.ColumnHeadersHeight + 2).RowIndex);
            });
        }

        /// <summary>
        /// Each case lists the entry numbers expected for one mode. Verbose shows all four entries,
        /// Normal drops the verbose one, and System keeps only the warning and the error.
        /// </summary>
        [Theory]
        [InlineData(LoggingMode.Verbose, "1 2 3 4")]
        [InlineData(LoggingMode.Normal, "1 2 3")]
        [InlineData(LoggingMode.System, "1 2")]
        public void LoggingModeDecidesWhichEntriesShow(LoggingMode mode, string numbers)
        {
            WithLog((log, grid) =>
            {
                var options = Config.Query<LogOptions>();
                options.LoggingMode = mode;
                try
                {
                    log.AddEntry(LogEntryType.Warning, "warning");
                    log.AddEntry(LogEntryType.Information, "information");
                    log.AddEntry(LogEntryType.Verbose, "verbose");
                    log.AddEntry(LogEntryType.Error, "error");
                }
                finally
                {
                    // Restored before the assertions run. Rows already written to the grid stay as
                    // they are.
                    options.LoggingMode = LoggingMode.Verbose;
                }

                // Numbers run on without gaps, so a filtered entry takes no number. Under System,
                // for example, the error is numbered 2 rather than 4.
                Assert.Equal(numbers, string.Join(" ", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value)));
                string[] shown = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[3].Value).ToArray();
                if (mode == LoggingMode.System)
                    Assert.Equal(new[] { "warning", "error" }, shown);
                if (mode == LoggingMode.Normal)
                    Assert.Equal(new[] { "warning", "information", "error" }, shown);
            });
        }
    }
}
