/*
 * Lets the user browse an FTP server: the address combo supplies an absolute ftp URI,
 * FtpExplorer.Instance lists it into ftpGrid, and selected files go through
 * ConfigureDownloadDialog to the download page. _currentCredentials is the one login shared by
 * opening, refreshing and downloading. It is set from login details in the address, from a
 * matching host entry, from a chosen history item or from the credentials dialog.
 * ExplorerHistoryOptions.History and the combo's items are kept in step, index for index. Open
 * builds its log from whatever _logControl holds at its first call, so Initialize or the
 * LogControl setter has to run before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Network;
using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.DownloadManager.Presentation;
using AldaVio.FtpManager.Configuration;
using AldaVio.HostManager.Configuration;
using AldaVio.Logging;
using AldaVio.Logging.Configuration;
using AldaVio.Startup.Resources;
using AldaVio.Workspace;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.Forms;
using AldaVio.Workspace.State;

namespace AldaVio.FtpManager.Presentation
{
	public partial class FtpManagerPage : UserControl, IPage, IControl
	{
		/// <summary>
		/// Created on the first Open and reused after that; handed to every listing FtpExplorer
		/// starts.
		/// </summary>
		private ILog _activeLog;
		private DataGridView _logControl;
		/// <summary>
		/// Write it through CurrentCredentials so the credentials button icon follows.
		/// </summary>
		private Credentials _currentCredentials;
		
		public FtpManagerPage()
		{
			InitializeComponent();
			LocalizationManager.Localize(this);
			ThemeManager.ApplyTheme(this);
			Dock = DockStyle.Fill;
		}
		public bool CanClose()
		{
			return true;
		}
		public void ProcessState()
		{
			// The columns follow the options the column menu and the options dialog change.
			var options = Config.Query<FtpManagerOptions>();
			// A column is shown only when all bits of its flag are set in the options; a column
			// whose name is not an ExplorerColumns name keeps its current visibility.
			foreach (DataGridViewColumn column in ftpGrid.Columns)
			{
				ExplorerColumns flag;
				if (Enum.TryParse(column.Name, out flag))
					column.Visible = (options.ExplorerColumns & flag) == flag;
			}
			ftpGrid.AllowUserToResizeColumns = options.AllowResizeColumns;
			ftpGrid.AllowUserToOrderColumns = options.AllowRegroupColumns;
		}
		/// <summary>
		/// Reactivates the existing log, or creates one on the first call, then scrolls it unless
		/// the scroll rule is Never.
		/// </summary>
		public void Open()
		{
			if (_activeLog != null)
				_activeLog.Active = true;
			if (_activeLog == null)
			{
				_activeLog = new GridLog(_logControl);
				_activeLog.Active = true;
			}
			if (Config.Query<LogOptions>().ScrollRule != LogScroll.Never)
				_activeLog.ScrollToEnd();
		}
		/// <summary>
		/// Swaps the status and go images for the ones in imageList1, then fills the address list
		/// from the saved history.
		/// </summary>
		public void Initialize(Main parent, DataGridView logControl)
		{
			_logControl = logControl;
			errorLabel.Image = imageList1.Images["normalstate"];
			openButton.Image = imageList1.Images["go"];
			
			RefreshHistory();
			// The options dialog edits the history; the address list follows it.
			EventHandler refreshHistory = (o, e) => RefreshHistory();
			Config.ConfigurationChanged += refreshHistory;
			Disposed += (o, e) => Config.ConfigurationChanged -= refreshHistory;
		}
		public Page PageType
		{
			get { return Page.FtpExplorer; }
		}
		public MenuStrip MainMenu
		{
			get { return ftpMenu; }
		}
		public ContextMenuStrip ContextMenu
		{
			get { return contextMenu; }
		}
		public ContextMenuStrip ColumnsMenu
		{
			get { return columnsMenu; }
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
		public Control NavigationPane
		{
			get { return null; }
		}

		public DataGridView DisplayControl
		{
			get { return ftpGrid; }
		}
		
		/// <summary>
		/// Null when zero rows or more than one row are selected, and also for a selected row with
		/// no Tag.
		/// </summary>
		public FileNode SelectedFile
		{
			get
			{
				if (ftpGrid.SelectedRows.Count == 1)
					return (FileNode)ftpGrid.SelectedRows[0].Tag;
				else
					return null;
			}
		}
		public ToolStrip ToolBar
		{
			get { return toolStrip; }
		}
		
		/// <summary>
		/// Rows without a Tag, which PerformNodeAction treats as the parent entry, are left out;
		/// with nothing selected the list is empty.
		/// </summary>
		public List<FileNode> SelectedFiles
		{
			get
			{
				var result = new List<FileNode>();
				if (ftpGrid.SelectedRows.Count > 0)
				{
					foreach (DataGridViewRow row in ftpGrid.SelectedRows)
					{
						if (row.Tag != null)
							result.Add((FileNode)row.Tag);
					}
				}
				return result;
			}
		}
		
		/// <summary>
		/// Reading this also shows or hides the progress image, so each status poll keeps it in
		/// step with IsWorking; the status is empty while idle.
		/// </summary>
		public string CurrentStatus
		{
			get
			{ 
				var status = string.Empty;
				if (FtpExplorer.Instance.IsWorking)
				{
					status = StringTable.GetString("Explorer.ConnectingTo", FtpExplorer.Instance.Properties.Uri.ToString());
				}
				progressImage.Visible = FtpExplorer.Instance.IsWorking;
				
				return status;
			}
		}
		
		public Credentials CurrentCredentials
		{
			get
			{
				return _currentCredentials;
			}
			// The button shows "hascred" for any non-null login and "nocred" for null.
			private set
			{
				_currentCredentials = value;
				credentialsButton.Image = _currentCredentials != null ? imageList1.Images["hascred"] : imageList1.Images["nocred"];
			}
		}

		private void credentialsButton_Click(object sender, EventArgs e)
		{
			Uri uri;
			var dialog = new CredentialsDialog();
			var reloadAddress = false;
			
			if (Uri.TryCreate(addressCombo.Text, UriKind.Absolute, out uri) && !string.IsNullOrEmpty(uri.UserInfo))
			{
				var tempUriCred = uri.UserInfo.Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries);
				var cred = new Credentials(tempUriCred[0], tempUriCred.Length > 1 ? tempUriCred[1] : string.Empty);
				dialog.Credentials = cred;
				reloadAddress = true;
			}
			else
			{
				if (CurrentCredentials != null)
					dialog.Credentials = CurrentCredentials;
			}
			
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				CurrentCredentials = dialog.Credentials;
				UpdateHistory(addressCombo.Text, dialog.Credentials);
			}
			if (reloadAddress)
				addressCombo.Text = uri.ToString().Replace(uri.UserInfo + "@", string.Empty);
			dialog.Dispose();
		}
		
		private string StripCredentials(string uri, Credentials cred)
		{
			if (uri != null && cred != null && !string.IsNullOrEmpty(cred.UserName))
			{
				return uri.Replace(cred.UserName + ":", string.Empty).Replace(cred.Password + "@", string.Empty);
			}
			
			// An address without a login is already plain, so a history entry saved without one
			// is found and takes the login set later.
			return uri ?? string.Empty;
		}
		
		/// <summary>
		/// Does nothing unless the address is an absolute ftp URI. Properties is cleared before the
		/// new listing starts.
		/// </summary>
		private void openButton_Click(object sender, EventArgs e)
		{
			var uri = GetUri();
			if (uri == null)
				return;
			var properties = new DirectoryProperties() { Uri = uri, Credentials = _currentCredentials };
			
			FtpExplorer.Instance.Properties = null;
			ListDirectory(properties);
			
			var h = new HistoryItem(uri, _currentCredentials != null ? string.IsNullOrEmpty(_currentCredentials.Domain) ? _currentCredentials.UserName : _currentCredentials.Domain + @"\" + _currentCredentials.UserName : string.Empty, _currentCredentials != null ? _currentCredentials.Password : string.Empty);
			
			AddHistory(h);
		}
		
		/// <summary>
		/// All always saves; OnlyDifferentLinks saves only if History.Contains finds no equal item;
		/// OnlyDifferentDomains saves only if no stored entry has the same host, compared ignoring
		/// case.
		/// </summary>
		private void AddHistory(HistoryItem h)
		{
			var historyOptions = Config.Query<ExplorerHistoryOptions>();
			var addItem = false;
			if (historyOptions.HistorySaveRule == HistorySaveRule.All || (historyOptions.HistorySaveRule == HistorySaveRule.OnlyDifferentLinks && !historyOptions.History.Contains(h)))
				addItem = true;
			if (historyOptions.HistorySaveRule == HistorySaveRule.OnlyDifferentDomains)
			{
				var hostName = h.Url.Host;
				addItem = true;
				foreach (var item in historyOptions.History)
				{
					if (string.Compare(item.Url.Host, hostName, true) == 0)
						addItem = false;
				}
			}
			
			if (addItem)
			{
				historyOptions.History.Add(h);
				addressCombo.Items.Add(h);
			}
			
			// At most one entry, the oldest at index 0, is dropped per call, from both lists, so
			// the two lists keep matching indexes.
			if (Config.Query<ExplorerHistoryOptions>().History.Count > (int)Config.Query<ExplorerHistoryOptions>().HistorySize)
			{
				Config.Query<ExplorerHistoryOptions>().History.RemoveAt(0);
				addressCombo.Items.RemoveAt(0);
			}
		}
		
		/// <summary>
		/// A null login changes nothing. Otherwise the first entry whose address, with its own
		/// login stripped, matches the plain address ignoring case takes the new login.
		/// </summary>
		private void UpdateHistory(string uri, Credentials cred)
		{
			if (cred == null)
				return;
			var plainUri = StripCredentials(uri, cred);
			var h = Config.Query<ExplorerHistoryOptions>().History.FirstOrDefault(hi => string.Compare(StripCredentials(hi.Url.OriginalString, hi.Credentials), plainUri, true) == 0);
			if (h != null)
			{
				h.Credentials = cred;
				// A URL that carries user info gets the new "user:password" written into it, or
				// loses its login entirely when the new login has a domain.
				if (h.Url != null && !string.IsNullOrEmpty(h.Url.UserInfo))
				{
					h.Url = string.IsNullOrEmpty(cred.Domain) ? new Uri(h.Url.OriginalString.Replace(h.Url.UserInfo, cred.UserName + ":" + cred.Password)) : new Uri(h.Url.OriginalString.Replace(h.Url.UserInfo + "@", string.Empty));
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the combo from the stored history, discarding any items added only to the
		/// combo.
		/// </summary>
		public void RefreshHistory()
		{
			addressCombo.Items.Clear();
			foreach (var item in Config.Query<ExplorerHistoryOptions>().History)
			{
				addressCombo.Items.Add(item);
			}
		}
		
		public Uri GetUri()
		{
			Uri uri;
			if (!Uri.TryCreate(addressCombo.Text, UriKind.Absolute, out uri) || string.Compare(uri.Scheme, "ftp", true) != 0)
				return null;
			return uri;
		}
		
		/// <summary>
		/// Null properties means go up one level; the address then shows the parent URI returned by
		/// FtpExplorer.
		/// </summary>
		private void ListDirectory(DirectoryProperties properties)
		{
			if (properties != null)
			{
				var data = new Explorer(errorLabel, ftpGrid, imageList, imageList1, contextMenu);
				
				FtpExplorer.Instance.ListDirectory(properties, _activeLog, data);
				addressCombo.Text = properties.Uri.ToString();
			}
			else
			{
				addressCombo.Text = FtpExplorer.Instance.ListParentDirectory().ToString();
			}
		}
		
		private void addressCombo_TextChanged(object sender, EventArgs e)
		{
			Uri uri;
			Host host = null;
			// Login details in the address come first; a host entry that matches afterwards
			// overrides them. If neither applies, the previous login stays.
			if (Uri.TryCreate(addressCombo.Text, UriKind.Absolute, out uri) && !string.IsNullOrEmpty(uri.UserInfo))
			{
				var tempUriCred = uri.UserInfo.Split(new char[] {':'});
				var cred = new Credentials(tempUriCred[0], tempUriCred.Length > 1 ? tempUriCred[1] : string.Empty);
				CurrentCredentials = cred;
			}
			
			if (uri != null)
			{
				host = Config.Query<HostManagerOptions>().Hosts.FirstOrDefault(he => he.Slike(uri.Host.ToLower()));
				if (host != null)
				{
					CurrentCredentials = host.Credentials;
				}
			}
			UpdateHistory(addressCombo.Text, CurrentCredentials);
		}
		
		private void ftpGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			PerformNodeAction();
		}
		
		/// <summary>
		/// With one row selected: a row with no Tag goes to the parent folder, a directory is
		/// listed with the current login, and a file is downloaded. With several rows selected,
		/// their files are downloaded. With none, nothing happens.
		/// </summary>
		private void PerformNodeAction()
		{
			if (ftpGrid.SelectedRows.Count == 1)
			{
				var f = ftpGrid.SelectedRows[0].Tag as FileNode;
				if (f == null || f.IsDirectory)
				{
					ListDirectory(f != null ? new DirectoryProperties() { Uri = f.FileUri, Credentials = _currentCredentials } : null);
				}
				if (f != null && !f.IsDirectory)
				{
					AddDownloads();
				}
			}
			else if (ftpGrid.SelectedRows.Count > 1)
			{
				AddDownloads();
			}
		}
		
		private void downloadFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddDownloads();
		}
		
		/// <summary>
		/// Only files get download entries and directories are skipped. The dialog opens only when
		/// at least one file is selected, and it is disposed in every case.
		/// </summary>
		private void AddDownloads()
		{
			var properties = new List<DownloadProperties>();
			foreach (var f in SelectedFiles)
			{
				if (!f.IsDirectory)
				{
					properties.Add(new DownloadProperties() { Url = f.FileUri, Credentials = _currentCredentials });
				}
			}
			var dialog = new ConfigureDownloadDialog(properties);
			if (properties.Count > 0 && dialog.ShowDialog(this) == DialogResult.OK)
			{
				DownloadPage p;
				// Preload loads the download page through LoadPage; every other action switches to
				// it through ChangeCurrentPage.
				switch (Config.Query<FtpManagerOptions>().DownloadAction)
				{
					case FtpDownloadAction.Preload:
						p = (DownloadPage)((Main)ParentForm).LoadPage(Page.DownloadManager);
						break;
					default :
						p = (DownloadPage)((Main)ParentForm).ChangeCurrentPage(Page.DownloadManager);
						break;
				}
				// Any QueueScroll value above zero asks the page to scroll to the added downloads.
				p.AddDownloads(dialog.EnumerateDownloads(), (int)Config.Query<DownloadManagerDisplayOptions>().QueueScroll > 0);
			}
			dialog.Dispose();
		}
        
		/// <summary>
		/// The stop button, the stop menu item and the progress image all share this handler.
		/// </summary>
		private void progressImage_Click(object sender, EventArgs e)
		{
			FtpExplorer.Instance.Abort();
		}
		
		private void addressCombo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				openButton_Click(this, EventArgs.Empty);
		}
		
		private void backButton_Click(object sender, EventArgs e)
		{
			ListDirectory(null);
		}

		/// <summary>
		/// A login chosen since the listing started is pushed into the explorer's properties before
		/// refreshing; a null login leaves the stored one in place.
		/// </summary>
		private void refreshButton_Click(object sender, EventArgs e)
		{
			if (_currentCredentials != null)
				FtpExplorer.Instance.Properties.Credentials = _currentCredentials;
			FtpExplorer.Instance.Refresh();
		}
		
		/// <summary>
		/// Writes one URI per selected tagged row, each followed by CRLF.
		/// </summary>
		private void copyDownloadURLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var sb = new StringBuilder();
			foreach (DataGridViewRow row in ftpGrid.SelectedRows)
			{
				if (row.Tag != null)
				{
					sb.Append(((FileNode)row.Tag).FileUri.ToString());
					sb.Append("\r\n");
				}
			}
			// The clipboard takes no empty text; with no file selected nothing is copied.
			if (sb.Length > 0)
				Clipboard.SetText(sb.ToString());
		}
		
		private void copyallDownloadsURLsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var sb = new StringBuilder();
			foreach (DataGridViewRow row in ftpGrid.Rows)
			{
				if (row.Tag != null)
				{
					sb.Append(((FileNode)row.Tag).FileUri.ToString());
					sb.Append("\r\n");
				}
			}
			// The clipboard takes no empty text; with no file listed nothing is copied.
			if (sb.Length > 0)
				Clipboard.SetText(sb.ToString());
		}
		
		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PerformNodeAction();
		}

		/// <summary>
		/// A right click adds the clicked row to the selection, so the context menu acts on it;
		/// header clicks (row -1) are ignored.
		/// </summary>
		private void ftpGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
			{
				ftpGrid.Rows[e.RowIndex].Selected = true;
			}
		}
		
		/// <summary>
		/// The default item's label follows the same cases that PerformNodeAction acts on.
		/// </summary>
		private void contextMenu_Opening(object sender, CancelEventArgs e)
		{
			if (ftpGrid.SelectedRows.Count > 1)
			{
				openToolStripMenuItem.Text = StringTable.GetString("ExplorerPage.DefaultDownload");
			}
			else if (ftpGrid.SelectedRows.Count == 1 && ftpGrid.SelectedRows[0].Tag == null)
			{
				openToolStripMenuItem.Text = StringTable.GetString("ExplorerPage.DefaultParent");
			}
			else if (ftpGrid.SelectedRows.Count == 1 && ftpGrid.SelectedRows[0].Tag != null && ((FileNode)ftpGrid.SelectedRows[0].Tag).IsDirectory)
			{
				openToolStripMenuItem.Text = StringTable.GetString("ExplorerPage.DefaultOpen");
			}
			else if (ftpGrid.SelectedRows.Count == 1 && ftpGrid.SelectedRows[0].Tag != null && !((FileNode)ftpGrid.SelectedRows[0].Tag).IsDirectory)
			{
				openToolStripMenuItem.Text = StringTable.GetString("ExplorerPage.DefaultDownloadFile");
			}
			else
			{
				openToolStripMenuItem.Text = StringTable.GetString("ExplorerPage.DefaultNo");
			}
		}
		
		/// <summary>
		/// Choosing a history entry takes its login; when nothing is selected the login is cleared.
		/// </summary>
		private void addressCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			var h = (HistoryItem)addressCombo.SelectedItem;
			CurrentCredentials = h != null ? h.Credentials : null;
		}
		
		private void ftpGrid_EnterPressed(object sender, EventArgs e)
		{
			openToolStripMenuItem_Click(sender, e);
		}
		
		private void columnsMoreItem_Click(object sender, EventArgs e)
		{
			((Main)ParentForm).ShowOptionsDialog(StringTable.GetString("FtpManagerOptions.ShortName"));
		}
		
		/// <summary>
		/// The menu is built on its first opening, when the separator from the designer is its only
		/// item. Column items go in before the separator and the two toggles after it.
		/// </summary>
		private void columnsMenu_Opening(object sender, CancelEventArgs e)
		{
			FtpManagerOptions o = Config.Query<FtpManagerOptions>();
			if (columnsMenu.Items.Count == 1)
			{
				foreach (var item in o.ExplorerColumns.GetDisplayNames())
				{
					EventHandler itemClick = delegate(object o1, EventArgs evt) {
						// Ticked means the column is shown now, so XOR clears its flag; otherwise
						// OR sets it. Example: with FileName|Type set, clicking ticked Type leaves
						// FileName.
						if (((ToolStripMenuItem)o1).Checked)
						{
							o.ExplorerColumns = o.ExplorerColumns ^ (ExplorerColumns)((ToolStripMenuItem)o1).Tag;
						}
						else
						{
							o.ExplorerColumns = o.ExplorerColumns | (ExplorerColumns)((ToolStripMenuItem)o1).Tag;
						}
					};
					columnsMenu.Items.Insert(columnsMenu.Items.Count - 1, new ToolStripMenuItem().Initialize(item.Name, item.Value, itemClick));
				}
				Func<bool> f1 = delegate() { return o.AllowResizeColumns; };
				Func<bool> f2 = delegate() { return o.AllowRegroupColumns; };
				columnsMenu.Items.Insert(columnsMenu.Items.Count, new ToolStripMenuItem().Initialize("FtpManagerOptions.AllowResizeColumns", f1, delegate(object o1, EventArgs ev) { o.AllowResizeColumns = !o.AllowResizeColumns; }));
				columnsMenu.Items.Insert(columnsMenu.Items.Count, new ToolStripMenuItem().Initialize("FtpManagerOptions.AllowRegroupColumns", f2, delegate(object o1, EventArgs ev) { o.AllowRegroupColumns = !o.AllowRegroupColumns; }));
			}
			// Each time the menu opens, every tick is reloaded from the options: toggles hold a
			// Func<bool> in Tag, and column items hold their ExplorerColumns flag.
			foreach (ToolStripItem item in columnsMenu.Items)
			{
				if (item.Tag is Func<bool>)
				{
					((ToolStripMenuItem)item).Checked = ((Func<bool>)item.Tag).Invoke();
				}
				else if (item.Tag != null)
				{
					var val = (ExplorerColumns)item.Tag;
					((ToolStripMenuItem)item).Checked = (o.ExplorerColumns & val) == val;
				}
			}
		}
    }
}
