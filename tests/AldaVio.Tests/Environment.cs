using System;
using System.IO;
using System.Reflection;
using AldaVio.Configuration;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AldaVio.Tests
{
    /// <summary>
    /// Registers the program's options once, as Program.Main does, in the tests' own home.
    /// </summary>
    public static class TestEnvironment
    {
        private static readonly object syncRoot = new object();
        private static bool initialized;

        public static void Initialize()
        {
            lock (syncRoot)
            {
                if (initialized)
                    return;
                initialized = true;
                // The home test.runsettings gives the tests starts empty at each run.
                string home = System.Environment.GetEnvironmentVariable("HOME");
                if (home != null && home.Contains("aldavio-tests") && Directory.Exists(home))
                    Directory.Delete(home, true);
                Startup.Program.RegisterOptions();
                Config.Initialize();
            }
        }

        /// <summary>
        /// Drops the cached options, so the next query reads config2.xml again.
        /// </summary>
        public static void ForgetOptions()
        {
            Config.Options.Clear();
            // The program always holds the recovery options, which a save reads.
            Config.Query<RecoveryOptions>();
        }

        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "aldavio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        private static System.Windows.Forms.Control uiThread;
        private static Workspace.Main mainWindow;

        /// <summary>
        /// Runs a test's windows on the one UI thread of the run, as the program has one, and
        /// rethrows what failed there.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            lock (syncRoot)
            {
                if (uiThread == null)
                {
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        uiThread = new System.Windows.Forms.Control();
                        IntPtr handle = uiThread.Handle;
                        ready.Set();
                        System.Windows.Forms.Application.Run();
                    }) { IsBackground = true };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
            }

            Exception failure = null;
            uiThread.Invoke((System.Windows.Forms.MethodInvoker)(() =>
            {
                try { action(); }
                catch (Exception ex) { failure = ex; }
            }));
            if (failure != null)
                throw new Exception("UI thread failed", failure);
        }

        /// <summary>
        /// The program's main window of the run (Program.Environment's), made once on the UI thread.
        /// </summary>
        public static Workspace.Main MainWindow()
        {
            Initialize();
            OnUiThread(() =>
            {
                if (mainWindow == null)
                {
                    mainWindow = new Workspace.Main();
                    mainWindow.CreateControl();
                    Startup.Program.Environment = new Startup.ProgramEnvironment(mainWindow);
                }
            });
            return mainWindow;
        }

        /// <summary>
        /// What the function finds on the UI thread within ten seconds, or null.
        /// </summary>
        public static T WaitFor<T>(Func<T> find) where T : class
        {
            T found = null;
            for (int i = 0; i < 200 && found == null; i++)
            {
                Thread.Sleep(50);
                OnUiThread(() => found = find());
            }
            return found;
        }

        /// <summary>
        /// Lets the window process its messages for a while.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
