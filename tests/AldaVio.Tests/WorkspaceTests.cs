/*
 * Tests that drive the main window on the UI thread. They switch pages through the View menu or
 * ChangeCurrentPage, then check which menu and toolbar texts, checked View items, shortcuts and
 * toolbar states belong to the current page. The second test edits shared Config options first and
 * resets the prompt flags at its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.HostManager.Configuration;
using AldaVio.HostManager.Presentation;
using AldaVio.FtpManager.Presentation;
using AldaVio.Workspace;
using AldaVio.Workspace.Configuration;
using AldaVio.Workspace.ComponentModel;
using Xunit;

namespace AldaVio.Tests
{
    public class WorkspaceTests
    {
        [Fact]
        public void ViewMenuSwitchesPagesWithTheirOwnLocalizedMenusAndToolbar()
        {
            Main form = TestEnvironment.MainWindow();
            TestEnvironment.OnUiThread(() =>
            {
                var view = (ToolStripMenuItem)form.MainMenuStrip.Items["viewMenu"];
                // Flattens the menu strip and toolbar, including nested drop-downs, into one list
                // of texts. Null text becomes empty and '&' mnemonic markers are stripped, so
                // "&Hosts" compares equal to "Hosts".
                Func<List<string>> texts = () => Items(form.MainMenuStrip.Items).Concat(Items(form.ToolBar.Items)).Select(i => (i.Text ?? "").Replace("&", "")).ToList();

                view.DropDownItems["ftpPageItem"].PerformClick();
                Assert.IsType<FtpManagerPage>(form.CurrentPage);
                Assert.Contains("Explorer", texts());
                Assert.DoesNotContain("Downloads", texts());
                view.DropDownItems["hostPageItem"].PerformClick();
                Assert.Contains("Hosts", texts());
                Assert.Contains("Register", texts());
                Assert.DoesNotContain("Explorer", texts());
                // No item text may still begin with '$' once the host page's items are shown.
                Assert.DoesNotContain(texts(), t => t.StartsWith("$"));
                // ApplyState runs before the Checked asserts, so the View items' check marks are
                // refreshed for the page now current.
                EnableConditionManager.ApplyState(form.MainMenuStrip.Items, form.CurrentPage);
                Assert.True(((ToolStripMenuItem)view.DropDownItems["hostPageItem"]).Checked);
                Assert.False(((ToolStripMenuItem)view.DropDownItems["ftpPageItem"]).Checked);

                view.DropDownItems["downloadPageItem"].PerformClick();
                Assert.Contains("Downloads", texts());
                Assert.DoesNotContain("Hosts", texts());
                // Compares the visible log columns in order, so a reordered or extra visible
                // column also fails.
                Assert.Equal(new[] { "No.", "Time", "Message" }, form.LogView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
                Assert.True(form.StatusBarVisible);
            });
        }

        [Fact]
        public void PageShortcutsAndTagsActOnlyOnTheCurrentPage()
        {
            // Replaces the host list with exactly one host, so the grid later has a row 0 to
            // select and remove.
            TestEnvironment.Initialize();
            var hosts = Config.Query<HostManagerOptions>().Hosts;
            hosts.Clear();
            hosts.Add(new Host { HostName = "a.example.org" });
            Config.Query<WorkspaceOptions>().PromptDialogs = PromptDialogs.None;
            TestEnvironment.OnUiThread(() =>
            {
                var form = new Main();
                var page = (HostManagerPage)form.ChangeCurrentPage(Page.HostManager);
                int opened = 0;
                // Every 100 ms, closes each open HostPropertiesDialog and counts it, so a dialog
                // opened by the shortcut neither stays open nor goes unnoticed.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (o, e) => Application.OpenForms.OfType<HostPropertiesDialog>().ToList().ForEach(d => { opened++; d.Close(); });
                timer.Start();
                var processCmdKey = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
                // Sends Ctrl+A through the form's own ProcessCmdKey with a WM_KEYDOWN (0x100)
                // message, as a real key press would.
                Action registerShortcut = () => processCmdKey.Invoke(form, new object[] { Message.Create(form.Handle, 0x100, (IntPtr)Keys.A, IntPtr.Zero), Keys.Control | Keys.A });

                // The same shortcut must open nothing on the FTP page and exactly one dialog on
                // the host page.
                form.ChangeCurrentPage(Page.FtpExplorer);
                registerShortcut();
                Assert.Equal(0, opened);
                form.ChangeCurrentPage(Page.HostManager);
                registerShortcut();
                Assert.Equal(1, opened);

                // The Remove button's tag enables it only with a selected host.
                page.DisplayControl.ClearSelection();
                EnableConditionManager.ApplyState(form.ToolBar.Items, page);
                Assert.False(form.ToolBar.Items["removeHostButton"].Enabled);
                page.DisplayControl.Rows[0].Selected = true;
                EnableConditionManager.ApplyState(form.ToolBar.Items, page);
                Assert.True(form.ToolBar.Items["removeHostButton"].Enabled);

                // With the single host selected, removal must empty both the grid and the Config
                // host list.
                page.ContextMenu.Items["removeHostItem"].PerformClick();
                Assert.Equal(0, page.DisplayControl.Rows.Count);
                Assert.Empty(hosts);
                timer.Dispose();
                form.Dispose();
            });
            Config.Query<WorkspaceOptions>().PromptDialogs = PromptDialogs.RemoveHost | PromptDialogs.ClearLog;
        }

        /// <summary>
        /// Depth-first walk: each item is yielded before its drop-down children, and deeper
        /// drop-downs are walked recursively.
        /// </summary>
        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripDropDownItem)
                    foreach (var child in Items(((ToolStripDropDownItem)item).DropDownItems))
                        yield return child;
            }
        }
    }
}
