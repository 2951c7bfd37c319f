using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// The kind of a downloaded file, by its extension; All is the filter that keeps every kind.
    /// </summary>
    public enum FileType
    {
        [EnumName("FileType.All")]
        All,
        [EnumName("FileType.Video")]
        Video,
        [EnumName("FileType.Audio")]
        Audio,
        [EnumName("FileType.Image")]
        Image,
        [EnumName("FileType.Document")]
        Document,
        [EnumName("FileType.Archive")]
        Archive,
        [EnumName("FileType.Program")]
        Program,
        [EnumName("FileType.Misc")]
        Misc
    }
}
