using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.DownloadManager;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Presentation;
using AldaVio.HostManager.Configuration;
using AldaVio.Startup;
using AldaVio.Startup.Activation;
using AldaVio.Startup.Resources;
using AldaVio.Workspace;
using Microsoft.Win32;
using Xunit;

namespace AldaVio.Tests
{
    public class DownloadPageTests
    {
        [Fact]
        public void PastedLinksGiveOneDownloadEach()
        {
            TestEnvironment.Initialize();
            TestEnvironment.OnUiThread(() =>
            {
                var page = new GeneralPropertiesControl();
                List<DownloadProperties> downloads = null;
                page.UpdateLinkList += (o, e) => downloads = e.Properties;

                page.Link = "http://127.0.0.1/a.zip\r\nhttp://ann:secret@127.0.0.1/b.zip\r\n";

                Assert.Equal(new[] { "http://127.0.0.1/a.zip", "http://ann:secret@127.0.0.1/b.zip" }, downloads.Select(d => d.Url.ToString()));
                Assert.Null(downloads[0].Credentials);
                Assert.Equal("ann", downloads[1].Credentials.UserName);
                Assert.Equal("secret", downloads[1].Credentials.Password);
            });
        }

        [Fact]
        public void LinkOfALaterStartIsHandedToTheRunningWindowAndQueued()
        {
            Main form = TestEnvironment.MainWindow();
            TestEnvironment.OnUiThread(() => form.ChangeCurrentPage(Workspace.ComponentModel.Page.HostManager));
            const string link = "http://127.0.0.1/handed.zip";
            // The page takes in the queue at its first state update.
            OnUi(form, () => { form.CurrentPage.ProcessState(); return 0; });
            new ActivationService().AddUrl("not a link");
            Assert.Empty(OnUi(form, () => Application.OpenForms.OfType<ConfigureDownloadDialog>().ToList()));

            // This process holds the channel as the first start does; a later start of the program
            // hands its link over and ends once the dialog is closed.
            var channel = (IDisposable)ExecutionChannel.CreateChannel<ServiceChannel>();
            var later = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" " + link) { UseShellExecute = false });
            try
            {
                ConfigureDownloadDialog dialog = TestEnvironment.WaitFor(() => Application.OpenForms.OfType<ConfigureDownloadDialog>().FirstOrDefault(d => d.Visible));
                Assert.NotNull(dialog);
                Assert.False(later.HasExited);
                Assert.IsType<DownloadPage>(OnUi(form, () => form.CurrentPage));
                Assert.Equal(link, OnUi(form, () => dialog.PropertyControls.Values.Single().Link));

                int rows = OnUi(form, () => form.CurrentPage.DisplayControl.Rows.Count);
                OnUi(form, () => { ((Button)dialog.AcceptButton).PerformClick(); return 0; });
                Assert.True(later.WaitForExit(20000));
                Assert.Equal(0, later.ExitCode);

                DataGridViewRow row = OnUi(form, () => form.CurrentPage.DisplayControl.Rows.Cast<DataGridViewRow>().Last());
                Assert.Equal(rows + 1, OnUi(form, () => form.CurrentPage.DisplayControl.Rows.Count));
                Assert.Equal(link, row.Cells["Url"].Value);
                Assert.Equal(DownloadStatus.Default.ToDisplayString(), row.Cells["Status"].Value);
                Assert.Contains(QueueManager.Instance.Downloads, d => d.Url.ToString() == link);
            }
            finally
            {
                if (!later.HasExited)
                    later.Kill();
                channel.Dispose();
            }
        }

        [Fact]
        public void ClosedMainWindowLeavesOptionsAndLayoutAndComesBackWhereItWas()
        {
            TestEnvironment.Initialize();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ApplicationRegistry.KeyName.Substring("HKEY_CURRENT_USER\\".Length), true))
            {
                if (key != null)
                    key.DeleteValue("Form.CurrentPage", false);
            }
            string config = Path.Combine(Config.ConfigPath, "config2.xml");
            // Marked old, not deleted: options not yet read would then find no file.
            if (File.Exists(config))
                File.SetLastWriteTimeUtc(config, new DateTime(2000, 1, 1));

            TestEnvironment.OnUiThread(() =>
            {
                var form = new Main();
                form.Show();
                TestEnvironment.Pump(300);
                Assert.IsType<DownloadPage>(form.CurrentPage);
                form.Location = new System.Drawing.Point(60, 50);
                form.LogView.Columns["Date"].Width = 123;
                form.Close();

                form = new Main();
                TestEnvironment.Pump(300);
                Assert.Equal(new System.Drawing.Point(60, 50), form.Location);
                Assert.Equal(123, form.LogView.Columns["Date"].Width);
                form.Dispose();
            });

            Assert.True(File.GetLastWriteTimeUtc(config).Year > 2000);
            Assert.Equal(1, ApplicationRegistry.GetValue<int>("Form.CurrentPage", -1));
            Assert.True(ApplicationRegistry.GetValue<int>("Form.Width", 0) > 0);
            Assert.NotNull(ApplicationRegistry.GetValue<string>("DownloadManager.Url.Width", null));
        }

        [Fact]
        public void TypedLineBreakAsksForAnEmptyDownloadButAPastedOneDoesNot()
        {
            TestEnvironment.Initialize();
            var analyzer = new UrlAnalyzer(false);
            analyzer.ChangeState("http://127.0.0.1/a.zi", null);

            AnalysisResult typed = analyzer.AnalyzeInput(new CurrentData { InputValue = "http://127.0.0.1/a.zip\r\n" });
            Assert.Equal(RequiredActions.AddEmptyDownload, typed.Actions);
            Assert.Equal("http://127.0.0.1/a.zip", typed.InputValue);

            analyzer.ChangeState(String.Empty, null);
            AnalysisResult pasted = analyzer.AnalyzeInput(new CurrentData { InputValue = "http://127.0.0.1/a.zip\r\n" });
            Assert.Equal(RequiredActions.UpdateLink | RequiredActions.SetRenameValue, pasted.Actions);
            Assert.Equal("a.zip", pasted.RenameValue);
        }

        [Fact]
        public void TypedTextThatIsNoLinkStaysAsInputWhilePastedTextIsDropped()
        {
            TestEnvironment.Initialize();
            var analyzer = new UrlAnalyzer(false);
            analyzer.ChangeState("http://127.0.0.1/a.zip\r\nhttp://127.0.0.1/b.zip\r\nht", null);
            AnalysisResult typed = analyzer.AnalyzeInput(new CurrentData { InputValue = "http://127.0.0.1/a.zip\r\nhttp://127.0.0.1/b.zip\r\nhtt", RenameValue = "" });
            Assert.Equal(RequiredActions.UpdateLinkList | RequiredActions.ClearRenameValue, typed.Actions);
            Assert.Equal(new Uri[] { new Uri("http://127.0.0.1/a.zip"), new Uri("http://127.0.0.1/b.zip"), null }, typed.Downloads.Select(d => d.Url));
            Assert.Equal("htt", typed.InputValue);

            analyzer.ChangeState(String.Empty, null);
            AnalysisResult pasted = analyzer.AnalyzeInput(new CurrentData { InputValue = "http://127.0.0.1/a.zip\r\nnot a link\r\n", RenameValue = "mine.zip" });
            Assert.Equal(RequiredActions.UpdateLinkList, pasted.Actions);
            Assert.Single(pasted.Downloads);
            Assert.Null(pasted.InputValue);

            analyzer.ChangeState(String.Empty, null);
            AnalysisResult nothing = analyzer.AnalyzeInput(new CurrentData { InputValue = "no link\r\nnor this\r\n" });
            Assert.Equal(RequiredActions.UpdateInput, nothing.Actions);
            Assert.Equal("no linknor this", nothing.InputValue);
        }

        [Fact]
        public void LinkUserInfoSetsCredentialsAndLosingItClearsThem()
        {
            TestEnvironment.Initialize();
            var analyzer = new UrlAnalyzer(false);
            analyzer.ChangeState(String.Empty, null);

            AnalysisResult result = analyzer.AnalyzeInput(new CurrentData { InputValue = "ftp://ann:secret@127.0.0.1/f.iso" });
            Assert.Equal(RequiredActions.SetCredentials | RequiredActions.SetRenameValue | RequiredActions.UpdateLink, result.Actions);
            Assert.Equal("ann", result.Credentials.UserName);
            Assert.Equal("secret", result.Credentials.Password);

            result = analyzer.AnalyzeInput(new CurrentData { InputValue = "ftp", HasCredentials = true, RenameValue = "f.iso" });
            Assert.Equal(RequiredActions.ClearCredentials | RequiredActions.ClearRenameValue, result.Actions);
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("b.zip", true)]
        [InlineData("B.ZIP (2)", true)]
        [InlineData("mine.zip", false)]
        public void RenameCountsAsGeneratedWhenItFollowsTheLastLink(string rename, bool generated)
        {
            TestEnvironment.Initialize();
            var analyzer = new UrlAnalyzer(false);
            analyzer.ChangeState(String.Empty, new Uri("http://127.0.0.1/b.zip"));

            AnalysisResult result = analyzer.AnalyzeInput(new CurrentData { InputValue = "http://127.0.0.1/c.zip", RenameValue = rename });

            Assert.Equal(generated, (result.Actions & RequiredActions.SetRenameValue) != 0);
        }

        [Fact]
        public void InvalidFieldsShowTheirError()
        {
            TestEnvironment.Initialize();
            string folder = TestEnvironment.NewFolder();
            TestEnvironment.OnUiThread(() =>
            {
                var page = new GeneralPropertiesControl { DownloadPath = folder };
                var errors = (ErrorProvider)typeof(GeneralPropertiesControl).GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                Func<string, string> error = name => errors.GetError((Control)typeof(GeneralPropertiesControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page));

                Assert.False(page.IsValid());
                Assert.Equal(StringTable.GetString("AddDownload.UriRequired"), error("linkTextBox"));

                page.DisableAutoUpdate = true;
                page.Link = "no link";
                Assert.False(page.IsValid());
                Assert.Equal(StringTable.GetString("AddDownload.UriInvalid"), error("linkTextBox"));

                page.Link = "http://127.0.0.1/a.zip";
                page.DownloadPath = Path.Combine(folder, "missing");
                Assert.False(page.IsValid());
                Assert.Equal(StringTable.GetString("AddDownload.PathInvalid"), error("folderTextBox"));
                Assert.True(String.IsNullOrEmpty(error("linkTextBox")));

                page.DownloadPath = folder;
                page.Credentials = new Core.Network.Credentials("ann", "");
                Assert.False(page.IsValid());
                Assert.Equal(StringTable.GetString("AddDownload.PasswordRequired"), error("passwordTextBox"));

                page.Credentials = new Core.Network.Credentials("ann", "secret");
                Assert.True(page.IsValid());
            });
        }

        [Fact]
        public void DialogOpenedWithALinkTakesATypedSecondOne()
        {
            var queued = QueueTwoLinksThroughTheDialog(dialog => { });

            Assert.Equal(new[] { "http://127.0.0.1/one.zip", "http://127.0.0.1/two.zip" }, queued.Select(d => d.Url.ToString()));
        }

        [Fact]
        public void SettingsAppliedToAllWithoutALoginGiveEveryDownloadTheFolder()
        {
            string folder = TestEnvironment.NewFolder();
            var queued = QueueTwoLinksThroughTheDialog(dialog =>
            {
                dialog.PropertyControls.Values.Last().DownloadPath = folder;
                ((CheckBox)dialog.Controls.Find("applyAllCheckBox", true).Single()).Checked = true;
            });

            Assert.Equal(new[] { folder, folder }, queued.Select(d => d.GeneralOptions.DownloadPath));
            Assert.All(queued, d => Assert.Null(d.Credentials));
        }

        [Fact]
        public void HostOfATypedLinkLeavesTheSettingsTheUserChanged()
        {
            TestEnvironment.Initialize();
            var hosts = Config.Query<HostManagerOptions>().Hosts;
            hosts.Clear();
            var host = new Host { HostName = "127.0.0.1" };
            host.GeneralOptions.Priority = DownloadPriority.High;
            host.GeneralOptions.ErrorLimit = ErrorLimit.Errors5;
            hosts.Add(host);
            try
            {
                var queued = QueueTwoLinksThroughTheDialog(dialog => { }, dialog =>
                    dialog.Renderer.QueryOptions(dialog.Downloads.Last().GeneralOptions).Controls.OfType<IEditor>()
                        .Single(e => e.RelatedProperty.Name == "ErrorLimit").Value = ErrorLimit.Errors1);

                Assert.Equal(DownloadPriority.High, queued[1].GeneralOptions.Priority);
                Assert.Equal(ErrorLimit.Errors1, queued[1].GeneralOptions.ErrorLimit);
            }
            finally
            {
                hosts.Clear();
            }
        }

        /// <summary>
        /// Opens the add-download dialog with one link as the download page does, types a line
        /// break, lets beforeSecondLink change the new download's settings, types a second link,
        /// lets settings change the dialog and clicks OK.
        /// </summary>
        private static List<DownloadProperties> QueueTwoLinksThroughTheDialog(Action<ConfigureDownloadDialog> settings, Action<ConfigureDownloadDialog> beforeSecondLink = null)
        {
            Main form = TestEnvironment.MainWindow();
            var page = OnUi(form, () => (DownloadPage)form.ChangeCurrentPage(Workspace.ComponentModel.Page.DownloadManager));
            OnUi(form, () => { page.ProcessState(); return 0; });
            int before = QueueManager.Instance.Downloads.Count;
            var opened = new DownloadProperties { Url = new Uri("http://127.0.0.1/one.zip") };
            form.BeginInvoke(new MethodInvoker(() => page.ConfigureDownloads(new[] { opened })));
            ConfigureDownloadDialog dialog = TestEnvironment.WaitFor(() => Application.OpenForms.OfType<ConfigureDownloadDialog>().FirstOrDefault(d => d.Visible));
            OnUi(form, () =>
            {
                dialog.PropertyControls.Values.Single().Link += "\n";
                if (beforeSecondLink != null)
                    beforeSecondLink(dialog);
                foreach (char c in "http://127.0.0.1/two.zip")
                    dialog.PropertyControls.Values.Last().Link += c;
                settings(dialog);
                ((Button)dialog.AcceptButton).PerformClick();
                return 0;
            });
            for (int i = 0; i < 200 && OnUi(form, () => dialog.Visible); i++)
                Thread.Sleep(50);
            return QueueManager.Instance.Downloads.Skip(before).ToList();
        }

        private static T OnUi<T>(Control control, Func<T> function)
        {
            return (T)control.Invoke(function);
        }
    }
}
