/*
 * Carries one log record: its type, its message and an optional header that GridLog shows as the
 * entry's first line.
 */
using System;

namespace AldaVio.Logging
{
    public struct LogEntry
    {
        public LogEntry(LogEntryType type, string message) : this (type, message, string.Empty)
        {

        }

        /// <summary>
        /// this() lets the struct's auto-properties be assigned inside the constructor.
        /// </summary>
        public LogEntry(LogEntryType type, string message, string header) : this()
        {
            Type = type;
            Message = message;
            Header = header;
        }

        public static readonly LogEntry Empty;

        public LogEntryType Type { get; private set; }
        public string Message { get; set; }
        public string Header { get; set; }
    }
}
