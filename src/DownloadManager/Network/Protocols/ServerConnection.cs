using System;
using System.Net;
using System.Threading;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Logging;
using AldaVio.Startup.ExceptionHandling;

namespace AldaVio.DownloadManager.Network.Protocols
{
    /// <summary>
    /// Asks the server about the file through the protocol's Discover. A server error counts toward
    /// the download's error limit and is retried after its retry time until the limit is reached.
    /// </summary>
    internal abstract class ServerConnection : DownloadTask, IServerConnection
    {
        protected ServerConnection(IDownloadProcess process)
            : base(process)
        {
        }

        public IConnectionInformation EstablishConnection()
        {
            LogHelper logger = new LogHelper(Process.Log) { ResourcePrefix = "Downloads" };

            while (true)
            {
                try
                {
                    return Discover();
                }
                catch (WebException ex)
                {
                    ExceptionManager.Log(ex, Properties.Url);
                    logger.ReportError("ErrorShort", ex.Message);

                    State.ErrorCount++;
                    logger.ReportImportant("ErrorCount", State.ErrorCount);
                    if (State.ErrorCount >= (int)Properties.GeneralOptions.ErrorLimit)
                    {
                        logger.ReportError("ErrorLimitExceed", (int)Properties.GeneralOptions.ErrorLimit);
                        return null;
                    }

                    logger.ReportWarning("ConnectionRetry", (int)Properties.GeneralOptions.RetryTime / 1000);
                    Thread.Sleep((int)Properties.GeneralOptions.RetryTime);

                    if (((DownloadProcess)Process).Status != DownloadStatus.Started)
                        return null;
                }
                catch (Exception ex)
                {
                    ExceptionManager.Log(ex, Properties.Url);
                    logger.ReportError("ErrorShort", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// What the server tells of the file, or null when the download cannot go on.
        /// </summary>
        protected abstract IConnectionInformation Discover();
    }
}
