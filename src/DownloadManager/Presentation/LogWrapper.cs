/*
 * Decorates another ILog so that, whenever the main form is not showing the download manager page,
 * each forwarded call runs with the inner log's Closed flag forced to true and then put back to
 * its earlier value. Every forwarding method uses the same try/finally sequence: record the old
 * flag, set it if it was false, forward the call, then restore the flag in finally. Setters for
 * Active and Closed pass through only while that page is current, while reads always pass through.
 * The page test reads global program state each time it is used.
 */
using System.IO;

using AldaVio.Logging;
using AldaVio.Startup;

namespace AldaVio.DownloadManager.Presentation
{
    internal sealed class LogWrapper : ILog
    {
        /// <summary>
        /// Inner log that receives every forwarded call; it is assigned once in the constructor and
        /// never replaced.
        /// </summary>
        private ILog log;

        #region Constructors

        public LogWrapper(ILog log)
        {
            this.log = log;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example off the download manager page: an open inner log gets Closed set to true,
        /// receives the entries, and then gets Closed = false back, even if the call throws; a log
        /// that was already closed stays closed.
        /// </summary>
        public void AddEntries(params LogEntry[] entries)
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    // The assignment captures the earlier flag, and the test skips the write when
                    // the flag is already true.
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.AddEntries(entries);
            }
            finally
            {
                // CorrectMode is read again here rather than cached, so the restore step depends
                // on the page shown at this moment.
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        /// <summary>
        /// Applies the same close, call and restore sequence as AddEntries to a single entry.
        /// </summary>
        public void AddEntry(LogEntry entry)
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.AddEntry(entry);
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        public void AddEntry(LogEntryType type, string message, params object[] args)
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.AddEntry(type, message, args);
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        /// <summary>
        /// Each remaining method repeats that sequence around one inner call.
        /// </summary>
        public void ScrollToEnd()
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.ScrollToEnd();
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        public void Clear()
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.Clear();
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        public void CopyAll()
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.CopyAll();
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        public void Copy()
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.Copy();
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        public void Save(LogSaveType type, FileInfo file)
        {
            var wasClosed = false;

            try
            {
                if (!CorrectMode)
                {
                    if (!(wasClosed = log.Closed))
                    {
                        log.Closed = true;
                    }
                }

                log.Save(type, file);
            }
            finally
            {
                if (!CorrectMode)
                {
                    log.Closed = wasClosed;
                }
            }
        }

        #endregion

        #region Properties

        public bool Active
        {
            get { return log.Active; }

            // Outside the download manager page the assignment is silently dropped, so the inner
            // log's Active value stays unchanged.
            set
            {
                if (CorrectMode)
                {
                    log.Active = value;
                }
            }
        }

        public bool Closed
        {
            get { return log.Closed; }

            // Uses the same gating as Active: off that page, this wrapper changes the inner flag
            // only through the save-and-restore in the methods above.
            set
            {
                if (CorrectMode)
                {
                    log.Closed = value;
                }
            }
        }

        internal bool CorrectMode
        {
            // True only when a page is shown and its PageType is DownloadManager; with no current
            // page it is false, so calls take the forced-closed path.
            get { return Program.Environment.MainForm.CurrentPage != null && Program.Environment.MainForm.CurrentPage.PageType == AldaVio.Workspace.ComponentModel.Page.DownloadManager; }
        }

        #endregion
    }
}
