/*
 * Holds queue-wide download settings: what to do with an existing file or a stopped download's
 * file, a shared speed limit, the size up to which a file uses one connection, the certificate
 * errors chosen through FailOnCertificateErrors, and a queue definition file path. The enums carry
 * numbers directly, TrafficUsage in bytes per second and CertificateErrors in SslPolicyErrors
 * bits.
 */
using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Configuration
{
    [Options(ShortName = "QueueManagerOptions.ShortName", LongName = "QueueManagerOptions.LongName", Category = "QueueManagerOptions.Category")]
    public sealed class QueueManagerOptions : Options
    {
        public QueueManagerOptions()
        {
            // No certificate error is selected by default. TrafficUsage is not set, so it keeps 0,
            // which is Unlimited.
            FailOnCertificateErrors = CertificateErrors.None;
            RemoveFile = RemoveFileCondition.AbortedOnly;
            ExistingFileAction = ExistingFileAction.Autogenerate;
            // 262144 bytes is 256 KiB (256 × 1024).
            AccelerateFileSize = 262144;
        }

        [Editor("QueueManagerOptions.ExistingFileAction")]
        public ExistingFileAction ExistingFileAction { get; set; }

        [Editor("QueueManagerOptions.RemoveFile")]
        public RemoveFileCondition RemoveFile { get; set; }

        [Editor("QueueManagerOptions.TrafficUsage")]
        public TrafficUsage TrafficUsage { get; set; }

        /// <summary>
        /// Files up to this many bytes are fetched over one connection.
        /// </summary>
        [Editor("QueueManagerOptions.AccelerateFileSize")]
        public long AccelerateFileSize { get; set; }

        [Editor("QueueManagerOptions.FailOnCertificateErrors", Editor = PropertyEditor.FlagsEditor, ColSpan = true, Height = 70)]
        public CertificateErrors FailOnCertificateErrors { get; set; }

        [Editor("QueueManagerOptions.QueueDefinitionPath", Editor = PropertyEditor.FilePicker, ColSpan = true)]
        public string QueueDefinitionPath { get; set; }
    }

    /// <summary>
    /// The values are those of System.Net.Security.SslPolicyErrors.
    /// </summary>
    [Flags]
    public enum CertificateErrors
    {
        /// <summary>
        /// None is the empty set of bits. Flags combine, for example 2 | 4 = 6, which means name
        /// mismatch plus chain errors.
        /// </summary>
        None = 0,
        [EnumName("CertificateErrors.RemoteCertificateNotAvailable")]
        RemoteCertificateNotAvailable = 1,
        [EnumName("CertificateErrors.RemoteCertificateNameMismatch")]
        RemoteCertificateNameMismatch = 2,
        [EnumName("CertificateErrors.RemoteCertificateChainErrors")]
        RemoteCertificateChainErrors = 4
    }

    /// <summary>
    /// What a download does when its file already exists.
    /// </summary>
    public enum ExistingFileAction
    {
        [EnumName("ExistingFileAction.StopDownload")]
        StopDownload,
        [EnumName("ExistingFileAction.Autogenerate")]
        Autogenerate,
        [EnumName("ExistingFileAction.Overwrite")]
        Overwrite,
        [EnumName("ExistingFileAction.ShowSelectDialog")]
        ShowSelectDialog
    }

    /// <summary>
    /// When a stopped download's file is deleted.
    /// </summary>
    public enum RemoveFileCondition
    {
        /// <summary>
        /// FailedAborted is 0, the enum's default value, but the constructor chooses AbortedOnly
        /// (1).
        /// </summary>
        [EnumName("RemoveFileCondition.FailedAborted")]
        FailedAborted = 0,
        [EnumName("RemoveFileCondition.AbortedOnly")]
        AbortedOnly,
        [EnumName("RemoveFileCondition.FailedOnly")]
        FailedOnly,
        [EnumName("RemoveFileCondition.Never")]
        Never
    }

    /// <summary>
    /// The bytes per second all downloads share; Unlimited and Extreme set no limit.
    /// </summary>
    public enum TrafficUsage
    {
        [EnumName("TrafficUsage.Unlimited")]
        Unlimited = 0,
        /// <summary>
        /// Low is 131072 B/s = 128 KiB/s, Medium is 524288 B/s = 512 KiB/s, and High is 2097152 B/s
        /// = 2 MiB/s.
        /// </summary>
        [EnumName("TrafficUsage.Low")]
        Low = 131072,
        [EnumName("TrafficUsage.Medium")]
        Medium = 524288,
        [EnumName("TrafficUsage.High")]
        High = 2097152,
        [EnumName("TrafficUsage.Extreme")]
        Extreme = int.MaxValue
    }
}
