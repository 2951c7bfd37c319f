/*
 * Wraps an ILog with one method per entry type. Each method passes its text on as a resource key
 * with ResourcePrefix in front, and the args format the looked-up string.
 */
using AldaVio.Core;
namespace AldaVio.Logging
{
    public sealed class LogHelper
    {
        public LogHelper(ILog log)
        {
            Log = log;
        }

        public void ReportSuccess(string info, params object[] args)
        {
            Log.AddEntry(LogEntryType.Success, GetKey(info), args);
        }

        public void ReportWarning(string info, params object[] args)
        {
            Log.AddEntry(LogEntryType.Warning, GetKey(info), args);
        }

        public void ReportImportant(string info, params object[] args)
        {
            Log.AddEntry(LogEntryType.Important, GetKey(info), args);
        }

        public void ReportInfo(string info, params object[] args)
        {
            Log.AddEntry(LogEntryType.Information, GetKey(info), args);
        }

        public void ReportVerbose(string info, params object[] args)
        {
            Log.AddEntry(LogEntryType.Verbose, GetKey(info), args);
        }

        public void ReportError(string error, params object[] args)
        {
            Log.AddEntry(LogEntryType.Error, GetKey(error), args);
        }

        private string GetKey(string key)
        {
            // With prefix "Download", ReportError("Failed") logs the key "Download.Failed". A null
            // or empty prefix leaves the key as given.
            if (!string.IsNullOrEmpty(ResourcePrefix))
                return ResourcePrefix + '.' + key;
            return key;
        }

        /// <summary>
        /// Set by the constructor; every Report method writes to this log.
        /// </summary>
        public ILog Log { get; private set; }
        public string ResourcePrefix { get; set; }
    }
}
