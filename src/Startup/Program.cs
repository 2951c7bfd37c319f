using System;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.Adapters;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Network.Protocols.Ftp;
using AldaVio.DownloadManager.Network.Protocols.Http;
using AldaVio.Integration;
using AldaVio.Integration.InternetExplorer;
using AldaVio.Integration.Opera;
using AldaVio.Logging.Configuration;
using AldaVio.Startup.Activation;
using AldaVio.Startup.CommandLine;
using AldaVio.Startup.ExceptionHandling;
using AldaVio.Workspace;
using AldaVio.Workspace.Configuration;

namespace AldaVio.Startup
{
    public static class Program
    {
        public static ProgramEnvironment Environment { get; internal set; }

        [STAThread]
        static void Main(string[] args)
        {
            // Mono reads this once, at its first Uri: links such as "/a.zip" are then relative,
            // as on .NET, and not file paths (UrlSpider resolves them against their page).
            System.Environment.SetEnvironmentVariable("MONO_URI_DOTNETRELATIVEORABSOLUTE", "true");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CommandLineProperties properties = ReadCommandLine(args);
            if (properties == null)
                return;

            IProgramChannel channel;
            try
            {
                channel = ExecutionChannel.CreateChannel<ServiceChannel>();
            }
            catch (Exception)
            {
                // Another instance holds the service channel: it is handed the link and comes to
                // the front, and this one ends (when none answers, this one runs on its own).
                IProgramChannel client = ExecutionChannel.CreateChannel<ClientChannel>();
                IActivationService service = client.DiscoverService();
                if (service != null)
                {
                    service.AddUrl(properties.Url);
                    service.Activate();
                }
                ((IDisposable)client).Dispose();
                if (service != null)
                    return;
                channel = null;
            }

            RegisterOptions();
            Config.Initialize();
            RegisterIntegrations();

            DownloadProtocolManager.RegisterProtocol(new DownloadProtocol(new HttpProtocolProvider(), Config.Query<HttpOptions>()));
            DownloadProtocolManager.RegisterProtocol(new DownloadProtocol(new FtpProtocolProvider(), Config.Query<FtpOptions>()));
            RegisterAdapters();
            LoadOptions();

            Environment = new ProgramEnvironment(new Main());
            if (properties.Minimize)
                Environment.MainForm.WindowState = FormWindowState.Minimized;
            // This start's own link opens the add-download dialog as a handed one does.
            if (!String.IsNullOrEmpty(properties.Url))
                Environment.MainForm.BeginInvoke(new MethodInvoker(() => new ActivationService().AddUrl(properties.Url)));

            Application.Run(Environment.MainForm);
            if (channel != null)
                ((IDisposable)channel).Dispose();
        }

        /// <summary>
        /// The command line's link and switches; problems are shown and give null. The errors
        /// ExceptionManager receives go to the -log file.
        /// </summary>
        internal static CommandLineProperties ReadCommandLine(string[] args)
        {
            CommandLineParser parser = new CommandLineParser();
            CommandLineProperties properties = parser.Parse<CommandLineProperties>(args);
            if (parser.Errors.Count > 0)
            {
                MessageBox.Show(parser.Errors.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            ExceptionManager.LogFile = properties.ErrorLog;
            return properties;
        }

        /// <summary>
        /// Every options class the program keeps in config2.xml and shows in the options dialog.
        /// </summary>
        internal static void RegisterOptions()
        {
            Config.Register<RecoveryOptions>();
            Config.Register<WorkspaceOptions>();
            Config.Register<LogOptions>();
            Config.Register<HostManagerOptions>();
            Config.Register<DownloadManager.Configuration.DownloadProcessOptions>();
            Config.Register<DownloadManager.Configuration.ProxyOptions>();
            Config.Register<DownloadManager.Configuration.QueueManagerOptions>();
            Config.Register<DownloadManager.Configuration.DownloadManagerDisplayOptions>();
            Config.Register<DownloadManager.Configuration.ActiveDownloadsOptions>();
            Config.Register<DownloadManager.Configuration.NotificationOptions>();
            Config.Register<HttpOptions>();
            Config.Register<FtpOptions>();
            Config.Register<FtpManager.Configuration.FtpManagerOptions>();
            Config.Register<FtpManager.Configuration.ExplorerHistoryOptions>();
        }

        /// <summary>
        /// Reads every registered options class from config2.xml, so the save at exit writes all
        /// of them and not only those this start happened to use.
        /// </summary>
        internal static void LoadOptions()
        {
            foreach (var registration in Config.RegisteredOptions.ToArray())
                Config.Query(registration.Id);
        }

        /// <summary>
        /// The browser integrations the Integration options page offers (IntegrationOptions is registered here too).
        /// </summary>
        internal static void RegisterIntegrations()
        {
            IntegrationManager.Initialize();
            IntegrationManager.RegisterIntegration(new IntegrationAddin(Resources.StringTable.GetString("Integration.InternetExplorer"), new System.Drawing.Bitmap(32, 32), "Integration.InternetExplorer.Description", new InternetExplorerIntegration()));
            IntegrationManager.RegisterIntegration(new IntegrationAddin(Resources.StringTable.GetString("Integration.Opera"), new System.Drawing.Bitmap(32, 32), "Integration.Opera.Description", new OperaIntegration()));
        }

        /// <summary>
        /// The site adapters the add-download dialog offers for links matching their pattern (VB Like).
        /// </summary>
        internal static void RegisterAdapters()
        {
            RegisterAdapter("clevver", "Adapters.Clevver", "http://*clevver.com/*", typeof(ClevverAdapter));
            RegisterAdapter("googlevideo", "Adapters.GoogleVideo", "http://video.google.*/videoplay?*", typeof(GoogleVideoAdapter));
            RegisterAdapter("megaupload", "Adapters.Megaupload", "http://*megaupload.com/?d=*", typeof(MegauploadAdapter));
            RegisterAdapter("metacafe", "Adapters.Metacafe", "http://*metacafe.com/watch/*", typeof(MetacafeAdapter));
            RegisterAdapter("vbulletin", "Adapters.Vbulletin", "http://*/attachment.php?*", typeof(VbulletinAdapter));
        }

        private static void RegisterAdapter(string key, string nameKey, string pattern, Type type)
        {
            DownloadAdapterManager.RegisterAdapter(new DownloadAdapterAddin(key, Resources.StringTable.GetString(nameKey), new System.Drawing.Bitmap(16, 16), pattern, type, null));
        }
    }
}
