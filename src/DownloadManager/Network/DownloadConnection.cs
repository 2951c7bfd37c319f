/*
 * Downloads one segment of a file by reading its response stream in sections and writing each
 * section into the shared file at the segment's offset. Start gets the stream from a subclass and
 * hands ProcessSection to AsParallel. Each read is passed to ProcessReadResult, which writes the
 * data, waits according to priority and traffic budget, and then calls ProcessSection again. Stop
 * only raises a volatile flag, and the next SafeExecute call acts on it. A segment ends either
 * through FinilizeConnection, which raises Finished, or through Fail, which raises ErrorOccured;
 * both dispose the stream and response first.
 */
#region Using Directives

using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Logging;
using AldaVio.Startup.ExceptionHandling;

#endregion

namespace AldaVio.DownloadManager.Network
{
    public abstract class DownloadConnection: DownloadTask, IDownloadConnection
    {
        #region Public Properties

        /// <summary>
        /// Upper bound on one read; a fresh buffer of this size or smaller is allocated on every
        /// pass, and subclasses may override it.
        /// </summary>
        protected virtual int SectionSize
        {
            get { return SECTION_SIZE; }
        }

        /// <summary>
        /// Set at the start of every section, so the elapsed time measured after a write covers
        /// both that section's read and its write.
        /// </summary>
        public DateTime TimeStamp { get; private set; }
        protected IDownloadResponse Response { get; set; }
        protected Stream ResponseStream { get; set; }

        public bool Complete { get; private set; }
        public bool Active { get; private set; }
        public Segment Segment { get; private set; }

        #endregion

        #region Private Fields

        private const int SECTION_SIZE = 100000;
        /// <summary>
        /// Volatile because Stop runs on a different thread from the read loop; it is checked only
        /// inside SafeExecute, so a stop takes effect at the next read or write.
        /// </summary>
        private volatile bool terminating = false;

        #endregion

        #region Public Methods

        protected DownloadConnection(IDownloadProcess process): base(process)
        {}

        /// <summary>
        /// Releases the stream and response if Dispose was never called.
        /// </summary>
        ~DownloadConnection()
        {
            Close();
        }

        public virtual void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A failure while closing the stream is logged and not rethrown, so the response is still
        /// disposed; nulling both fields makes repeated calls harmless.
        /// </summary>
        protected void Close()
        {
            if (ResponseStream != null)
            {
                try
                {
                    ResponseStream.Close();
                }
                catch (Exception ex)
                {
                    ExceptionManager.Log(ex, (Process != null) ? Process.Properties.Url : null);
                }
                ResponseStream = null;
            }
            if (Response != null)
            {
                Response.Dispose();
                Response = null;
            }
        }

        public virtual void Initialize(Segment segment)
        {
            Segment = segment;
        }

        /// <summary>
        /// Active and terminating are reset so that a stopped connection can be started again; the
        /// stream is obtained before AnalyzeResponse so overrides can inspect it.
        /// </summary>
        public virtual void Start(IDownloadResponse response)
        {
            Active = true;
            terminating = false;

            ResponseStream = ObtainResponseStream(response);
            AnalyzeResponse(response);

            if (ResponseStream == null)
                throw new NotSupportedException();

            AsParallel(ProcessSection);
        }

        protected virtual void AnalyzeResponse(IDownloadResponse response)
        {
            // Default behavior: no actions
        }

        /// <summary>
        /// Only flags the request; Active stays true until the next SafeExecute call runs
        /// InternalStop.
        /// </summary>
        public virtual void Stop()
        {
            terminating = true;
        }

        /// <summary>
        /// The null check is repeated under SyncRoot because SafeExecute's error path can close the
        /// same stream concurrently. Neither Finished nor ErrorOccured is raised.
        /// </summary>
        protected virtual void InternalStop()
        {
            if (ResponseStream != null)
            {
                lock (SyncRoot)
                {
                    if (ResponseStream != null)
                    {
                        ResponseStream.Close();
                        ResponseStream = null;
                    }
                }
            }
            Active = false;
        }

        #endregion

        #region Events

        public event EventHandler Finished;
        protected virtual void OnFinished()
        {
            var handler = Finished;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler<ConnectionErrorEventArgs> ErrorOccured;
        protected virtual void OnErrorOccured(ConnectionErrorEventArgs e)
        {
            var handler = ErrorOccured;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Section Processing

        protected virtual void ProcessSection()
        {
            if (!Active)
                return;

            TimeStamp = DateTime.Now;

            // Each pass reads at most SectionSize bytes, or whatever remains of the segment if
            // that is less. A negative remainder means the segment has been over-read, so the
            // connection is finished instead.
            long sectionLength = (Segment.Length - Segment.Read) > SectionSize ? SectionSize : (Segment.Length - Segment.Read);
            if (sectionLength < 0)
            {
                FinilizeConnection();
                return;
            }

            // A zero remainder gives an empty buffer, so the read returns 0 and ProcessReadResult
            // finalizes the connection.
            var buffer = new byte[sectionLength];
            if (AnalyzeSection(buffer))
            {
                int read = 0;
                // Read failures are reported as non-critical; when a stop is pending, this returns
                // false after InternalStop without raising any event.
                if (!SafeExecute(() => read = ReadStream(buffer, 0, buffer.Length), false))
                {
                    return;
                }

                AsParallel(() => ProcessReadResult(read, buffer));
            }
        }
        
        protected virtual bool AnalyzeSection(byte[] buffer)
        {
            return true;
        }

        /// <summary>
        /// A null ConnectionInformation is taken to mean the process is shutting down, so the
        /// connection stops quietly.
        /// </summary>
        protected virtual void ProcessReadResult(int read, byte[] buffer)
        {
            // Catch crossthreaded shutdown
            if (Process.ConnectionInformation == null)
            {
                InternalStop();
                return;
            }

            // Zero bytes is treated as segment completion even if Segment.Read is below Length;
            // ReadStream also returns 0 when the stream is gone or unreadable.
            if (read == 0)
            {
                FinilizeConnection();
                return;
            }

            int waitSpan = 0;
            if (AnalyzeReadResult(read))
            {
                // Save only data that was read
                if (read > 0)
                {
                    // The absolute file position is Offset plus bytes already read, so
                    // Segment.Read must only advance after the write. Write failures are reported
                    // as critical.
                    if (!SafeExecute(() => State.File.Write(buffer, read, Segment.Offset + Segment.Read), true))
                    {
                        return;
                    }

                    var span = DateTime.Now - TimeStamp;
                    waitSpan = CorrectPriority(span) + CorrectTrafficUsage(span, read);

                    Segment.Read += read;
                    Process.Indicator.ReportStep(State.BytesRead, read);
                }

                // Exact equality ends the segment; an over-read shows up on the next pass as a
                // negative remainder.
                if (Segment.Read == Segment.Length)
                {
                    FinilizeConnection();
                    return;
                }

                // For traffic usage, take a brake
                Thread.Sleep(waitSpan);

                ProcessSection();
            }
        }

        protected virtual bool AnalyzeReadResult(int read)
        {
            return true;
        }

        #endregion

        #region Thread Safety and Error Handling

        /// <summary>
        /// Returns true only when the callback ran without throwing. If it throws while the
        /// connection is active, the stream is closed under SyncRoot and Fail reports the error.
        /// Once inactive, exceptions are swallowed and only false is returned.
        /// </summary>
        protected virtual bool SafeExecute(MethodInvoker callBack, bool critical)
        {
            try
            {
                if (terminating)
                {
                    InternalStop();
                    return false;
                }

                callBack();
                return true;
            }
            catch (Exception ex)
            {
                if (Active)
                {
                    if (ResponseStream != null)
                    {
                        lock (SyncRoot)
                        {
                            if (ResponseStream != null)
                            {
                                try
                                {
                                    ResponseStream.Close();
                                }
                                catch (WebException exp)
                                {
                                    ExceptionManager.Log(exp, Properties.Url);
                                }
                                ResponseStream = null;
                            }
                        }
                    }

                    Fail(ex, critical);
                }
                return false;
            }
        }

        #endregion

        #region Process Timining

        /// <summary>
        /// A zero or Extreme setting means no limit, and zero active downloads also skips
        /// throttling. No wait is applied before the first section has set TimeStamp.
        /// </summary>
        protected virtual int CorrectTrafficUsage(TimeSpan waitSpan, int read)
        {
            var trafficUsage = Config.Query<QueueManagerOptions>().TrafficUsage;
            var activeDownloads = QueueManager.Instance.Statistics.ActiveDownloadsAll;

            if (activeDownloads != 0 && trafficUsage != 0 && trafficUsage != TrafficUsage.Extreme)
            {
                if (TimeStamp != default(DateTime))
                {
                    // With TrafficUsage taken as bytes per second: budget 2,000,000 split over 2
                    // downloads is 1000 bytes per millisecond, so a 100000-byte read earns 100 ms,
                    // minus the 40 ms the read already took, leaving a 60 ms wait.
                    var nextRead = (int)(read * 1000L * activeDownloads / (int)trafficUsage) - (int)waitSpan.TotalMilliseconds;
                    return (nextRead > 0) ? nextRead : 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Example with 40 ms elapsed, one high-priority and two normal-priority downloads active:
        /// Low gives factor 5, so 1·5·2·40 + 2·5·40 = 800 ms. Normal gives factor 2 and drops the
        /// normal-priority term, so 160 ms. High gives factor 0, so 0 ms. An elapsed time of 0 ms
        /// or less counts as 1 ms.
        /// </summary>
        protected virtual int CorrectPriority(TimeSpan waitSpan)
        {
            int intWaitSpan = ((int)waitSpan.TotalMilliseconds > 0) ? (int)waitSpan.TotalMilliseconds : 1;
            int waitFactor = (Properties.GeneralOptions.Priority == DownloadPriority.Low) ? 5 :
                (Properties.GeneralOptions.Priority == DownloadPriority.Normal) ? 2 : 0;

            int waitTime = QueueManager.Instance.Statistics.ActiveDownloadsHighPriority * waitFactor * 2 * intWaitSpan +
                QueueManager.Instance.Statistics.ActiveDownloadsNormalPriority * waitFactor * intWaitSpan * ((Properties.GeneralOptions.Priority == DownloadPriority.Normal) ? 0 : 1);
            return (waitTime > 0) ? waitTime : 0;
        }

        #endregion

        #region Finilization

        /// <summary>
        /// Resources are released before the log entry and Finished, and Complete is set before
        /// listeners run so they see the final state.
        /// </summary>
        protected virtual void FinilizeConnection()
        {
            Dispose();

            Process.Log.AddEntry(LogEntryType.Success, "Downloads.SegmentDownloaded",
                Segment.Id, Segment.Offset, Segment.Offset + Segment.Length);

            Complete = true;
            Active = false;
            OnFinished();
        }

        /// <summary>
        /// Complete stays false, so listeners can tell a failed segment from a finished one.
        /// </summary>
        protected virtual void Fail(Exception ex, bool critical)
        {
            Dispose();

            Active = false;
            OnErrorOccured(new ConnectionErrorEventArgs(ex, critical));
        }

        #endregion
        
        #region Protected/Private Methods

        /// <summary>
        /// Reads through a local copy because InternalStop or SafeExecute may null the field from
        /// another thread.
        /// </summary>
        private int ReadStream(byte[] buffer, int offset, int length)
        {
            var stream = ResponseStream;
            if ((stream == null) || !stream.CanRead) return 0;

            return stream.Read(buffer, offset, length);
        }

        protected abstract Stream ObtainResponseStream(IDownloadResponse response);

        #endregion
    }
}
