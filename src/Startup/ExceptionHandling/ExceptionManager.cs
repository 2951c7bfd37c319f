using System;
using System.IO;

namespace AldaVio.Startup.ExceptionHandling
{
    /// <summary>
    /// Appends the errors it receives to the file named by the -log switch; without one they are
    /// dropped.
    /// </summary>
    public static class ExceptionManager
    {
        private static object syncRoot = new object();

        public static string LogFile { get; set; }

        public static void Log(Exception ex)
        {
            Log(ex, null);
        }

        public static void Log(Exception ex, Uri url)
        {
            if (String.IsNullOrEmpty(LogFile) || ex == null)
                return;

            lock (syncRoot)
            {
                try
                {
                    File.AppendAllText(LogFile, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}{3}{2}", DateTime.Now, url == null ? String.Empty : url + " ", Environment.NewLine, ex));
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
