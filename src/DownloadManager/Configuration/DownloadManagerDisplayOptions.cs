/*
 * Holds how the download list looks: four settings with Editor attributes, and four filter
 * properties (status, file type, time and tag) that have none. The QueueScroll enum fixes its
 * stored numbers explicitly.
 */
using AldaVio.Configuration.ComponentModel;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Presentation;

namespace AldaVio.DownloadManager.Configuration
{
    [Options(ShortName = "DownloadManagerDisplayOptions.ShortName", LongName = "DownloadManagerDisplayOptions.LongName", Category = "DownloadManagerDisplayOptions.Category")]
    public class DownloadManagerDisplayOptions : Options
    {
        public DownloadManagerDisplayOptions()
        {
            // Both icons start shown, the grid scrolls to every added download, and
            // SystemStyleProgress stays false.
            DisplayPriorityIcon = DisplaySpeedChangeIcon = true;
            QueueScroll = QueueScroll.Always;
        }

        [Editor("DownloadManagerDisplayOptions.DisplayPriorityIcon")]
        public bool DisplayPriorityIcon { get; set; }

        [Editor("DownloadManagerDisplayOptions.DisplaySpeedChangeIcon")]
        public bool DisplaySpeedChangeIcon { get; set; }

        [Editor("DownloadManagerDisplayOptions.SystemStyleProgress")]
        public bool SystemStyleProgress { get; set; }

        [Editor("DownloadManagerDisplayOptions.QueueScroll")]
        public QueueScroll QueueScroll { get; set; }

        public FilterStatus FilterStatus { get; set; }
        public FileType FilterFileType { get; set; }
        public TimePeriod FilterTime { get; set; }
        public string FilterTag { get; set; }
    }

    /// <summary>
    /// Whether the download grid scrolls to downloads added to it.
    /// </summary>
    public enum QueueScroll
    {
        /// <summary>
        /// The explicit 0 and 1 keep each stored number tied to its meaning even if the members are
        /// reordered.
        /// </summary>
        [EnumName("QueueScroll.Never")]
        Never = 0,
        [EnumName("QueueScroll.Always")]
        Always = 1
    }
}
