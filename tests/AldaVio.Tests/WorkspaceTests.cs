using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Workspace;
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
