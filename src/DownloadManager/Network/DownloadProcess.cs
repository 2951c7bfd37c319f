/*
 * Runs a single download from start to finish. Initialize ties the process to its properties, log,
 * progress indicator and file system, and must run before Start. Start resets the counters and
 * runs InitialStart in parallel. InitialStart picks an adapter, asks the server for connection
 * details, creates or reopens the target file and builds one connection per unfinished segment,
 * but opens none of them. Connections are then opened or closed one at a time through
 * AddConnection and DropConnection, which are gated by Busy. Connection events and Pause or Abort
 * all end in ChangeStatus, which records the status, cleans up and raises StatusChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using System.Net;

using AldaVio.Core.Network;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.FileSystem;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Presentation;
using AldaVio.Logging;
using AldaVio.Startup.ExceptionHandling;
using AldaVio.Workspace.ComponentModel;

namespace AldaVio.DownloadManager.Network
{
    /// <summary>
    /// AsParallel and Sleep are called unqualified below without being declared here, so they come
    /// from the Parallel base class.
    /// </summary>
    public sealed class DownloadProcess : Core.Runtime.Parallel, IDownloadProcess
    {
        public DownloadProcess()
        {
            // The list exists from construction on, so the MaximumConnections getter and Clean can
            // touch it before any segment has been built.
            Connections = new List<IDownloadConnection>();

            CertificateManager = new CertificateManager();
        }

        #region IDownloadProcess Members
        /// <summary>
        /// Status is restored from the persisted PreviousStatus, so a process rebuilt from saved
        /// state shows its last status before Start is ever called.
        /// </summary>
        public void Initialize(Guid key, DownloadProperties properties, ILog log, IProgressIndicator indicator, IVirtualFileSystem fileSystem)
        {
            FileSystem = fileSystem;

            Key = key;
            Properties = properties;
            Log = log;
            Logger = new LogHelper(Log) { ResourcePrefix = "Downloads" };
            Indicator = indicator;

            Status = properties.State.PreviousStatus;

            // This only runs for a partly downloaded file, with segments present and some bytes
            // already read, so the indicator shows the earlier progress instead of zero.
            if (properties.State.Segments.Count > 0 && properties.State.BytesRead > 0)
            {
                Indicator.Initialize(properties.State.ContentLength, Properties.State.StartTime, Properties);
                Indicator.ReportStep(properties.State.BytesRead, 0);
            }

            Indicator.ChangeAttribute<DownloadStatus>(ProgressAttribute.Status, Properties.State.PreviousStatus);
            Indicator.ChangeAttribute<DownloadPriority>(ProgressAttribute.Priority, Properties.GeneralOptions.Priority);

            // These handlers keep the indicator and the connection limit in step with later edits
            // to the options or the URL.
            Properties.GeneralOptions.PriorityChanged += (o, e) =>
                Indicator.ChangeAttribute<DownloadPriority>(ProgressAttribute.Priority, Properties.GeneralOptions.Priority);
            Properties.UrlChanged += (o, e) =>
                Indicator.ChangeAttribute<DownloadProperties>(ProgressAttribute.DownloadDisplay, Properties);
            Properties.GeneralOptions.MaximumConnectionsChanged += (o, e) =>
                MaximumConnections = (int)Properties.GeneralOptions.MaximumDownloadConnections;
        }

        /// <summary>
        /// DownloadStatus.Default has no case in ChangeStatus, so this only records the status,
        /// refreshes the indicator and raises StatusChanged, without any cleanup.
        /// </summary>
        public void Wait()
        {
            Indicator.AutoRedraw = true;
            ChangeStatus(DownloadStatus.Default);
        }

        public void Start()
        {
            Indicator.AutoRedraw = true;
            // Clearing the redirect makes the protocol lookup and requests of this run start from
            // Properties.Url again.
            Properties.RedirectUrl = null;

            CertificateManager.Subscribe(Log);

            // Busy blocks AddConnection and DropConnection until InitialStart clears it after the
            // connections are built.
            Busy = true;
            Log.Closed = false;

            if (Properties.State == null)
            {
                Properties.State = new DownloadState();
            }

            MaximumConnections = (int)Properties.GeneralOptions.MaximumDownloadConnections;
            // Segments that were fully read in an earlier run count as complete up front. For
            // example, with 5 segments of which 2 are done, Finished is reached after 3 more
            // Finished events.
            this.LastOpenedConnectionReport = this.ActiveConnectionsCount = this.CompleteConnectionsCount = 0;

            if (Properties.State != null && Properties.State.Segments != null)
            {
                foreach (var segment in Properties.State.Segments)
                {
                    if (segment.Length == segment.Read)
                    {
                        CompleteConnectionsCount++;
                    }
                }
            }

            // The status must be Started before the parallel call, because InitialStart returns at
            // once for any other status.
            ChangeStatus(DownloadStatus.Started);
            AsParallel(() => InitialStart(false));
        }

        public void Pause()
        {
            Indicator.AutoRedraw = true;
            Status = DownloadStatus.Paused;

            // Pause closes the state as recoverable and keeps the file, so a later Start can
            // resume from the saved segments.
            ChangeStatus(DownloadStatus.Paused);
        }

        public void Abort()
        {
            Indicator.AutoRedraw = true;
            Status = DownloadStatus.Aborted;

            ChangeStatus(DownloadStatus.Aborted);
        }

        /// <summary>
        /// The restart flag is true only for the recursive call after a server asks for a restart;
        /// in that case an existing adapter is kept and not obtained again.
        /// </summary>
        private void InitialStart(bool restart)
        {
            // A Pause or Abort that lands before this parallel task runs leaves nothing to do.
            if (Status != DownloadStatus.Started)
            {
                return;
            }

            if (Properties.State == null)
            {
                Properties.State = new DownloadState();
            }

            Properties.State.StartTime = DateTime.Now;

            if (!restart || Adapter == null)
            {
                Adapter = DownloadAdapterManager.ObtainAdapter(Properties.Adapter);
                Adapter.Initialize(this);
                DownloadAdapterAddin addin = DownloadAdapterManager.ObtainAdapterData(Properties.Adapter);

                Logger.ReportInfo("UsingAdapter", addin.Name);
            }

            // A redirect URL, when set, takes precedence over the original URL for protocol
            // detection.
            DownloadProtocol protocol = DownloadProtocolManager.IdentifyProtocol(Properties.RedirectUrl ?? Properties.Url);

            if (protocol == null)
            {
                Logger.ReportError("UknownProtocol");
                ChangeStatus(DownloadStatus.Failed);
                return;
            }

            IDownloadCreator creator = protocol.Provider.ObtainCreator();
            Logger.ReportInfo("MakeConnection", Properties.Url.Host);

            IServerConnection connection = creator.Create<IServerConnection>(this);
            // A null result means the server could not be reached.
            ConnectionInformation = connection.EstablishConnection();

            if (ConnectionInformation == null)
            {
                // A pause or abort while the server was asked again keeps its status.
                if (Status == DownloadStatus.Started)
                    ChangeStatus(DownloadStatus.Failed);
                return;
            }

            // Each restart request recurses with restart set to true. MaximumReconnect is reset to
            // 0 whenever the status becomes Started, so the counter climbs from 0 to 10 over ten
            // restarts, and an eleventh request fails the download.
            if (ConnectionInformation.NeedRestart)
            {
                if (MaximumReconnect < 10)
                {
                    MaximumReconnect++;

                    Logger.ReportImportant("RestartDownload", Properties.Url.Host);
                    InitialStart(true);
                    return;
                }

                ChangeStatus(DownloadStatus.Failed);
                return;
            }

            // The content length is stored before CreateFile, because the file is created with
            // that size unless the transfer is chunked.
            Properties.State.ContentLength = ConnectionInformation.ContentLength;
            Indicator.Initialize(ConnectionInformation.ContentLength, Properties.State.StartTime, Properties);

            Logger.ReportVerbose("PrepareSegments");

            // A failure CreateFile already handled, a pause or an abort keeps its status.
            if (!CreateFile())
            {
                if (Status == DownloadStatus.Started)
                    ChangeStatus(DownloadStatus.Failed);
                return;
            }

            // From here on, Connections holds one idle connection per unfinished segment. Clearing
            // Busy lets AddConnection start opening them.
            InitializeSegments();

            Logger.ReportVerbose("OpenConnections");

            Indicator.ChangeAttribute<bool>(ProgressAttribute.DownloadDisplay, false);
            Busy = false;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Every status change goes through this method. PreviousStatus is written to the state so
        /// that Initialize can restore it, and the queue options are read again on each call.
        /// </summary>
        private void ChangeStatus(DownloadStatus value)
        {
            this.Status = value;

            this.Properties.State.PreviousStatus = value;
            this.Indicator.ChangeAttribute<DownloadStatus>(ProgressAttribute.Status, value);
            this.Indicator.ChangeAttribute<DownloadProperties>(ProgressAttribute.DownloadDisplay, Properties);

            var queueOptions = AldaVio.Configuration.Config.Query<QueueManagerOptions>();

            switch (value)
            {
                case DownloadStatus.Aborted:
                    this.Logger.ReportError("Aborted");
                    // FailedAborted or AbortedOnly deletes the file when aborting.
                    Clean(true, queueOptions.RemoveFile == RemoveFileCondition.FailedAborted || queueOptions.RemoveFile == RemoveFileCondition.AbortedOnly);

                    this.Indicator.ReportStep(0, 0);
                    break;

                case DownloadStatus.Failed:
                    this.Logger.ReportError("Failed");

                    // On failure the file is dropped only when the server does not support ranges,
                    // so it could not be resumed anyway, and the option asks for it. The same flag
                    // is passed as nonRecovery, so a resumable failure stays recoverable.
                    // ConnectionInformation is read here before Clean sets it to null.
                    bool removeFile = ConnectionInformation != null && !ConnectionInformation.SupportRanges && (queueOptions.RemoveFile == RemoveFileCondition.FailedOnly || queueOptions.RemoveFile == RemoveFileCondition.FailedAborted);
                    Clean(removeFile, removeFile);
                    break;

                case DownloadStatus.Finished:
                    // The elapsed span becomes a DateTime by its ticks so it can be logged as a
                    // time; for example, 90 seconds elapsed gives a time part of 00:01:30.
                    DateTime dt = new DateTime((DateTime.Now - this.Properties.State.StartTime).Ticks);

                    this.Logger.ReportSuccess("Finished");
                    this.Logger.ReportInfo("DownloadTook", dt);

                    // A finished download closes its state as non-recoverable but keeps the file.
                    Clean(true, false);
                    break;

                case DownloadStatus.Started:
                    this.Indicator.ReportStep(0, 0);
                    this.Logger.ReportImportant("Started");

                    // While running, CompletedTime is reset to MinValue; Clean sets it to the
                    // current time when the run stops.
                    this.Properties.CompletedTime = DateTime.MinValue;
                    this.MaximumReconnect = 0;
                    break;

                case DownloadStatus.Paused:
                    this.Logger.ReportImportant("Paused");
                    Clean(false, false);

                    break;
            }

            OnStatusChanged();
        }

        /// <summary>
        /// Connections are stopped before the state is closed, so none is still active when Close
        /// runs. The list is emptied and ConnectionInformation is set to null, so the next
        /// InitialStart rebuilds both from the saved segments and a fresh server query.
        /// </summary>
        private void Clean(bool nonRecovery, bool dropFile)
        {
            CertificateManager.Unsubscribe();
            Log.Closed = true;

            StopConnections();
            ActiveConnectionsCount = 0;

            Properties.State.Close(nonRecovery, dropFile);
            Properties.CompletedTime = DateTime.Now;

            Connections.Clear();

            ConnectionInformation = null;
        }

        private void StopConnections()
        {
            foreach (IDownloadConnection connection in this.Connections.Where(cn => cn.Active))
            {
                connection.Stop();
            }
        }

        /// <summary>
        /// This returns true only when the connection was active, so the caller lowers
        /// ActiveConnectionsCount only for a connection that was actually stopped.
        /// </summary>
        private bool StopConnection(IDownloadConnection c)
        {
            if (c.Active)
            {
                c.Stop();

                Logger.ReportImportant("ConnectionTerminated", c.Segment.Id, c.Segment.Offset, c.Segment.Offset + c.Segment.Length);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Synchronized locks on this instance, so Finished events from several connections update
        /// the counters one at a time. ProcessConnectionError shares the same lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void ProcessFinishedConnection()
        {
            // Once Finished is reached, later events are ignored so the counters cannot keep
            // moving. With 4 segments and none done at start, the fourth event makes 4 >= 4 and
            // finishes the download.
            if (this.Status == DownloadStatus.Finished)
            {
                return;
            }

            --ActiveConnectionsCount;
            CompleteConnectionsCount++;

            if (CompleteConnectionsCount >= Properties.State.Segments.Count)
            {
                ChangeStatus(DownloadStatus.Finished);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void ProcessConnectionError(object sender, ConnectionErrorEventArgs e)
        {
            // Busy is held during error handling so connections cannot be added or dropped
            // meanwhile; the finally block releases it on every path, including the critical one.
            try
            {
                this.Busy = true;

                ExceptionManager.Log(e.Exception, Properties.Url);

                int segment = ((IDownloadConnection)sender).Segment.Id;

                // A critical error fails the whole download right away, without counting toward
                // the error limit.
                if (e.Critical)
                {
                    this.Logger.ReportError("SegmentCriticalError", segment, e.Exception.Message);
                    this.ChangeStatus(DownloadStatus.Failed);
                    return;
                }

                this.Logger.ReportError("SegmentError", segment, e.Exception.Message);

                if (!IsErrorLimitExceeded())
                {
                    this.Logger.ReportInfo("SegmentRetry", segment, (int)Properties.GeneralOptions.RetryTime / 1000);
                    // Below the limit, the failing connection stops counting as active, and the
                    // retry wait happens while holding the instance lock, so other connection
                    // callbacks wait too. RetryTime is in milliseconds and is divided by 1000 only
                    // for the log message.
                    --ActiveConnectionsCount;

                    Sleep((int)Properties.GeneralOptions.RetryTime);
                }
            }
            finally
            {
                this.Busy = false;
            }
        }

        /// <summary>
        /// ErrorCount lives on the download state and is not reset by Start, so errors add up
        /// across runs. With ErrorLimit 5, the fifth error fails the download.
        /// </summary>
        private bool IsErrorLimitExceeded()
        {
            Properties.State.ErrorCount++;
            this.Logger.ReportImportant("ErrorCount", Properties.State.ErrorCount);

            if (Properties.State.ErrorCount >= (int)Properties.GeneralOptions.ErrorLimit)
            {
                this.Logger.ReportError("ErrorLimitExceed", Properties.GeneralOptions.ErrorLimit);
                this.ChangeStatus(DownloadStatus.Failed);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each opening builds its own protocol and configuration objects. The request is then
        /// authorized, configured, negotiated by the configuration and then by the adapter, and
        /// finally bound to the segment before a response is obtained.
        /// </summary>
        private bool OpenConnection(IDownloadConnection c)
        {
            try
            {
                // This returns false for a null or already active connection, and whenever the
                // download is not Started, for example after a pause.
                if (c == null || c.Active || Status != DownloadStatus.Started)
                {
                    return false;
                }

                IDownloadCreator creator = DownloadProtocolManager.IdentifyProtocol(Properties.RedirectUrl ?? Properties.Url).Provider.ObtainCreator();

                IDownloadProtocol protocol = creator.Create<IDownloadProtocol>(this);
                IDownloadConfiguration config = creator.Create<IDownloadConfiguration>(this);

                IDownloadRequest request = protocol.CreateRequest(Properties.RedirectUrl ?? Properties.Url);

                config.Authorize(request);
                config.Configure(request);
                config.Negotiate(request);

                Adapter.Negotiate(request);

                config.PrepareForDownload(request, c.Segment);

                IDownloadResponse response = protocol.ObtainResponse(request);
                c.Start(response);

                // The logged range starts at Offset plus Read, which is where a partly read
                // segment continues.
                Logger.ReportInfo("ConnectionOpened", c.Segment.Id, c.Segment.Offset + c.Segment.Read, c.Segment.Offset + c.Segment.Length);
                return true;
            }

            catch (WebException wex)
            {
                ExceptionManager.Log(wex, Properties.Url);
                // Each failed opening lowers the connection limit by one; the setter never lets it
                // go below 1.
                MaximumConnections--;
                this.Logger.ReportError("ErrorShort", wex.Message);

                if (IsErrorLimitExceeded())
                {
                    return false;
                }

                // The retry wait happens only when no other connection is active; otherwise the
                // others keep the download going and this one is just reported.
                if (ActiveConnectionsCount == 0)
                {
                    this.Logger.ReportWarning("SegmentRetry", c.Segment.Id, (int)Properties.GeneralOptions.RetryTime / 1000);
                    Sleep((int)Properties.GeneralOptions.RetryTime);
                }
                else
                {
                    this.Logger.ReportWarning("ConnectionTerminated", c.Segment.Id, c.Segment.Offset, c.Segment.Offset + c.Segment.Length);
                }
            }
            return false;
        }

        /// <summary>
        /// The download is always failed here, so callers that return false afterwards leave a
        /// status other than Started, and InitialStart does not fail it a second time.
        /// </summary>
        private void Handle(Exception ex)
        {
            ExceptionManager.Log(ex);
            this.Logger.ReportError("ErrorShort", ex.Message);

            ChangeStatus(DownloadStatus.Failed);
        }

        /// <summary>
        /// Returns true once Properties.State.File is open or created, and false otherwise.
        /// </summary>
        private bool CreateFile()
        {
            if (Properties.State.ResumeMode)
            {
                try
                {
                    Properties.State.File = FileSystem.OpenFile(Properties.State.FileLocation);
                }
                catch (VirtualFileException vfex)
                {
                    Handle(vfex);

                    this.Logger.ReportImportant("DifferentFileName");
                    return false;
                }

                // If the saved file cannot be reopened, resume is abandoned: the segments and the
                // completed count are cleared and the method calls itself again in create mode, so
                // the download starts over under a new file.
                if (Properties.State.File == null)
                {
                    Logger.ReportError("UnableResume", Properties.State.FileLocation);

                    Properties.State.ResumeMode = false;
                    Properties.State.Segments.Clear();
                    CompleteConnectionsCount = 0;

                    return CreateFile();
                }
                else
                {
                    Logger.ReportInfo("FileOpened", Properties.State.FileLocation);
                }
            }
            else
            {
                string dir = Properties.GeneralOptions.DownloadPath;
                string qualifier = null;

                // The lambda captures the variable qualifier, not its value, so it deletes
                // whatever qualifier holds when it is called.
                Func<bool> deleteFile = () =>
                {
                    if (!FileSystem.DeleteFile(qualifier))
                    {
                        Logger.ReportError("UnableToOverwrite", qualifier);
                        Logger.ReportImportant("FileNameChange");

                        return false;
                    }

                    return true;
                };

                // Establish qualifier
                if (!string.IsNullOrEmpty(Properties.NewName))
                {
                    qualifier = FileSystem.QualifierManager.CreateQualifier(dir, Properties.NewName);
                    Logger.ReportVerbose("FileNameByUser", Properties.NewName);
                }
                else if (!string.IsNullOrEmpty(ConnectionInformation.FileName))
                {
                    qualifier = FileSystem.QualifierManager.CreateQualifier(dir, ConnectionInformation.FileName);

                    Logger.ReportVerbose("FileNameByServer", ConnectionInformation.FileName);
                }
                else if (Properties.Url.LocalPath.Length > 1)
                {
                    qualifier = FileSystem.QualifierManager.CreateQualifier(dir, Properties.Url.OriginalString);
                    Logger.ReportVerbose("FileNameDefault", qualifier);
                }
                else
                {
                    qualifier = FileSystem.QualifierManager.GenerateQualifier(dir, ConnectionInformation.ContentType);
                    Logger.ReportVerbose("FileNameGenerated", qualifier);
                }

                // Check qualifier availability
                if (!FileSystem.QualifierManager.IsQualifierAvailable(qualifier))
                {
                    Logger.ReportError("FileExists", qualifier);
                    ExistingFileAction existingFileAction = AldaVio.Configuration.Config.Query<QueueManagerOptions>().ExistingFileAction;

                    switch (existingFileAction)
                    {
                        case ExistingFileAction.StopDownload:
                            Logger.ReportImportant("FileNameChange");
                            return false;

                        case ExistingFileAction.Autogenerate:
                            try
                            {
                                // The new name is generated from the name that is already taken.
                                qualifier = FileSystem.QualifierManager.GenerateQualifier(qualifier, ConnectionInformation.ContentType);
                            }

                            catch (Exception ex)
                            {
                                Handle(ex);
                                this.Logger.ReportImportant("FileNameChange");

                                return false;
                            }

                            break;
                        case ExistingFileAction.Overwrite:
                            if (!deleteFile())
                            {
                                return false;
                            }

                            break;

                        case ExistingFileAction.ShowSelectDialog:
                            string newq;

                            // Without an interactive qualifier manager no dialog can be shown, so
                            // the download stops.
                            if (!FileSystem.QualifierManager.IsInteractive)
                            {
                                Logger.ReportImportant("FileNameChange");
                                return false;
                            }

                            switch (FileSystem.QualifierManager.ChooseQualifier(qualifier, Properties.GetDisplayName(), out newq))
                            {
                                case VirtualFileChooseResult.Failed:
                                    Logger.ReportImportant("FileNameChange");

                                    return false;
                                case VirtualFileChooseResult.Overwrite:
                                    if (!deleteFile())
                                    {
                                        return false;
                                    }

                                    break;
                                // A choice result not listed in this switch leaves qualifier
                                // unchanged and goes on to create the file.
                                case VirtualFileChooseResult.Qualifier:
                                    qualifier = newq;
                                    break;
                            }

                            break;
                    }
                }

                // Create virtual file
                long? size = ConnectionInformation.ChunkedMode ? null : (long?)ConnectionInformation.ContentLength;

                try
                {
                    Properties.State.File = size == null ? FileSystem.CreateFile(qualifier) : FileSystem.CreateFile(qualifier, (long)size);
                }
                catch (VirtualFileException vfex)
                {
                    Handle(vfex);
                    this.Logger.ReportImportant("DifferentFileName");

                    return false;
                }

                if (Properties.State.File == null)
                {
                    this.Logger.ReportImportant("FileNameChange");
                    return false;
                }

                // FileLocation is set only after a successful create; resume mode reopens the file
                // from this path.
                Properties.State.FileLocation = qualifier;

                this.Logger.ReportVerbose("FileCreated", qualifier);
            }

            return true;
        }

        /// <summary>
        /// Segments are split only when none were saved, so a resumed download keeps its earlier
        /// layout. Fully read segments get no connection. Each new connection reports back through
        /// ProcessFinishedConnection and ProcessConnectionError.
        /// </summary>
        private void InitializeSegments()
        {
            if (Properties.State.Segments.Count == 0)
            {
                Properties.State.Segments.AddRange(SplitSegments());
                this.Logger.ReportVerbose("SegmentsCreatedReport", Properties.State.Segments.Count);
            }

            foreach (Segment seg in Properties.State.Segments)
            {
                if (seg.Read == seg.Length)
                {
                    continue;
                }

                IDownloadCreator creator = DownloadProtocolManager.IdentifyProtocol(Properties.RedirectUrl ?? Properties.Url).Provider.ObtainCreator();
                IDownloadConnection connection = creator.Create<IDownloadConnection>(this);
                connection.Initialize(seg);

                connection.Finished += (o, e) => ProcessFinishedConnection();
                connection.ErrorOccured += ProcessConnectionError;

                Connections.Add(connection);
            }

            Logger.ReportVerbose("FragmentationFinished");
        }

        /// <summary>
        /// The fragment count is MaximumConnections below 40 MB, 10 from 40 to 100 MB and size/10
        /// above 100 MB, capped at 50. The file is split only when it is larger than
        /// AccelerateFileSize, not chunked, supports ranges and more than one connection is
        /// allowed. Otherwise one segment covers the whole length and MaximumConnections becomes 1.
        /// </summary>
        private IEnumerable<Segment> SplitSegments()
        {
            // Without connection details there is nothing to split, so no segment is yielded.
            if (ConnectionInformation == null) yield break;

            DataSize size = (DataSize)ConnectionInformation.ContentLength;

            int acceptableSize = (int)AldaVio.Configuration.Config.Query<QueueManagerOptions>().AccelerateFileSize;
            int fragmentsCount = 10;

            if (size.MegaBytes < 40)
            {
                // Connections is still empty at this point, so the getter returns the stored
                // limit, after any adapter cap.
                fragmentsCount = MaximumConnections;
            }
            else if (size.MegaBytes > 100)
            {
                // Every fragment is approximately 10 megabytes
                fragmentsCount = (int)(size.MegaBytes / 10);
            }

            if (fragmentsCount > 50)
            {
                fragmentsCount = 50;
            }

            // For example, at 250 MB the count is 25 and each fragment is size/25. The last
            // fragment gets size minus 24 times that value, which absorbs the division remainder.
            long fragmentSize = (long)size > acceptableSize && !ConnectionInformation.ChunkedMode && ConnectionInformation.SupportRanges && MaximumConnections > 1 ? (long)size / fragmentsCount : (long)size;
            long pos = 0;

            // When no split happens, fragmentSize equals size and the loop runs exactly once.
            // Segment ids start at 1.
            for (int i = 0; i < (((long)size == fragmentSize) ? 1 : fragmentsCount); ++i)
            {
                yield return new Segment(i + 1, pos, i == fragmentsCount - 1 ? (long)size - pos : fragmentSize);
                pos += fragmentSize;
            }

            // This line runs only after the whole sequence has been enumerated, which AddRange in
            // InitializeSegments does.
            if ((long)size == fragmentSize) MaximumConnections = 1;
        }

        /// <summary>
        /// Opening takes the first idle, incomplete connection in list order; closing takes the
        /// last active one. The active count changes only when the open or stop succeeds. The
        /// finally block clears the Busy flag set by AddConnection or DropConnection.
        /// </summary>
        private void ChangeActiveConnections(bool open)
        {
            try
            {
                var connection = (open
                    ? Connections.FirstOrDefault(c => c.Active == false && c.Complete == false)
                    : Connections.AsEnumerable().Reverse().FirstOrDefault(c => c.Active));

                if (connection != null && !open && StopConnection(connection))
                {
                    --ActiveConnectionsCount;
                }
                else if (connection != null && open && OpenConnection(connection))
                {
                    ++ActiveConnectionsCount;
                }

                ReportOpenedConnections();
                Indicator.ChangeAttribute<int>(ProgressAttribute.Connections, ActiveConnectionsCount);
            }

            finally
            {
                this.Busy = false;
            }
        }

        /// <summary>
        /// A true result means an opening was scheduled in parallel, not that it succeeded; false
        /// is returned while another change is still pending.
        /// </summary>
        public bool AddConnection()
        {
            if (this.Busy)
            {
                return false;
            }

            bool result = Connections.Count > 0 && ActiveConnectionsCount < this.MaximumConnections;

            if ((this.Busy = result))
            {
                AsParallel(() => ChangeActiveConnections(true));
            }

            return result;
        }

        public bool DropConnection()
        {
            if (this.Busy)
            {
                return false;
            }

            // Requiring more than one active connection means dropping never stops the last one.
            bool result = Connections.Count > 0 && ActiveConnectionsCount > 1;

            if ((this.Busy = result))
            {
                AsParallel(() => ChangeActiveConnections(false));
            }

            return result;
        }

        /// <summary>
        /// The count is logged only when it differs from the last reported value, so repeated calls
        /// with no change stay quiet.
        /// </summary>
        private void ReportOpenedConnections()
        {
            if (LastOpenedConnectionReport != ActiveConnectionsCount)
            {
                Logger.ReportInfo("ActiveConnectionsReport", ActiveConnectionsCount);
                LastOpenedConnectionReport = ActiveConnectionsCount;
            }
        }
        #endregion

        #region Events
        public event EventHandler StatusChanged;

        void OnStatusChanged()
        {
            EventHandler handler = StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler PositionChanged;

        void OnPositionChanged()
        {
            EventHandler handler = PositionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// This counts server restart requests in InitialStart and is reset to 0 each time the
        /// download becomes Started.
        /// </summary>
        private int _maximumReconnect;
        public int MaximumReconnect
        {
            get
            {
                return _maximumReconnect;
            }

            set
            {
                _maximumReconnect = value;
            }
        }

        private int _maximumConnections;
        /// <summary>
        /// A lower adapter cap permanently lowers the stored limit. After that, with connections
        /// present, the getter returns their count when it fits under the limit, and the limit
        /// otherwise. For example, with limit 8, 5 connections and 2 complete, 3 remain, which is
        /// below 8, so the value becomes 5 and 5 is returned. With limit 4 and 10 connections, 4 is
        /// returned. With no connections, the stored limit is returned.
        /// </summary>
        public int MaximumConnections
        {
            get
            {
                if (Adapter != null && Adapter.MaximumConnections.HasValue && Adapter.MaximumConnections.Value < _maximumConnections)
                {
                    _maximumConnections = Adapter.MaximumConnections.Value;
                }

                int value = 0;

                if (Connections != null && Connections.Count != 0 && _maximumConnections != 0)
                {
                    if ((value = Connections.Count - CompleteConnectionsCount) < _maximumConnections)
                    {
                        value = value < Connections.Count ? Connections.Count : value;
                    }
                }

                return value != 0 && value <= _maximumConnections ? value : _maximumConnections;
            }

            private set
            {
                // Zero or a negative value is stored as 1, so at least one connection is always
                // allowed.
                _maximumConnections = value <= 0 ? 1 : value;
            }
        }

        internal LogHelper Logger { get; private set; }

        internal CertificateManager CertificateManager { get; private set; }

        public int ActiveConnectionsCount { get; private set; }
        public int CompleteConnectionsCount { get; private set; }
        internal int LastOpenedConnectionReport { get; private set; }

        public DownloadPriority Priority
        {
            get { return Properties.GeneralOptions.Priority; }
        }

        /// <summary>
        /// Busy is set by Start, by error handling and by AddConnection or DropConnection, and it
        /// rejects further connection changes while set.
        /// </summary>
        public bool Busy { get; private set; }

        public IConnectionInformation ConnectionInformation { get; private set; }

        public IDownloadAdapter Adapter { get; private set; }

        public Guid Key { get; private set; }
        public IProgressIndicator Indicator { get; private set; }
        public DownloadProperties Properties { get; set; }
        public DownloadStatus Status { get; private set; }
        public List<IDownloadConnection> Connections { get; private set; }
        public ILog Log { get; private set; }

        public int Position
        {
            get { return Properties.Position; }
            set { Properties.Position = value; }
        }

        /// <summary>
        /// The type is derived from the file name; when there is no name, Misc is returned.
        /// </summary>
        public FileType FileType
        {
            get
            {
                string qualifier = Properties.GetFileName();

                if (!string.IsNullOrEmpty(qualifier))
                {
                    return FileTypeManager.DetermineFileType(new System.IO.FileInfo(qualifier));
                }

                return FileType.Misc;
            }
        }

        public IVirtualFileSystem FileSystem { get; private set; }
        #endregion
    }
}
