/*
 * Exercises browser integrations against the real registry and files: the Internet Explorer add-in
 * through the BrowserPanel's buttons, and the Opera add-in directly on a profile and menu file
 * made in temporary folders. The first test registers the integrations once per run and finds each
 * row in the panel's table from the integration's index in the options. The second points Opera's
 * registry value at the temporary folder, installs, repairs and uninstalls the menu entry, and
 * deletes that value in finally.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Integration;
using AldaVio.Integration.InternetExplorer;
using AldaVio.Integration.Opera;
using AldaVio.Integration.Presentation;
using Microsoft.Win32;
using Xunit;

namespace AldaVio.Tests
{
    public class IntegrationTests
    {
        /// <summary>
        /// Reads the add-in's private static key so the asserts check the same key it writes.
        /// </summary>
        private static readonly string IeKey = Constant(typeof(InternetExplorerIntegration), "REGISTRY_KEY");

        private static string Constant(System.Type type, string name)
        {
            return (string)type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        }
        /// <summary>
        /// Static, so RegisterIntegrations runs only for the first call in the run.
        /// </summary>
        private static bool registered;

        [Fact]
        public void InternetExplorerInstalledAndUninstalledThroughPanel()
        {
            TestEnvironment.Initialize();
            if (!registered)
                Startup.Program.RegisterIntegrations();
            registered = true;
            var integrations = Config.Query<IntegrationOptions>().Integrations;
            // Each integration has two rows in the panel: name and buttons, then its description.
            int ie = 2 * integrations.FindIndex(a => a.Addin is InternetExplorerIntegration);
            // Worked case: an integration at list index 3 has its name row at 6.
            int opera = 2 * integrations.FindIndex(a => a.Addin is OperaIntegration);

            TestEnvironment.OnUiThread(() =>
            {
                var form = new Form();
                var panel = new BrowserPanel { Dock = DockStyle.Top };
                panel.RelatedProperty = typeof(IntegrationOptions).GetProperty("Integrations");
                panel.SetStandardValues(integrations);
                panel.Value = integrations;
                form.Controls.Add(panel);
                form.Show();
                TestEnvironment.Pump(200);

                // Column 1 holds the name label and column 2 a container of buttons; the first
                // installs and the second uninstalls.
                var table = (TableLayoutPanel)panel.Controls[0];
                Button[] ieButtons = table.GetControlFromPosition(2, ie).Controls.Cast<Button>().ToArray();
                Label ieText = (Label)table.GetControlFromPosition(1, ie);
                Assert.Equal("Internet Explorer (not installed)", ieText.Text);
                // No Opera folder is named in the registry: its row offers nothing.
                Assert.Equal("Opera (not available)", table.GetControlFromPosition(1, opera).Text);
                Assert.All(table.GetControlFromPosition(2, opera).Controls.Cast<Button>(), b => Assert.False(b.Enabled));

                ieButtons[0].PerformClick();
                // Install writes IEINT.htm into the default directory and stores its path as the
                // key's default value, with contexts set to 32.
                string page = Path.Combine(Config.InitializeDefaultDirectory().FullName, "IEINT.htm");
                Assert.Equal(page, Registry.GetValue(IeKey, null, null));
                Assert.Equal(32, Registry.GetValue(IeKey, "contexts", null));
                string script = File.ReadAllText(page);
                // The executable path must appear with every backslash doubled, and no %LOC%
                // placeholder may remain.
                Assert.Contains("\"" + Application.ExecutablePath.Replace("\\", "\\\\") + "\\\"", script);
                Assert.DoesNotContain("%LOC%", script);
                Assert.Equal("Internet Explorer (installed)", ieText.Text);
                // Once installed, only the first button is disabled.
                Assert.Equal(new[] { false, true, true }, ieButtons.Select(b => b.Enabled));

                ieButtons[1].PerformClick();
                Assert.Null(Registry.GetValue(IeKey, null, null));
                // ie / 2 turns the table row back into the list index.
                Assert.False(integrations[ie / 2].Addin.IsInstalled());
                Assert.Equal("Internet Explorer (not installed)", ieText.Text);
                Assert.Equal(new[] { true, false, false }, ieButtons.Select(b => b.Enabled));
                form.Dispose();
            });
        }

        [Fact]
        public void OperaEntryGoesAboveNextSectionAndIsRemoved()
        {
            TestEnvironment.Initialize();
            string opera = TestEnvironment.NewFolder();
            string menu = Path.Combine(TestEnvironment.NewFolder(), "menu.ini");
            // Eight lines with two menu sections; the entry must land after the Save link item and
            // before the blank line ahead of the next section, giving nine lines with the entry at
            // index 5.
            string[] original =
            {
                "Opera Preferences version 2.1", "",
                "[Link Popup Menu]", "Item, 50761 = Open link", "Item, 67372 = Save link", "",
                "[Image Link Popup Menu]", "Item, 50761 = Open link",
            };
            File.WriteAllLines(menu, original);
            Directory.CreateDirectory(Path.Combine(opera, "profile"));
            // The same Windows form of the path the integration reads.
            File.WriteAllLines(Path.Combine(opera, @"profile\opera6.ini"), new[] { "[User Prefs]", "Menu Configuration=" + menu });
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Opera Software", "Last Directory3", opera);
            try
            {
                var integration = new OperaIntegration();
                Assert.True(integration.IsAvailable());
                Assert.False(integration.IsInstalled());

                Assert.True(integration.Install());
                // Repair on an installed entry still succeeds, and the length check below shows it
                // adds no second line.
                Assert.True(integration.Repair());
                string[] lines = File.ReadAllLines(menu);
                Assert.Equal(original.Length + 1, lines.Length);
                Assert.Equal(string.Format(Constant(typeof(OperaIntegration), "MENU_ENTRY"), Application.ExecutablePath), lines[5]);
                Assert.Equal(new[] { "Item, 67372 = Save link", "", "[Image Link Popup Menu]" }, new[] { lines[4], lines[6], lines[7] });
                Assert.True(integration.IsInstalled());

                Assert.True(integration.Uninstall());
                // Uninstall restores the file exactly, and a second uninstall returns false since
                // nothing is left to remove.
                Assert.Equal(original, File.ReadAllLines(menu));
                Assert.False(integration.IsInstalled());
                Assert.False(integration.Uninstall());
            }
            finally
            {
                // Deletes only the value the test set and leaves the key.
                Registry.CurrentUser.OpenSubKey(@"Software\Opera Software", true).DeleteValue("Last Directory3");
            }
        }
    }
}
