using System.IO;

namespace AldaVio.Logging
{
    public interface ILog
    {
        /// <summary>
        /// An active log shows its entries in the grid.
        /// </summary>
        bool Active { get; set; }

        /// <summary>
        /// A closed log keeps its entries without touching the grid.
        /// </summary>
        bool Closed { get; set; }

        void AddEntries(params LogEntry[] entries);
        void AddEntry(LogEntry entry);
        void AddEntry(LogEntryType type, string message, params object[] args);
        void Clear();
        void Copy();
        void CopyAll();
        void Save(LogSaveType type, FileInfo file);
        void ScrollToEnd();
    }

    public enum LogEntryType
    {
        Information,
        Success,
        Warning,
        Error,
        Important,
        Verbose
    }

    public enum LogSaveType
    {
        TabDelimited,
        CommaDelimited,
        Html
    }

    /// <summary>
    /// Called with a null row and finish false for the header, once per row, and with a null row
    /// and finish true for the footer.
    /// </summary>
    internal delegate void WriteCallBack(System.Windows.Forms.DataGridViewRow row, System.Text.StringBuilder sb, bool finish);
}
