using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using AldaVio.Configuration;
using AldaVio.Core.Network;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.HostManager.Configuration;
using AldaVio.Logging.Configuration;
using Xunit;

namespace AldaVio.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ColoursWithAndWithoutANameAreReadBackAsSaved()
        {
            TestEnvironment.Initialize();
            var log = Config.Query<LogOptions>();
            log.WarningColor = System.Drawing.Color.FromArgb(unchecked((int)0xff3dbabf));
            log.ErrorColor = System.Drawing.Color.Purple;
            Config.Save();
            TestEnvironment.ForgetOptions();

            var read = Config.Query<LogOptions>();
            Assert.Equal(unchecked((int)0xff3dbabf), read.WarningColor.ToArgb());
            Assert.Equal(System.Drawing.Color.Purple.Name, read.ErrorColor.Name);
        }

        [Fact]
        public void SerializerKeepsCollectionsNestedOptionsAndCredentials()
        {
            TestEnvironment.Initialize();
            var options = new HostManagerOptions();
            var host = new Host { HostName = "*.example.org", Credentials = new Credentials("corp", "ann", "secret") };
            host.GeneralOptions.Priority = DownloadPriority.High;
            host.GeneralOptions.AddEnabledValue("Priority");
            host.GeneralOptions.ErrorLimit = ErrorLimit.Errors50;
            options.Hosts.Add(host);

            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text))
                new OptionsSerializer { UsePasswordEncryption = true }.Write(options, writer);
            Assert.DoesNotContain("secret", text.ToString());

            var read = new HostManagerOptions();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                new OptionsSerializer { UsePasswordEncryption = true }.Read(read, reader);

            Host readHost = read.Hosts.Single();
            Assert.Equal("*.example.org", readHost.HostName);
            Assert.Equal(@"corp\ann", readHost.Credentials.FullUserName);
            Assert.Equal("secret", readHost.Credentials.Password);
            Assert.Equal(DownloadPriority.High, readHost.GeneralOptions.Priority);
            Assert.True(readHost.GeneralOptions.IsEnabled("Priority"));
            // Only the enabled values of a host's options are written.
            Assert.Equal(ErrorLimit.Errors10, readHost.GeneralOptions.ErrorLimit);
        }

        [Fact]
        public void CredentialsSplitDomainFromUserName()
        {
            var credentials = new Credentials(@"corp\ann", "pw");
            Assert.Equal("corp", credentials.Domain);
            Assert.Equal("ann", credentials.UserName);
            Assert.Equal("ann", new Credentials("ann", "pw").FullUserName);
        }
    }
}
