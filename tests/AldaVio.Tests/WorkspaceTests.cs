using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.HostManager.Configuration;
using AldaVio.HostManager.Presentation;
using AldaVio.Workspace;
using AldaVio.Workspace.Configuration;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.State;
using Xunit;

namespace AldaVio.Tests
{
    public class WorkspaceTests
    {
        [Fact]
        public void MainWindowShowsLocalizedMenusToolbarAndLog()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                var form = new Main();
                form.Show();
                TestEnvironment.Pump(300);

                var texts = Items(form.MainMenuStrip.Items).Concat(Items(form.ToolBar.Items)).Select(i => i.Text).ToList();
                Assert.Contains("Host Manager", texts);
                Assert.DoesNotContain(texts, t => t.StartsWith("$"));
                Assert.Equal(new[] { "No.", "Time", "Message" }, form.LogView.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
                Assert.True(form.StatusBarVisible);
                form.Dispose();
            });
        }

        [Fact]
        public void PageShortcutsActOnlyOnTheCurrentPage()
        {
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
                var timer = new Timer { Interval = 100 };
                timer.Tick += (o, e) => Application.OpenForms.OfType<HostPropertiesDialog>().ToList().ForEach(d => { opened++; d.Close(); });
                timer.Start();
                var processCmdKey = typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
                Action registerShortcut = () => processCmdKey.Invoke(form, new object[] { Message.Create(form.Handle, 0x100, (IntPtr)Keys.A, IntPtr.Zero), Keys.Control | Keys.A });

                form.ChangeCurrentPage(Page.FtpExplorer);
                registerShortcut();
                Assert.Equal(0, opened);
                form.ChangeCurrentPage(Page.HostManager);
                registerShortcut();
                Assert.Equal(1, opened);

                page.DisplayControl.Rows[0].Selected = true;
                page.ContextMenu.Items["removeHostItem"].PerformClick();
                Assert.Equal(0, page.DisplayControl.Rows.Count);
                Assert.Empty(hosts);
                timer.Dispose();
                form.Dispose();
            });
            Config.Query<WorkspaceOptions>().PromptDialogs = PromptDialogs.RemoveHost | PromptDialogs.ClearLog;
        }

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

        public static class SampleState
        {
            public static bool Any;

            [EnableCondition(EnableConditions.HasAny)]
            public static State HasAny(IPage page)
            {
                return Any ? State.Enabled : State.Disabled;
            }

            [EnableCondition(EnableConditions.Log)]
            public static State Log(IPage page)
            {
                return State.Checked;
            }
        }

        [Fact]
        public void TagConditionsSetEnabledAndChecked()
        {
            EnableConditionManager.RegisterGroup("Sample", typeof(SampleState));
            var strip = new ToolStrip();
            var both = new ToolStripMenuItem { Tag = "Sample,HasAny,Log" };
            var plain = new ToolStripMenuItem { Tag = "" };
            var menu = new ToolStripMenuItem { DropDownItems = { both } };
            strip.Items.AddRange(new ToolStripItem[] { menu, plain });

            SampleState.Any = false;
            EnableConditionManager.ApplyState(strip.Items, null);
            Assert.False(both.Enabled);
            Assert.True(both.Checked);

            SampleState.Any = true;
            EnableConditionManager.ApplyState(strip.Items, null);
            Assert.True(both.Enabled);
            Assert.True(plain.Enabled);
        }
    }
}
