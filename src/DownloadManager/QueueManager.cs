using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.FileSystem.Disk;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Logging;
using AldaVio.Startup.ExceptionHandling;

namespace AldaVio.DownloadManager
{
    /// <summary>
    /// The queue of downloads: the queue file (QueueManagerOptions.QueueDefinitionPath) and one
    /// DownloadProcess per download the page has handed in. Its timer opens connections on each
    /// started download up to its limit and drops them when the limit falls. The queue is saved
    /// when a download is added, removed or changes status, and on exit.
    /// </summary>
    public sealed class QueueManager
    {
        private const string QUEUE_FILE = "queue_definition.xml";
        private const int TIMER_INTERVAL = 500;

        private static readonly Lazy<QueueManager> instance = new Lazy<QueueManager>(() => new QueueManager());

        private readonly QueueDefinition queue;
        private readonly List<DownloadProcess> processes = new List<DownloadProcess>();
        private readonly System.Threading.Timer timer;
        private int ticking;

        private QueueManager()
        {
            Statistics = new QueueStatistics();
            queue = OpenQueue();

            // A download running when the program ended resumes from its segments when started.
            foreach (DownloadProperties properties in queue.Downloads)
            {
                if (properties.State.PreviousStatus == DownloadStatus.Started)
                    properties.State.PreviousStatus = DownloadStatus.Paused;
            }

            Application.ApplicationExit += (o, e) => Close();
            timer = new System.Threading.Timer(o => Tick(), null, TIMER_INTERVAL, TIMER_INTERVAL);
        }

        public static QueueManager Instance
        {
            get { return instance.Value; }
        }

        public QueueStatistics Statistics { get; private set; }

        /// <summary>
        /// Every download of the queue, in order, those read from the queue file included.
        /// </summary>
        public IList<DownloadProperties> Downloads
        {
            get { lock (processes) return queue.Downloads.ToList(); }
        }

        public IEnumerable<IDownloadProcess> Query(Func<IDownloadProcess, bool> predicate)
        {
            lock (processes)
                return processes.Where(predicate).ToList();
        }

        /// <summary>
        /// Makes the download's process with the page's indicator and log, writing to disk; a
        /// download new to the queue is appended to it. Raises DownloadAdded with the process.
        /// </summary>
        public DownloadProcess AddDownload(DownloadProperties properties, IProgressIndicator indicator, ILog log)
        {
            DownloadProcess process = new DownloadProcess();
            process.Initialize(Guid.NewGuid(), properties, log, indicator, new DiskFileSystem());
            process.StatusChanged += (o, e) => Save();

            bool added;
            lock (processes)
            {
                processes.Add(process);
                if (added = !queue.Downloads.Contains(properties))
                    queue.Downloads.Add(properties);
            }

            if (added)
                Save();
            OnEvent(DownloadAdded, process);
            return process;
        }

        /// <summary>
        /// Takes the download out of the queue, pausing it first when it runs; its file stays.
        /// Raises DownloadRemoved with the process.
        /// </summary>
        public void RemoveDownload(DownloadProcess process)
        {
            if (process.Status == DownloadStatus.Started)
                process.Pause();

            lock (processes)
            {
                processes.Remove(process);
                queue.Downloads.Remove(process.Properties);
            }

            Save();
            OnEvent(DownloadRemoved, process);
        }

        /// <summary>
        /// To be called once a download's options (its tag among them) were edited: saves the
        /// queue and raises DownloadTagChanged with the process.
        /// </summary>
        public void UpdateDownload(DownloadProcess process)
        {
            Save();
            OnEvent(DownloadTagChanged, process);
        }

        public void Save()
        {
            lock (queue)
                queue.Save();
        }

        public event EventHandler DownloadAdded;
        public event EventHandler DownloadRemoved;
        public event EventHandler DownloadTagChanged;

        private void OnEvent(EventHandler handler, DownloadProcess process)
        {
            if (handler != null)
                handler(process, EventArgs.Empty);
        }

        private static QueueDefinition OpenQueue()
        {
            var options = Config.Query<QueueManagerOptions>();
            string path = options.QueueDefinitionPath;

            QueueDefinition result = String.IsNullOrEmpty(path) || !File.Exists(path) ? null : QueueDefinition.OpenQueue(path);
            return result ?? QueueDefinition.CreateQueue(String.IsNullOrEmpty(path) ? Path.Combine(Config.ConfigPath, QUEUE_FILE) : path);
        }

        private void Tick()
        {
            // A tick still running makes the next one skip.
            if (Interlocked.Exchange(ref ticking, 1) == 1)
                return;

            try
            {
                DownloadProcess[] started;
                lock (processes)
                    started = processes.Where(p => p.Status == DownloadStatus.Started).ToArray();

                foreach (DownloadProcess process in started)
                {
                    if (process.ActiveConnectionsCount < process.MaximumConnections)
                        process.AddConnection();
                    else if (process.ActiveConnectionsCount > process.MaximumConnections)
                        process.DropConnection();
                }

                Statistics.Update(started);
            }
            catch (Exception ex)
            {
                ExceptionManager.Log(ex);
            }
            finally
            {
                ticking = 0;
            }
        }

        /// <summary>
        /// On exit the running downloads are paused, so their threads end and they resume later.
        /// </summary>
        private void Close()
        {
            timer.Dispose();

            DownloadProcess[] started;
            lock (processes)
                started = processes.Where(p => p.Status == DownloadStatus.Started).ToArray();
            foreach (DownloadProcess process in started)
                process.Pause();

            Save();
        }
    }

    /// <summary>
    /// The started downloads, as the queue's timer last counted them.
    /// </summary>
    public sealed class QueueStatistics
    {
        internal QueueStatistics()
        {
        }

        public int ActiveDownloadsAll { get; private set; }
        public int ActiveDownloadsHighPriority { get; private set; }
        public int ActiveDownloadsNormalPriority { get; private set; }

        internal void Update(ICollection<DownloadProcess> started)
        {
            ActiveDownloadsAll = started.Count;
            ActiveDownloadsHighPriority = started.Count(p => p.Priority == DownloadPriority.High);
            ActiveDownloadsNormalPriority = started.Count(p => p.Priority == DownloadPriority.Normal);
        }
    }
}
