using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.Logging.Configuration
{
    /// <summary>
    /// Always, the zero value, scrolls to each new entry like WhenEntryAdded and also when a page
    /// opens its log.
    /// </summary>
    public enum LogScroll
    {
        [EnumName("LogScroll.Always")]
        Always,
        [EnumName("LogScroll.WhenEntryAdded")]
        WhenEntryAdded,
        [EnumName("LogScroll.Never")]
        Never
    }

    public enum LoggingMode
    {
        [EnumName("LoggingMode.Normal")]
        Normal,
        [EnumName("LoggingMode.Verbose")]
        Verbose,
        [EnumName("LoggingMode.System")]
        System
    }

    /// <summary>
    /// The value is the number of rows the log keeps.
    /// </summary>
    public enum MaxEntry
    {
        [EnumName("MaxEntry.Entry100")]
        Entry100 = 100,
        [EnumName("MaxEntry.Entry500")]
        Entry500 = 500,
        [EnumName("MaxEntry.Entry1000")]
        Entry1000 = 1000,
        [EnumName("MaxEntry.Entry5000")]
        Entry5000 = 5000
    }

    [Flags]
    public enum LogColumns
    {
        None = 0,
        [EnumName("LogColumns.Number")]
        Number = 1,
        [EnumName("LogColumns.Time")]
        Time = 2,
        [EnumName("LogColumns.Date")]
        Date = 4
    }
}
