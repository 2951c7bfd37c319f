using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.FtpManager.Configuration
{
    /// <summary>
    /// The optional columns of the explorer grid; the name always shows.
    /// </summary>
    [Flags]
    public enum ExplorerColumns
    {
        None = 0,
        [EnumName("ExplorerColumns.Type")]
        Type = 1,
        [EnumName("ExplorerColumns.FileSize")]
        FileSize = 2,
        [EnumName("ExplorerColumns.ChangeDate")]
        ChangeDate = 4
    }

    /// <summary>
    /// What the explorer does after the add-download dialog: show the download page, or only load it.
    /// </summary>
    public enum FtpDownloadAction
    {
        [EnumName("FtpDownloadAction.SwitchToManager")]
        SwitchToManager,
        [EnumName("FtpDownloadAction.Preload")]
        Preload
    }

    public enum HistorySaveRule
    {
        [EnumName("HistorySaveRule.All")]
        All,
        [EnumName("HistorySaveRule.OnlyDifferentLinks")]
        OnlyDifferentLinks,
        [EnumName("HistorySaveRule.OnlyDifferentDomains")]
        OnlyDifferentDomains
    }

    /// <summary>
    /// The value is the number of addresses the history keeps.
    /// </summary>
    public enum HistorySize
    {
        [EnumName("HistorySize.Size10")]
        Size10 = 10,
        [EnumName("HistorySize.Size50")]
        Size50 = 50,
        [EnumName("HistorySize.Size100")]
        Size100 = 100,
        [EnumName("HistorySize.Size500")]
        Size500 = 500
    }

    /// <summary>
    /// The value is the number of times a failed listing is tried again.
    /// </summary>
    public enum RetryMode
    {
        [EnumName("RetryMode.None")]
        None = 0,
        [EnumName("RetryMode.Retry1")]
        Retry1 = 1,
        [EnumName("RetryMode.Retry3")]
        Retry3 = 3,
        [EnumName("RetryMode.Retry5")]
        Retry5 = 5
    }
}
