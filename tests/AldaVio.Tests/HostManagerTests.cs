/*
 * Checks that a saved host entry, matched by wildcard name, hands its login and only its enabled
 * download options to links, and that the host properties dialog turns values on only through
 * their check boxes and undoes that on cancel. The first test saves the options, drops the cache
 * and queries again so the host comes back from the saved file, then runs UrlAnalyzer on a
 * matching and a non-matching address. The second test finds the Priority editor on the dialog's
 * second tab and the check box just before it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.DownloadManager;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.HostManager.Configuration;
using AldaVio.HostManager.Presentation;
using Xunit;

namespace AldaVio.Tests
{
    public class HostManagerTests
    {
        [Fact]
        public void SavedHostGivesItsCredentialsAndEnabledOptionsToMatchingLinks()
        {
            TestEnvironment.Initialize();
            var hosts = Config.Query<HostManagerOptions>().Hosts;
            hosts.Clear();
            var host = new Host { HostName = "*.example.org", Credentials = new Credentials("ann", "pw") };
            host.GeneralOptions.Priority = DownloadPriority.High;
            host.GeneralOptions.AddEnabledValue("Priority");
            // Changed but not checked: a host applies only its enabled values.
            host.GeneralOptions.ErrorLimit = ErrorLimit.Errors1;
            hosts.Add(host);
            // Clearing after Save empties only the cached list; ForgetOptions then drops the cache
            // so the next query reads the saved host back.
            Config.Save();
            hosts.Clear();
            TestEnvironment.ForgetOptions();
            Assert.Single(Config.Query<HostManagerOptions>().Hosts);

            var analyzer = new UrlAnalyzer(false);
            var matching = new DownloadProperties();
            // files.example.org matches *.example.org, so the download takes the host's login and
            // its enabled Priority, while ErrorLimit keeps the program default.
            analyzer.InitializeDownload(matching, null, new Uri("http://files.example.org/a.zip"));
            Assert.Equal("ann", matching.Credentials.UserName);
            Assert.Equal(DownloadPriority.High, matching.GeneralOptions.Priority);
            Assert.Equal(Config.Query<DownloadProcessOptions>().ErrorLimit, matching.GeneralOptions.ErrorLimit);

            var other = new DownloadProperties();
            // example.com does not match the pattern, so there is no login and the default
            // priority applies.
            analyzer.InitializeDownload(other, null, new Uri("http://example.com/a.zip"));
            Assert.Null(other.Credentials);
            Assert.Equal(Config.Query<DownloadProcessOptions>().Priority, other.GeneralOptions.Priority);
            Config.Query<HostManagerOptions>().Hosts.Clear();
        }

        [Fact]
        public void PropertiesDialogEnablesOnlyCheckedValuesAndCancelRestoresThem()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                var host = new Host { HostName = "ftp.example.org" };
                using (var dialog = new HostPropertiesDialog { Host = host })
                {
                    dialog.Show();
                    // The download editors sit in the first control of the second tab, and each
                    // editor's check box is the child just before it.
                    var downloads = dialog.Controls.OfType<TabControl>().Single().TabPages[1].Controls[0];
                    var priority = downloads.Controls.OfType<IEditor>().Single(e => e.RelatedProperty.Name == "Priority");
                    var check = (CheckBox)downloads.Controls[downloads.Controls.GetChildIndex((Control)priority) - 1];
                    // An unchecked value starts with its editor disabled.
                    Assert.False(((Control)priority).Enabled);

                    check.Checked = true;
                    priority.Value = DownloadPriority.Low;
                    Assert.True(host.GeneralOptions.IsEnabled("Priority"));
                    // Cancel must undo the enable made through the check box.
                    dialog.CancelButton.PerformClick();
                    Assert.False(host.GeneralOptions.IsEnabled("Priority"));
                }

                using (var dialog = new HostPropertiesDialog { Host = host })
                {
                    dialog.Show();
                    var downloads = dialog.Controls.OfType<TabControl>().Single().TabPages[1].Controls[0];
                    var priority = downloads.Controls.OfType<IEditor>().Single(e => e.RelatedProperty.Name == "Priority");
                    ((CheckBox)downloads.Controls[downloads.Controls.GetChildIndex((Control)priority) - 1]).Checked = true;
                    priority.Value = DownloadPriority.Low;
                    // OK keeps both the new value and Priority as the single enabled name.
                    dialog.AcceptButton.PerformClick();
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(DownloadPriority.Low, host.GeneralOptions.Priority);
                    Assert.Equal(new[] { "Priority" }, host.GeneralOptions.ObtainEnabledValues());
                }
            });
        }
    }
}
