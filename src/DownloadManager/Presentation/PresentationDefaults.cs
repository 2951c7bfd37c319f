/*
 * Holds the choices the download pages offer: status filters, time periods and notification kinds.
 * Every member except None carries an EnumName attribute with a string-table key.
 */
using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Presentation
{
    /// <summary>
    /// The download statuses the navigation pane filters by.
    /// </summary>
    public enum FilterStatus
    {
        [EnumName("FilterStatus.All")]
        All,
        [EnumName("FilterStatus.Default")]
        Default,
        [EnumName("FilterStatus.Started")]
        Started,
        [EnumName("FilterStatus.Paused")]
        Paused,
        [EnumName("FilterStatus.Finished")]
        Finished,
        [EnumName("FilterStatus.Failed")]
        Failed,
        [EnumName("FilterStatus.Aborted")]
        Aborted
    }

    /// <summary>
    /// The period in which a download was added or completed.
    /// </summary>
    public enum TimePeriod
    {
        [EnumName("TimePeriod.All")]
        All,
        [EnumName("TimePeriod.Today")]
        Today,
        [EnumName("TimePeriod.Yesterday")]
        Yesterday,
        [EnumName("TimePeriod.LastWeek")]
        LastWeek,
        [EnumName("TimePeriod.LastMonth")]
        LastMonth
    }

    /// <summary>
    /// The values are powers of two so notifications combine. For example, DownloadAdded |
    /// DownloadCompleted is 5, and None (0) means no notification and carries no EnumName.
    /// </summary>
    [Flags]
    public enum Notifications
    {
        None = 0,
        [EnumName("Notifications.DownloadAdded")]
        DownloadAdded = 1,
        [EnumName("Notifications.ManyDownloadAdded")]
        ManyDownloadAdded = 2,
        [EnumName("Notifications.DownloadCompleted")]
        DownloadCompleted = 4,
        [EnumName("Notifications.DownloadFailed")]
        DownloadFailed = 8
    }
}
