using System;
using AldaVio.Logging;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    public interface IDownloadProcess
    {
        DownloadProperties Properties { get; set; }
        IConnectionInformation ConnectionInformation { get; }
        IProgressIndicator Indicator { get; }
        ILog Log { get; }
    }

    /// <summary>
    /// Shows a download's progress: its length and start, each step read, and its attributes.
    /// </summary>
    public interface IProgressIndicator
    {
        bool AutoRedraw { get; set; }
        void Initialize(long totalLength, DateTime startTime, object data);
        void ReportStep(long totalProgress, int currentProgress);
        void ChangeAttribute<T>(Enum attribute, T value);
    }
}
