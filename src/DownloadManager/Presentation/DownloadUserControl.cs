/*
 * Shows one download's name, progress bar and an information line. Every property setter routes
 * its change through Display, which runs it on the control's own thread. The five values behind
 * the information line are kept in fields, and setting any one of them rebuilds the whole line
 * from all five. A change that arrives after the control is disposed is dropped.
 */
using System;
using System.Windows.Forms;
using AldaVio.Core.Network;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Presentation
{
    /// <summary>
    /// One running download on the Active Downloads window. ProgressIndicator sets its values from
    /// the download's threads, so each change is shown on the window's thread.
    /// </summary>
    public partial class DownloadUserControl : UserControl
    {
        private DataSize downloadSize;
        private DataSize downloaded;
        private DataSize speed;
        private TimeSpan timeRemaining;
        private int connections;

        public DownloadUserControl()
        {
            InitializeComponent();
        }

        public string DownloadName
        {
            get { return nameLabel.Text; }
            set { Display(() => nameLabel.Text = value); }
        }

        public int Progress
        {
            get { return progressBar.Value; }
            // Clamps the value into 0..100 before it reaches the bar, so 105 shows as 100 and -3
            // shows as 0.
            set { Display(() => progressBar.Value = Math.Max(0, Math.Min(100, value))); }
        }

        public DataSize DownloadSize
        {
            get { return downloadSize; }
            set { downloadSize = value; ShowInformation(); }
        }

        public DataSize Downloaded
        {
            get { return downloaded; }
            set { downloaded = value; ShowInformation(); }
        }

        public DataSize Speed
        {
            get { return speed; }
            set { speed = value; ShowInformation(); }
        }

        public TimeSpan TimeRemaining
        {
            get { return timeRemaining; }
            set { timeRemaining = value; ShowInformation(); }
        }

        public int Connections
        {
            get { return connections; }
            set { connections = value; ShowInformation(); }
        }

        private void ShowInformation()
        {
            // TimeSpan.MaxValue shows the localized unknown text, and a negative span shows as
            // zero. Any other span loses its fraction of a second, so 1:02:03.750 shows as
            // 01:02:03.
            string time = timeRemaining == TimeSpan.MaxValue ? StringTable.GetString("Progress.Unknown") :
                timeRemaining.Ticks < 0 ? TimeSpan.Zero.ToString() : new TimeSpan(timeRemaining.Days, timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds).ToString();
            string text = StringTable.GetString("ActiveDownloads.Information", downloaded.ToString(), downloadSize.ToString(),
                speed.ToString(SizeFormat.Speed), time, connections);
            // The text is built on the calling thread from the fields as they are now, and only
            // the label assignment is passed to Display.
            Display(() => informationLabel.Text = text);
        }

        private void Display(MethodInvoker change)
        {
            // After disposal the change is dropped rather than invoked, since setters can still be
            // called on the control then.
            if (IsDisposed)
                return;
            // BeginInvoke queues the change without waiting, so the calling thread never blocks on
            // the window's thread.
            if (InvokeRequired)
                BeginInvoke(change);
            else
                change();
        }
    }
}
