/*
 * Shows every download of the shared queue as a grid row whose Tag holds its DownloadProcess, and
 * drives those processes from the toolbar and menus. LoadQueue builds the first rows only once the
 * main window is fully set up. New downloads and queued ones both go through AddRows, which hands
 * the queue a ProgressIndicator bound to the row and a log over the window's log view. Changing
 * the selection decides which process log is active. ProcessState refreshes the date cells and
 * then re-applies the filter from DownloadManagerDisplayOptions. Processes report Finished and
 * Failed through notifications.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Logging;
using AldaVio.Logging.Configuration;
using AldaVio.Startup;
using AldaVio.Startup.Resources;
using AldaVio.Workspace;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.Forms;
using AldaVio.Workspace.State;

namespace AldaVio.DownloadManager.Presentation
{
	/// <summary>
	/// The download page: one grid row per queued download, each row's ProgressIndicator and log
	/// handed to the queue with its download. The log panel shows the selected download's log.
	/// </summary>
	public partial class DownloadPage : UserControl, IPage, IControl
	{
		private Main parent;
		private DataGridView _logControl;
		private ILog _activeLog;
		/// <summary>
		/// Set once LoadQueue has built the rows, so later calls from Open, ProcessState and
		/// AddDownloads do not add the queued downloads a second time.
		/// </summary>
		private bool queueLoaded;
		private NavigationPane navigationPane;
		private NotificationManager notifications;
		/// <summary>
		/// Queried once, when the page is constructed; every ApplyFilter call reads this same
		/// instance.
		/// </summary>
		private DownloadManagerDisplayOptions filter = Config.Query<DownloadManagerDisplayOptions>();

		public DownloadPage()
		{
			InitializeComponent();
			navigationPane = new NavigationPane(this);
			// Index 1 puts Find Links second in the Downloads menu, just after its first item.
			downloadsMenuItem.DropDownItems.Insert(1, new ToolStripMenuItem().Initialize("DownloadPage.FindLinks", null, findLinksMenuItem_Click));
			LocalizationManager.Localize(this);
			ThemeManager.ApplyTheme(this);
			Dock = DockStyle.Fill;
		}

		public bool CanClose()
		{
			return true;
		}

		public void Initialize(Main parent, DataGridView logControl)
		{
			this.parent = parent;
			_logControl = logControl;
			notifications = new NotificationManager(parent);
			// This call can return early while Main is still being constructed; Open and
			// ProcessState try again later.
			LoadQueue();
		}

		public void Open()
		{
			LoadQueue();
			if (_activeLog != null)
			{
				_activeLog.Active = true;
				// With any scroll rule but Never, reopening the page scrolls the active log to its
				// newest entry.
				if (Config.Query<LogOptions>().ScrollRule != LogScroll.Never)
					_activeLog.ScrollToEnd();
			}
		}

		public void ProcessState()
		{
			LoadQueue();
			foreach (DataGridViewRow row in downloadGrid.Rows)
				UpdateDates(row);
			// Filtering runs after the date cells are refreshed, and Matches reads the same start
			// and completion times.
			ApplyFilter();
		}

		/// <summary>
		/// Shows only the rows whose download matches the navigation pane's choices, as kept in
		/// DownloadManagerDisplayOptions; the pane's note tells when some are hidden.
		/// </summary>
		private void ApplyFilter()
		{
			bool hidden = false;
			foreach (DataGridViewRow row in downloadGrid.Rows)
			{
				DownloadProcess process = row.Tag as DownloadProcess;
				// A row with no process yet always stays visible.
				bool visible = process == null || Matches(process, filter);
				// Hidden rows are deselected so that SelectedProcesses, which reads SelectedRows,
				// never acts on a download the user cannot see.
				if (!visible && row.Selected)
					row.Selected = false;
				if (row.Visible != visible)
					row.Visible = visible;
				hidden |= !visible;
			}
			navigationPane.InfoVisible = hidden;
		}

		private static bool Matches(DownloadProcess process, DownloadManagerDisplayOptions filter)
		{
			// The filter enum and DownloadStatus are different types, so a status matches when
			// both values have the same name.
			if (filter.FilterStatus != FilterStatus.All && filter.FilterStatus.ToString() != process.Status.ToString())
				return false;
			if (filter.FilterFileType != FileType.All && filter.FilterFileType != process.FileType)
				return false;

			DownloadProperties properties = process.Properties;
			// Uses the completion date if there is one, else the start date, with the time of day
			// dropped. A download started three days ago and not finished fails Today but passes
			// LastWeek, since that date is not before today minus seven days.
			DateTime time = (properties.CompletedTime != DateTime.MinValue ? properties.CompletedTime : properties.State.StartTime).Date;
			DateTime today = DateTime.Today;
			switch (filter.FilterTime)
			{
				case TimePeriod.Today: if (time != today) return false; break;
				case TimePeriod.Yesterday: if (time != today.AddDays(-1)) return false; break;
				case TimePeriod.LastWeek: if (time < today.AddDays(-7)) return false; break;
				case TimePeriod.LastMonth: if (time < today.AddMonths(-1)) return false; break;
			}

			if (String.IsNullOrEmpty(filter.FilterTag))
				return true;
			// Both tag lists are split on ';' or ',', and the pieces are compared exactly, without
			// trimming. A download tagged "work;video" matches the filter "video,music" through
			// "video".
			char[] separators = new[] { ';', ',' };
			string tags = properties.GeneralOptions.DownloadTag;
			return !String.IsNullOrEmpty(tags) && tags.Split(separators).Intersect(filter.FilterTag.Split(separators)).Any();
		}

		/// <summary>
		/// Makes a row for each queued download that has no process yet. The processes report to
		/// their rows through the main window (Program.Environment), which is there once Main's
		/// constructor, where the first page is loaded, has returned; until then this waits for
		/// the next state update.
		/// </summary>
		private void LoadQueue()
		{
			// Rows need a parent window for their logs. The processes report through
			// Program.Environment, which must already point at that window.
			if (queueLoaded || parent == null || Program.Environment == null || Program.Environment.MainForm != parent)
				return;

			queueLoaded = true;
			// Query(p => true) returns every process the queue holds. Downloads whose properties
			// already belong to a process get no new row.
			var running = QueueManager.Instance.Query(p => true).Select(p => p.Properties).ToList();
			AddRows(QueueManager.Instance.Downloads.Where(d => !running.Contains(d)), false);
		}

		/// <summary>
		/// Opens the add-download dialog with the downloads; on OK they are queued.
		/// </summary>
		public void ConfigureDownloads(IEnumerable<DownloadProperties> downloads)
		{
			using (ConfigureDownloadDialog dialog = new ConfigureDownloadDialog(downloads))
				ShowDialog(dialog);
		}

		/// <summary>
		/// Queues the downloads and adds their rows; scroll selects the last of them.
		/// </summary>
		public void AddDownloads(IEnumerable<DownloadProperties> downloads, bool scroll)
		{
			LoadQueue();
			// Materialized once so that AddRows and the counts below all see the same items,
			// without running the caller's enumeration again.
			downloads = downloads.ToList();
			AddRows(downloads, scroll);

			// One download is named in the notification. Several get a general notice, and none
			// gets no notice at all.
			if (downloads.Count() == 1)
				notifications.ShowNotification(Notifications.DownloadAdded, downloads.First().GetDisplayName());
			else if (downloads.Count() > 1)
				notifications.ShowNotification(Notifications.ManyDownloadAdded, String.Empty);
		}

		private void AddRows(IEnumerable<DownloadProperties> downloads, bool scroll)
		{
			DataGridViewRow row = null;
			foreach (DownloadProperties properties in downloads.ToList())
			{
				row = downloadGrid.Rows[downloadGrid.Rows.Add()];
				row.ContextMenuStrip = contextMenu;
				row.Cells["Url"].Value = Convert.ToString(properties.Url);
				((DataGridViewIconCell<string>)row.Cells["Url"]).TextCallBack = properties.GetDisplayName;
				row.Cells["Progress"].Value = 0;
				row.Cells["SizeBox"].Value = properties.State.ContentLength;
				// A download whose earlier run finished shows its whole content length as
				// downloaded; any other shows the bytes read so far.
				row.Cells["Downloaded"].Value = properties.State.PreviousStatus == DownloadStatus.Finished ? properties.State.ContentLength : properties.State.BytesRead;
				row.Cells["Speed"].Value = 0;
				row.Cells["TimeLeft"].Value = TimeSpan.Zero;
				row.Cells["Connections"].Value = 0;

				var indicator = new ProgressIndicator(imageList, imageListSmall, row);
				// The queue returns the process that becomes the row's Tag. The indicator keeps
				// the row so it can update its cells, and the log is written to the window's log
				// view.
				row.Tag = QueueManager.Instance.AddDownload(properties, indicator, new LogWrapper(new GridLog(parent.LogView)));
				((DownloadProcess)row.Tag).StatusChanged += process_StatusChanged;
				UpdateDates(row);
			}

			// row is the last one added, so with scroll it becomes the only selected row and is
			// brought into view.
			if (scroll && row != null)
			{
				downloadGrid.ClearSelection();
				row.Selected = true;
				downloadGrid.FirstDisplayedScrollingRowIndex = row.Index;
			}
			// The grid selects a first row as it is added, before its process is there.
			downloadGrid_SelectionChanged(downloadGrid, EventArgs.Empty);
		}

		private void UpdateDates(DataGridViewRow row)
		{
			// A row gets its process once the queue has taken its download.
			if (row.Tag == null)
				return;
			DownloadProperties properties = ((DownloadProcess)row.Tag).Properties;
			SetDate(row.Cells["StartTime"], properties.State.StartTime);
			SetDate(row.Cells["CompletedTime"], properties.CompletedTime);
		}

		private static void SetDate(DataGridViewCell cell, DateTime value)
		{
			// Compares against the boxed cell value, so the cell is only written when the date
			// changed; a cell that is still empty always gets written.
			if (!value.Equals(cell.Value))
				cell.Value = value;
		}

		/// <summary>
		/// The images of the statuses and file types, by their names.
		/// </summary>
		public Image GetDownloadImage(string key)
		{
			// The ImageList indexer returns null for a key it does not hold.
			return imageList.Images[key];
		}

		private void ShowDialog(ConfigureDownloadDialog dialog)
		{
			// Any QueueScroll value whose number is above zero makes the new downloads scroll into
			// view.
			if (dialog.ShowDialog(this) == DialogResult.OK)
				AddDownloads(dialog.EnumerateDownloads(), (int)Config.Query<DownloadManagerDisplayOptions>().QueueScroll > 0);
		}

		private IEnumerable<DownloadProcess> SelectedProcesses
		{
			// Ordered top to bottom by row index, with rows that have no process dropped, and
			// copied into a list so callers can change the queue while they loop.
			get { return downloadGrid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.Tag as DownloadProcess).Where(p => p != null).ToList(); }
		}

		#region IPage Members

		public Page PageType
		{
			get { return Page.DownloadManager; }
		}

		public DataGridView DisplayControl
		{
			get { return downloadGrid; }
		}

		public Control NavigationPane
		{
			get { return navigationPane; }
		}

		public ILog ActiveLog
		{
			get { return _activeLog; }
		}

		public DataGridView LogControl
		{
			get { return _logControl; }
			set { _logControl = value; }
		}

		public string CurrentStatus
		{
			// The row count includes rows hidden by the filter.
			get { return String.Format(StringTable.GetString("DownloadPage.CurrentStatus"), downloadGrid.Rows.Count, QueueManager.Instance.Statistics.ActiveDownloadsAll); }
		}

		public MenuStrip MainMenu
		{
			get { return downloadMenu; }
		}

		public ToolStrip ToolBar
		{
			get { return toolStrip; }
		}

		public new ContextMenuStrip ContextMenu
		{
			get { return contextMenu; }
		}

		public ContextMenuStrip ColumnsMenu
		{
			get { return columnsMenu; }
		}

		#endregion

		private void downloadGrid_SelectionChanged(object sender, EventArgs e)
		{
			// The topmost selected download's log becomes active; with no selection this is null.
			ILog log = SelectedProcesses.Select(p => p.Log).FirstOrDefault();
			// Returning early when the log has not changed keeps the repeated call from AddRows
			// cheap.
			if (log == _activeLog)
				return;

			if (_activeLog != null)
				_activeLog.Active = false;
			_activeLog = log;

			// The log grid is the window's; it shows this page's log only while this page is
			// current.
			if (parent == null || parent.CurrentPage != this)
				return;
			// With nothing selected the shared log grid is emptied rather than left showing the
			// previous download's entries.
			if (_activeLog != null)
				_activeLog.Active = true;
			else
				_logControl.Rows.Clear();
		}

		/// <summary>
		/// Runs on the download's thread; the notification manager moves to the window's.
		/// </summary>
		private void process_StatusChanged(object sender, EventArgs e)
		{
			DownloadProcess process = (DownloadProcess)sender;
			// Only Finished and Failed raise a notification; every other status change is ignored
			// here.
			if (process.Status == DownloadStatus.Finished)
				notifications.ShowNotification(Notifications.DownloadCompleted, process.Properties.GetDisplayName());
			else if (process.Status == DownloadStatus.Failed)
				notifications.ShowNotification(Notifications.DownloadFailed, process.Properties.GetDisplayName());
		}

		private void findLinksMenuItem_Click(object sender, EventArgs e)
		{
			using (UrlSpiderDialog dialog = new UrlSpiderDialog())
				dialog.ShowDialog(this);
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			using (ConfigureDownloadDialog dialog = new ConfigureDownloadDialog())
				ShowDialog(dialog);
		}

		private void startButton_Click(object sender, EventArgs e)
		{
			// Starting skips downloads that are already running or done, pausing applies only to
			// running ones, and aborting applies to running or paused ones.
			foreach (DownloadProcess process in SelectedProcesses.Where(p => p.Status != DownloadStatus.Started && p.Status != DownloadStatus.Finished))
				process.Start();
		}

		private void pauseButton_Click(object sender, EventArgs e)
		{
			foreach (DownloadProcess process in SelectedProcesses.Where(p => p.Status == DownloadStatus.Started))
				process.Pause();
		}

		private void abortButton_Click(object sender, EventArgs e)
		{
			foreach (DownloadProcess process in SelectedProcesses.Where(p => p.Status == DownloadStatus.Started || p.Status == DownloadStatus.Paused))
				process.Abort();
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			// Copied to a list first, because removing rows changes SelectedRows during the loop.
			foreach (DataGridViewRow row in downloadGrid.SelectedRows.Cast<DataGridViewRow>().ToList())
			{
				// The download leaves the queue before its row leaves the grid.
				QueueManager.Instance.RemoveDownload((DownloadProcess)row.Tag);
				downloadGrid.Rows.Remove(row);
			}
		}

		private void SetPriority(DownloadPriority priority)
		{
			foreach (DownloadProcess process in SelectedProcesses)
			{
				process.Properties.GeneralOptions.Priority = priority;
				// The new priority is written into the properties, and UpdateDownload then passes
				// the change to the queue.
				QueueManager.Instance.UpdateDownload(process);
			}
		}

		private void highButton_Click(object sender, EventArgs e)
		{
			SetPriority(DownloadPriority.High);
		}

		private void normalButton_Click(object sender, EventArgs e)
		{
			SetPriority(DownloadPriority.Normal);
		}

		private void lowButton_Click(object sender, EventArgs e)
		{
			SetPriority(DownloadPriority.Low);
		}

		private void optionsButton_Click(object sender, EventArgs e)
		{
			parent.ShowOptionsDialog(StringTable.GetString("DownloadProcessOptions.ShortName"));
		}

		private void displayOptionsItem_Click(object sender, EventArgs e)
		{
			parent.ShowOptionsDialog(StringTable.GetString("DownloadManagerDisplayOptions.ShortName"));
		}

		private void copyLinkMenuItem_Click(object sender, EventArgs e)
		{
			CopyLinks(SelectedProcesses);
		}

		private void copyAllLinksMenuItem_Click(object sender, EventArgs e)
		{
			// Copies the links of every row, including those hidden by the filter.
			CopyLinks(downloadGrid.Rows.Cast<DataGridViewRow>().Select(r => (DownloadProcess)r.Tag));
		}

		private static void CopyLinks(IEnumerable<DownloadProcess> processes)
		{
			string text = String.Join(Environment.NewLine, processes.Select(p => p.Properties.Url.ToString()).ToArray());
			// With no links the clipboard is left as it was, since Clipboard.SetText rejects an
			// empty string.
			if (text.Length > 0)
				Clipboard.SetText(text);
		}
	}
}
