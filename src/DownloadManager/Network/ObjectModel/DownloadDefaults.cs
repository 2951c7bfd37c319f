/*
 * Declares the enums a download uses for its status, priority, progress attributes, adapter
 * results and proxy choice; EnumName attaches a name key to each value.
 */
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// DownloadState.PreviousStatus keeps one of these values.
    /// </summary>
    public enum DownloadStatus
    {
        [EnumName("DownloadStatus.Default")]
        Default,
        [EnumName("DownloadStatus.Started")]
        Started,
        [EnumName("DownloadStatus.Paused")]
        Paused,
        [EnumName("DownloadStatus.Finished")]
        Finished,
        [EnumName("DownloadStatus.Failed")]
        Failed,
        [EnumName("DownloadStatus.Aborted")]
        Aborted
    }

    public enum DownloadPriority
    {
        [EnumName("DownloadPriority.Low")]
        Low,
        [EnumName("DownloadPriority.Normal")]
        Normal,
        [EnumName("DownloadPriority.High")]
        High
    }

    /// <summary>
    /// What a download reports to its progress indicator through ChangeAttribute.
    /// </summary>
    public enum ProgressAttribute
    {
        Status,
        Priority,
        DownloadDisplay,
        Connections
    }

    /// <summary>
    /// This is what an adapter's analysis or negotiation returns; DefaultAdapter returns Default
    /// from both.
    /// </summary>
    public enum AdapterResult
    {
        Default,
        Success,
        Failed
    }

    public enum ProxyType
    {
        [EnumName("ProxyType.None")]
        None,
        [EnumName("ProxyType.Default")]
        Default,
        [EnumName("ProxyType.System")]
        System,
        [EnumName("ProxyType.Custom")]
        Custom
    }
}
