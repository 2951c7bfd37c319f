/*
 * Covers startup pieces that run before the main window appears: command-line parsing,
 * string-table lookups and size formatting. It also checks that options saved at exit keep hosts
 * the run never loaded into the host page.
 */
using System.Linq;
using AldaVio.Configuration;
using AldaVio.Core.Network;
using AldaVio.HostManager.Configuration;
using AldaVio.Startup.CommandLine;
using AldaVio.Startup.Resources;
using Xunit;

namespace AldaVio.Tests
{
    public class StartupTests
    {
        [Fact]
        public void ParserTakesLinkMinimizeAndLogFile()
        {
            var parser = new CommandLineParser();
            // A bare argument is taken as the URL, -minimize as a flag, and -log together with the
            // argument that follows it as the log file.
            var properties = parser.Parse<CommandLineProperties>(new[] { "http://example.org/a.zip", "-minimize", "-log", "errors.txt" });

            Assert.Empty(parser.Errors);
            Assert.Equal("http://example.org/a.zip", properties.Url);
            Assert.True(properties.Minimize);
            Assert.Equal("errors.txt", properties.ErrorLog);
        }

        [Fact]
        public void ParserReportsUnknownSwitchAndMissingValue()
        {
            var parser = new CommandLineParser();
            // -log is followed by another switch, so it has no value.
            parser.Parse<CommandLineProperties>(new[] { "-verbose", "-log", "-minimize" });

            // Splitting on both newline characters and dropping empty pieces makes the check
            // independent of the line ending used.
            string[] lines = parser.Errors.ToString().Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Only two errors are reported. The missing value gives as its source the switch that
            // stood where the value should be.
            Assert.Equal(new[] { "Unable to read command line parameters:", "Type=UnrecognizedSwitch;Source=-verbose", "Type=MissingValue;Source=-minimize" }, lines);
        }

        [Fact]
        public void StringTableFormatsArgumentsAndSizes()
        {
            TestEnvironment.Initialize();

            Assert.Equal("AldaVio Download Manager", StringTable.GetString("$MainForm.Title"));
            // A missing key comes back as the key itself.
            Assert.Equal("Missing.Key", StringTable.GetString("Missing.Key"));
            Assert.Equal("Errors so far: 2", StringTable.GetString("Downloads.ErrorCount", 2));
            string[] sizes = StringTable.GetString("DataSize.Sizes").Split(';');
            // 1536 bytes is 1.5 of the second unit, since 1536 / 1024 = 1.5, shown with the "F"
            // number format.
            Assert.Equal(1.5f.ToString("F") + " " + sizes[1], new DataSize(1536).ToString());
            // Below one of the second unit, the count is shown whole with the first unit.
            Assert.Equal("512 " + sizes[0], new DataSize(512).ToString());
        }

        [Fact]
        public void LaterStartThatDoesNotUseTheHostsKeepsThemInItsSave()
        {
            TestEnvironment.Initialize();
            var hosts = Config.Query<HostManagerOptions>().Hosts;
            hosts.Clear();
            hosts.Add(new Host { HostName = "kept.example.org" });
            Config.Save();

            // The next start reads the options again and saves them at exit, host page unopened
            // (a read adds to the list, so the list each start begins with is empty here).
            hosts.Clear();
            TestEnvironment.ForgetOptions();
            Startup.Program.LoadOptions();
            Config.Save();
            hosts.Clear();
            TestEnvironment.ForgetOptions();

            // The host saved by the first start survives the second start's save.
            Assert.Equal("kept.example.org", Config.Query<HostManagerOptions>().Hosts.Single().HostName);
            hosts.Clear();
        }
    }
}
