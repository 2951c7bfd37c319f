/*
 * Holds the active-downloads window settings: three switches and a position-save mode, each with
 * an Editor attribute. Top and Left carry no Editor attribute.
 */
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Configuration
{
    [Options(ShortName = "ActiveDownloadsOptions.ShortName", LongName = "ActiveDownloadsOptions.LongName", Category = "ActiveDownloadsOptions.Category")]
    public sealed class ActiveDownloadsOptions : Options
    {
        public ActiveDownloadsOptions()
        {
            // The chained assignment turns on AutoShowHide and TopMost. Transparent keeps false,
            // and the window position is saved by default.
            AutoShowHide = TopMost = true;
            WindowPositionSave = WindowPositionSaveOption.Save;
        }

        [Editor("ActiveDownloadsOptions.AutoShowHide")]
        public bool AutoShowHide { get; set; }

        [Editor("ActiveDownloadsOptions.Transparent")]
        public bool Transparent { get; set; }

        [Editor("ActiveDownloadsOptions.TopMost")]
        public bool TopMost { get; set; }

        [Editor("ActiveDownloadsOptions.WindowPositionSave")]
        public WindowPositionSaveOption WindowPositionSave { get; set; }

        public int Top { get; set; }
        public int Left { get; set; }
    }
}
