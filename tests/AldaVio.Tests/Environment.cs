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

        /// <summary>
        /// Runs a test's windows on a thread of their own, as the program's UI thread, and rethrows
        /// what failed there.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("UI thread failed", failure);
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
