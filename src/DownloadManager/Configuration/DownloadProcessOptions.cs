/*
 * Holds a download's general settings and raises PriorityChanged or MaximumConnectionsChanged only
 * when Priority or MaximumDownloadConnections is set to a different value. The four enums below
 * carry their quantities directly in their numbers: connection counts, error counts and
 * milliseconds. A cast to int therefore gives the amount without a lookup.
 */
using System;
using System.IO;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.DownloadManager.Network.ObjectModel;

namespace AldaVio.DownloadManager.Configuration
{
    /// <summary>
    /// The general options of a download; each download and host holds its own copy.
    /// </summary>
    [Options(ShortName = "DownloadProcessOptions.ShortName", LongName = "DownloadProcessOptions.LongName", Category = "DownloadProcessOptions.Category")]
    public class DownloadProcessOptions : Options
    {
        /// <summary>
        /// Backing fields let the two setters compare the old value with the new one before
        /// deciding whether to raise an event.
        /// </summary>
        private DownloadPriority priority;
        private MaximumDownloadConnections maximumDownloadConnections;

        public DownloadProcessOptions()
        {
            // The constructor sets the fields rather than the properties, so it skips the change
            // checks; no handler can be attached yet anyway.
            priority = DownloadPriority.Normal;
            maximumDownloadConnections = MaximumDownloadConnections.Connections5;
            ErrorLimit = ErrorLimit.Errors10;
            Timeout = Timeout.Sec30;
            RetryTime = RetryTime.Sec5;
            // The default folder is a Downloads subfolder of the directory
            // Config.GetDefaultDirectory returns. Path.Combine inserts the separator.
            DownloadPath = Path.Combine(Config.GetDefaultDirectory().FullName, "Downloads");
        }

        [Editor("DownloadProcessOptions.DownloadPath", Editor = PropertyEditor.FolderPicker, ColSpan = true)]
        public string DownloadPath { get; set; }

        [Editor("DownloadProcessOptions.Priority")]
        public DownloadPriority Priority
        {
            get { return priority; }
            set
            {
                // The comparison is made before assigning, so writing back an unchanged value,
                // such as Normal over Normal, raises nothing.
                bool changed = priority != value;
                // The field is updated before the event fires, so handlers that read Priority see
                // the new value.
                priority = value;
                if (changed && PriorityChanged != null)
                    PriorityChanged(this, EventArgs.Empty);
            }
        }

        [Editor("DownloadProcessOptions.MaximumDownloadConnections")]
        public MaximumDownloadConnections MaximumDownloadConnections
        {
            get { return maximumDownloadConnections; }
            set
            {
                // Example: going from Connections5 to Connections8 raises
                // MaximumConnectionsChanged once, after the field already holds 8. Setting
                // Connections8 again raises nothing.
                bool changed = maximumDownloadConnections != value;
                maximumDownloadConnections = value;
                if (changed && MaximumConnectionsChanged != null)
                    MaximumConnectionsChanged(this, EventArgs.Empty);
            }
        }

        [Editor("DownloadProcessOptions.ErrorLimit")]
        public ErrorLimit ErrorLimit { get; set; }

        [Editor("DownloadProcessOptions.Timeout")]
        public Timeout Timeout { get; set; }

        [Editor("DownloadProcessOptions.RetryTime")]
        public RetryTime RetryTime { get; set; }

        [Editor("DownloadProcessOptions.DownloadTag", Description = "DownloadProcessOptions.DownloadTagDescription", ColSpan = true)]
        public string DownloadTag { get; set; }

        public event EventHandler PriorityChanged;
        public event EventHandler MaximumConnectionsChanged;
    }

    /// <summary>
    /// The value is the number of connections.
    /// </summary>
    public enum MaximumDownloadConnections
    {
        [EnumName("MaximumDownloadConnections.Connections1")]
        Connections1 = 1,
        [EnumName("MaximumDownloadConnections.Connections2")]
        Connections2 = 2,
        [EnumName("MaximumDownloadConnections.Connections3")]
        Connections3 = 3,
        /// <summary>
        /// Connections5 is the constructor's default. Only these six counts can be chosen.
        /// </summary>
        [EnumName("MaximumDownloadConnections.Connections5")]
        Connections5 = 5,
        [EnumName("MaximumDownloadConnections.Connections8")]
        Connections8 = 8,
        [EnumName("MaximumDownloadConnections.Connections10")]
        Connections10 = 10
    }

    /// <summary>
    /// The value is the number of errors that fails a download.
    /// </summary>
    public enum ErrorLimit
    {
        [EnumName("ErrorLimit.Errors1")]
        Errors1 = 1,
        [EnumName("ErrorLimit.Errors5")]
        Errors5 = 5,
        [EnumName("ErrorLimit.Errors10")]
        Errors10 = 10,
        [EnumName("ErrorLimit.Errors50")]
        Errors50 = 50,
        /// <summary>
        /// Unlimited is int.MaxValue, the largest int, rather than a special value such as zero, so
        /// no int error count can exceed it.
        /// </summary>
        [EnumName("ErrorLimit.Unlimited")]
        Unlimited = int.MaxValue
    }

    /// <summary>
    /// The value is in milliseconds.
    /// </summary>
    public enum Timeout
    {
        /// <summary>
        /// Example: Sec30 is 30000 ms and is the constructor's default; Sec120 is 120000 ms, two
        /// minutes.
        /// </summary>
        [EnumName("Timeout.Sec10")]
        Sec10 = 10000,
        [EnumName("Timeout.Sec30")]
        Sec30 = 30000,
        [EnumName("Timeout.Sec60")]
        Sec60 = 60000,
        [EnumName("Timeout.Sec120")]
        Sec120 = 120000
    }

    /// <summary>
    /// The wait before a failed segment is tried again, in milliseconds.
    /// </summary>
    public enum RetryTime
    {
        [EnumName("RetryTime.Sec1")]
        Sec1 = 1000,
        /// <summary>
        /// Sec5, 5000 ms, is the constructor's default wait.
        /// </summary>
        [EnumName("RetryTime.Sec5")]
        Sec5 = 5000,
        [EnumName("RetryTime.Sec10")]
        Sec10 = 10000,
        [EnumName("RetryTime.Sec30")]
        Sec30 = 30000
    }
}
