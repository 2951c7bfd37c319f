/*
 * Exercises the options dialog, the editors it builds and the configuration-file handling behind
 * Config. The dialog tests set an editor's Value directly and then apply or check state. The
 * renderer tests run OptionPageRenderer on small option classes declared here, whose attributes
 * set dependency, validation and layout. The file tests point Config.ConfigPath at fresh folders
 * and set it back in a finally block, together with any error action they change, because all
 * tests share Config.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Configuration.Presentation;
using AldaVio.Logging.Configuration;
using AldaVio.Workspace.Forms;
using Xunit;

namespace AldaVio.Tests
{
    public class OptionsTests
    {
        private static IEditor FindEditor(Control page, string property)
        {
            // Single throws unless exactly one editor on the page is bound to the named property.
            return page.Controls.OfType<IEditor>().Single(e => e.RelatedProperty.Name == property);
        }

        [Fact]
        public void DialogAppliesSavesAndRereadsAnEditedOption()
        {
            TestEnvironment.Initialize();
            Config.Query<LogOptions>().ScrollRule = LogScroll.Always;
            TestEnvironment.OnUiThread(() =>
            {
                // The "Log" argument opens the dialog on the Log page, as the selected item
                // checked below shows.
                using (var dialog = new OptionsDialog("Log"))
                {
                    dialog.Show();
                    var list = (GroupListBox)dialog.Controls.Find("optionsList", true).Single();
                    // Items starting with '>' are group headers. The first three groups are
                    // checked in order.
                    var headers = list.Items.Cast<string>().Where(i => i.StartsWith(">")).ToList();
                    Assert.Equal(new[] { ">General", ">Hosts", ">Downloads" }, headers.Take(3));
                    Assert.StartsWith("Log|", (string)list.SelectedItem);

                    // The page panel's first control is the rendered page for the selected
                    // options.
                    Control page = dialog.Controls.Find("pagePanel", true).Single().Controls[0];
                    FindEditor(page, "ScrollRule").Value = LogScroll.Never;
                    ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
                }
            });

            // OK applied the edited value to the shared options.
            Assert.Equal(LogScroll.Never, Config.Query<LogOptions>().ScrollRule);
            Config.Query<LogOptions>().ScrollRule = LogScroll.Always;
            // The in-memory value was set back to Always, yet after the cached options are dropped
            // the reread value is Never. This shows OK also saved the change.
            TestEnvironment.ForgetOptions();
            Assert.Equal(LogScroll.Never, Config.Query<LogOptions>().ScrollRule);
        }

        [Fact]
        public void FlagsEditorGivesTheCheckedFlags()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                var editor = new FlagsEditor { RelatedProperty = typeof(LogOptions).GetProperty("LogColumns") };
                editor.SetStandardValues(LogColumns.Number);
                editor.Value = LogColumns.Number | LogColumns.Date;
                object changed = null;
                // Subscribed after the initial value is set, so only the check made below is
                // recorded.
                editor.ValueChanged += (o, e) => changed = e.Value;

                var boxes = editor.Controls[0].Controls.Cast<CheckBox>().ToList();
                Assert.Equal(new[] { "Number", "Time", "Date" }, boxes.Select(b => b.Text));
                Assert.Equal(new[] { true, false, true }, boxes.Select(b => b.Checked));
                // Setting Value in code leaves the editor clean.
                Assert.False(editor.IsDirty);

                // Checking Time adds its flag to the value, raises ValueChanged with the new value
                // and marks the editor dirty.
                boxes[1].Checked = true;
                Assert.Equal(LogColumns.Number | LogColumns.Time | LogColumns.Date, editor.Value);
                Assert.Equal(editor.Value, changed);
                Assert.True(editor.IsDirty);
            });
        }

        public class IsTrue : IValidationFunction
        {
            public bool Validate(object value)
            {
                // Casts the value, so it throws for anything that is not a bool.
                return (bool)value;
            }
        }

        [Options(ShortName = "Sample", LongName = "Sample", Category = "Sample")]
        public class SampleOptions : Options
        {
            /// <summary>
            /// Address is enabled only while its validation function returns true for UseProxy's
            /// value.
            /// </summary>
            [Editor("Sample.Address", DependentOn = "UseProxy", ValidationFunction = typeof(IsTrue))]
            public string Address { get; set; }

            [Editor("Sample.UseProxy")]
            public bool UseProxy { get; set; }
        }

        [Fact]
        public void DependentEditorFollowsItsValidationFunction()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                var options = new SampleOptions { Address = "proxy" };
                var renderer = new OptionPageRenderer();
                Control page = renderer.RenderOptions(options);
                var address = (Control)FindEditor(page, "Address");
                // UseProxy starts false, so the dependent editor is disabled.
                Assert.False(address.Enabled);

                FindEditor(page, "UseProxy").Value = true;
                Assert.True(address.Enabled);
                // ApplyChanges returns false here, yet UseProxy's new value still reaches the
                // options object.
                Assert.False(renderer.ApplyChanges());
                Assert.True(options.UseProxy);
            });
        }

        [Options(ShortName = "Layout", LongName = "Layout", Category = "Layout")]
        public class LayoutOptions : Options
        {
            [Editor("Layout.Described", Description = "Layout.Description")]
            public string Described { get; set; }

            [Editor("Layout.Beside")]
            public string Beside { get; set; }

            [Editor("Layout.Alone")]
            public string Alone { get; set; }

            /// <summary>
            /// ColSpan makes Wide take the full row, so Alone has no partner beside it.
            /// </summary>
            [Editor("Layout.Wide", ColSpan = true)]
            public string Wide { get; set; }

            [Editor("Layout.Below")]
            public string Below { get; set; }
        }

        [Fact]
        public void PagePutsEachEditorBesideItsPairAndBelowAFullWidthOne()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                // Traced positions: Described's label takes row 0, its editor row 1 and its
                // description row 2, and Beside's editor sits in column 2 of row 1. After that,
                // Alone takes rows 3 and 4, Wide 5 and 6, and Below 7 and 8, with each editor on
                // the second of its two rows.
                var page = (TableLayoutPanel)new OptionPageRenderer { SkipHeader = true }.RenderOptions(new LayoutOptions());
                // GetCellPosition gives each editor's column and row in the table.
                var cells = new[] { "Described", "Beside", "Alone", "Wide", "Below" }.Select(name => page.GetCellPosition((Control)FindEditor(page, name)));

                // Rows: label, editor (and description) per property; Beside shares Described's.
                Assert.Equal("0,1 2,1 0,4 0,6 0,8", string.Join(" ", cells.Select(c => c.Column + "," + c.Row)));
            });
        }

        [Fact]
        public void MissingConfigFileIsReadFromTheDefaultFolder()
        {
            TestEnvironment.Initialize();
            string configPath = Config.ConfigPath;
            try
            {
                // First saves a known value into the default folder.
                Config.ConfigPath = Config.GetDefaultDirectory().FullName;
                var log = Config.Query<LogOptions>();
                log.MaxEntry = MaxEntry.Entry1000;
                Config.Save();

                // A fresh, empty folder holds no config file, so loading from it falls back to the
                // default folder.
                Config.ConfigPath = TestEnvironment.NewFolder();
                Config.OnLoadErrorAction = OnLoadErrorAction.TryLoadFromDefault;
                // This change is made in memory only. The assertion shows the value comes from the
                // default folder's file, not from the cached object.
                log.MaxEntry = MaxEntry.Entry100;
                TestEnvironment.ForgetOptions();

                Assert.Equal(MaxEntry.Entry1000, Config.Query<LogOptions>().MaxEntry);
            }
            finally
            {
                Config.ConfigPath = configPath;
            }
        }

        [Fact]
        public void FailedSaveWritesTheDefaultFolderWhenSoChosen()
        {
            TestEnvironment.Initialize();
            string configPath = Config.ConfigPath;
            string defaultFile = Path.Combine(Config.GetDefaultDirectory().FullName, "config2.xml");
            try
            {
                string folder = TestEnvironment.NewFolder();
                // A directory standing where the config file should go makes saving to this folder
                // fail.
                Directory.CreateDirectory(Path.Combine(folder, "config2.xml"));
                Config.ConfigPath = folder;
                Config.OnSaveErrorAction = OnSaveErrorAction.SaveDefaultLocation;
                // Deleted first so that the file's existence afterwards shows this save wrote it.
                File.Delete(defaultFile);

                Config.Save();
                Assert.True(File.Exists(defaultFile));
            }
            finally
            {
                Config.OnSaveErrorAction = OnSaveErrorAction.ShowChangePathDialog;
                Config.ConfigPath = configPath;
            }
        }
    }
}
