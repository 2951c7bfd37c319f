using System;
using System.Collections.Generic;
using System.Linq;
using AldaVio.Configuration.ComponentModel;
using AldaVio.DownloadManager.FileSystem;

namespace AldaVio.DownloadManager.Network.ObjectModel
{
    /// <summary>
    /// The resumable state of a download: its file and the segments read so far.
    /// </summary>
    public class DownloadState
    {
        public DownloadState()
        {
            Segments = new List<Segment>();
        }

        public DownloadStatus PreviousStatus { get; set; }
        public long ContentLength { get; set; }
        public DateTime StartTime { get; set; }
        public bool ResumeMode { get; set; }
        public string FileLocation { get; set; }
        public int ErrorCount { get; set; }

        /// <summary>
        /// The sum of the bytes read into every segment.
        /// </summary>
        [SaveRule(Ignore = true)]
        public long BytesRead
        {
            get { lock (Segments) return Segments.Sum(s => s.Read); }
        }

        [SaveRule(Ignore = true)]
        public IVirtualFile File { get; set; }

        [SaveRule(Rule = SaveRule.Collection, ChildType = typeof(Segment))]
        public List<Segment> Segments { get; set; }

        /// <summary>
        /// Closes the file, deleting it when dropFile is set; a download that cannot be resumed
        /// (nonRecovery) loses its segments too.
        /// </summary>
        public void Close(bool nonRecovery, bool dropFile)
        {
            if (File != null)
            {
                IVirtualFile file = File;
                File = null;
                file.Dispose();
                if (dropFile)
                    file.FileSystem.DeleteFile(file.Qualifier);
            }

            if (nonRecovery)
            {
                lock (Segments)
                    Segments.Clear();
                ResumeMode = false;
            }
        }
    }

    public class Segment
    {
        public Segment()
        {
        }

        public Segment(int id, long offset, long length)
        {
            Id = id;
            Offset = offset;
            Length = length;
        }

        public int Id { get; set; }
        public long Offset { get; set; }
        public long Length { get; set; }
        public long Read { get; set; }
    }
}
