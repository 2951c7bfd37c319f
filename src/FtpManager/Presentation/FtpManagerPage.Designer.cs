using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Workspace.Forms;

namespace AldaVio.FtpManager.Presentation
{
	partial class FtpManagerPage
	{
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			var resources = new ComponentResourceManager(typeof(FtpManagerPage));
			this.contextMenu = new ContextMenuStrip(this.components);
			this.openToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem4 = new ToolStripSeparator();
			this.contextCopyFile = new ToolStripMenuItem();
			this.contextCopyFileAll = new ToolStripMenuItem();
			this.toolStripMenuItem5 = new ToolStripSeparator();
			this.refreshContextButton = new ToolStripMenuItem();
			this.ftpMenu = new MenuStrip();
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.copyDownloadURLToolStripMenuItem = new ToolStripMenuItem();
			this.copyallDownloadsURLsToolStripMenuItem = new ToolStripMenuItem();
			this.managerFTPToolStripMenuItem = new ToolStripMenuItem();
			this.downloadFileToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripSeparator();
			this.openFTPToolStripMenuItem = new ToolStripMenuItem();
			this.moveLevelupToolStripMenuItem = new ToolStripMenuItem();
			this.stopConnectingToolStripMenuItem = new ToolStripMenuItem();
			this.refreshCurrentFolderToolStripMenuItem = new ToolStripMenuItem();
			this.setupcredentialsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStrip = new ToolStrip();
			this.errorLabel = new ToolStripLabel();
			this.addressLabel = new ToolStripLabel();
			this.addressCombo = new ToolStripComboBox();
			this.openButton = new ToolStripButton();
			this.panelSeparator2 = new ToolStripSeparator();
			this.backButton = new ToolStripButton();
			this.stopButton = new ToolStripButton();
			this.refreshButton = new ToolStripButton();
			this.panelSeparator = new ToolStripSeparator();
			this.credentialsButton = new ToolStripButton();
			this.progressImage = new ToolStripButton();
			this.imageList = new ImageList(this.components);
			this.columnsMenu = new ContextMenuStrip(this.components);
			this.toolStripMenuItem10 = new ToolStripSeparator();
			this.ftpGrid = new BufferedDataGridView();
			this.FileName = new DataGridViewTextBoxColumn();
			this.Type = new DataGridViewTextBoxColumn();
			this.FileSize = new DataGridViewTextBoxColumn();
			this.ChangeDate = new DataGridViewTextBoxColumn();
			this.imageList1 = new ImageList(this.components);
			this.contextMenu.SuspendLayout();
			this.ftpMenu.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.columnsMenu.SuspendLayout();
			((ISupportInitialize)this.ftpGrid).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new ToolStripItem[] {
				this.openToolStripMenuItem,
				this.toolStripMenuItem4,
				this.contextCopyFile,
				this.contextCopyFileAll,
				this.toolStripMenuItem5,
				this.refreshContextButton});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.RenderMode = ToolStripRenderMode.System;
			this.contextMenu.Size = new Size(286, 104);
			this.contextMenu.Opening += new CancelEventHandler(this.contextMenu_Opening);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new Size(285, 22);
			this.openToolStripMenuItem.Tag = "FtpManager,HasCurrentAny";
			this.openToolStripMenuItem.Text = "[Open]";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new Size(282, 6);
			// 
			// contextCopyFile
			// 
			this.contextCopyFile.Image = (Image)resources.GetObject("contextCopyFile.Image");
			this.contextCopyFile.Name = "contextCopyFile";
			this.contextCopyFile.ShortcutKeys = Keys.Control | Keys.C;
			this.contextCopyFile.Size = new Size(285, 22);
			this.contextCopyFile.Tag = "FtpManager,HasCurrentAny";
			this.contextCopyFile.Text = "$ExplorerPage.CopyFile";
			this.contextCopyFile.Click += new System.EventHandler(this.copyDownloadURLToolStripMenuItem_Click);
			// 
			// contextCopyFileAll
			// 
			this.contextCopyFileAll.Image = (Image)resources.GetObject("contextCopyFileAll.Image");
			this.contextCopyFileAll.Name = "contextCopyFileAll";
			this.contextCopyFileAll.ShortcutKeys = Keys.Control | Keys.Shift | Keys.C;
			this.contextCopyFileAll.Size = new Size(285, 22);
			this.contextCopyFileAll.Tag = "FtpManager,HasAny";
			this.contextCopyFileAll.Text = "$ExplorerPage.CopyFileAll";
			this.contextCopyFileAll.Click += new System.EventHandler(this.copyallDownloadsURLsToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new Size(282, 6);
			// 
			// refreshContextButton
			// 
			this.refreshContextButton.Image = (Image)resources.GetObject("refreshContextButton.Image");
			this.refreshContextButton.Name = "refreshContextButton";
			this.refreshContextButton.ShortcutKeys = Keys.F5;
			this.refreshContextButton.Size = new Size(285, 22);
			this.refreshContextButton.Tag = "FtpManager,HasAny";
			this.refreshContextButton.Text = "$ExplorerPage.Refresh";
			this.refreshContextButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// ftpMenu
			// 
			this.ftpMenu.Items.AddRange(new ToolStripItem[] {
				this.editToolStripMenuItem,
				this.managerFTPToolStripMenuItem});
			this.ftpMenu.Location = new Point(0, 0);
			this.ftpMenu.Name = "ftpMenu";
			this.ftpMenu.RenderMode = ToolStripRenderMode.System;
			this.ftpMenu.Size = new Size(1010, 24);
			this.ftpMenu.TabIndex = 1;
			this.ftpMenu.Text = "menuStrip1";
			this.ftpMenu.Visible = false;
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.copyDownloadURLToolStripMenuItem,
				this.copyallDownloadsURLsToolStripMenuItem});
			this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.editToolStripMenuItem.MergeIndex = 1;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new Size(103, 20);
			this.editToolStripMenuItem.Text = "$MainForm.Edit";
			// 
			// copyDownloadURLToolStripMenuItem
			// 
			this.copyDownloadURLToolStripMenuItem.Image = (Image)resources.GetObject("copyDownloadURLToolStripMenuItem.Image");
			this.copyDownloadURLToolStripMenuItem.Name = "copyDownloadURLToolStripMenuItem";
			this.copyDownloadURLToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
			this.copyDownloadURLToolStripMenuItem.Size = new Size(285, 22);
			this.copyDownloadURLToolStripMenuItem.Tag = "FtpManager,HasCurrentAny";
			this.copyDownloadURLToolStripMenuItem.Text = "$ExplorerPage.CopyFile";
			this.copyDownloadURLToolStripMenuItem.Click += new System.EventHandler(this.copyDownloadURLToolStripMenuItem_Click);
			// 
			// copyallDownloadsURLsToolStripMenuItem
			// 
			this.copyallDownloadsURLsToolStripMenuItem.Image = (Image)resources.GetObject("copyallDownloadsURLsToolStripMenuItem.Image");
			this.copyallDownloadsURLsToolStripMenuItem.Name = "copyallDownloadsURLsToolStripMenuItem";
			this.copyallDownloadsURLsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.C;
			this.copyallDownloadsURLsToolStripMenuItem.Size = new Size(285, 22);
			this.copyallDownloadsURLsToolStripMenuItem.Tag = "FtpManager,HasAny";
			this.copyallDownloadsURLsToolStripMenuItem.Text = "$ExplorerPage.CopyFileAll";
			this.copyallDownloadsURLsToolStripMenuItem.Click += new System.EventHandler(this.copyallDownloadsURLsToolStripMenuItem_Click);
			// 
			// managerFTPToolStripMenuItem
			// 
			this.managerFTPToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.downloadFileToolStripMenuItem,
				this.toolStripMenuItem1,
				this.openFTPToolStripMenuItem,
				this.moveLevelupToolStripMenuItem,
				this.stopConnectingToolStripMenuItem,
				this.refreshCurrentFolderToolStripMenuItem,
				this.setupcredentialsToolStripMenuItem});
			this.managerFTPToolStripMenuItem.MergeAction = MergeAction.Insert;
			this.managerFTPToolStripMenuItem.MergeIndex = 3;
			this.managerFTPToolStripMenuItem.Name = "managerFTPToolStripMenuItem";
			this.managerFTPToolStripMenuItem.Size = new Size(138, 20);
			this.managerFTPToolStripMenuItem.Text = "$ExplorerPage.Explorer";
			// 
			// downloadFileToolStripMenuItem
			// 
			this.downloadFileToolStripMenuItem.Image = (Image)resources.GetObject("downloadFileToolStripMenuItem.Image");
			this.downloadFileToolStripMenuItem.Name = "downloadFileToolStripMenuItem";
			this.downloadFileToolStripMenuItem.Size = new Size(284, 22);
			this.downloadFileToolStripMenuItem.Tag = "FtpManager,HasCurrentAny";
			this.downloadFileToolStripMenuItem.Text = "$ExplorerPage.Download";
			this.downloadFileToolStripMenuItem.Click += new System.EventHandler(this.downloadFileToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(281, 6);
			// 
			// openFTPToolStripMenuItem
			// 
			this.openFTPToolStripMenuItem.Image = (Image)resources.GetObject("openFTPToolStripMenuItem.Image");
			this.openFTPToolStripMenuItem.Name = "openFTPToolStripMenuItem";
			this.openFTPToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
			this.openFTPToolStripMenuItem.Size = new Size(284, 22);
			this.openFTPToolStripMenuItem.Tag = "FtpManager,HasUri";
			this.openFTPToolStripMenuItem.Text = "$ExplorerPage.Open";
			this.openFTPToolStripMenuItem.Click += new System.EventHandler(this.openButton_Click);
			// 
			// moveLevelupToolStripMenuItem
			// 
			this.moveLevelupToolStripMenuItem.Image = (Image)resources.GetObject("moveLevelupToolStripMenuItem.Image");
			this.moveLevelupToolStripMenuItem.Name = "moveLevelupToolStripMenuItem";
			this.moveLevelupToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Up;
			this.moveLevelupToolStripMenuItem.Size = new Size(284, 22);
			this.moveLevelupToolStripMenuItem.Tag = "FtpManager,HasParent";
			this.moveLevelupToolStripMenuItem.Text = "$ExplorerPage.Parent";
			this.moveLevelupToolStripMenuItem.Click += new System.EventHandler(this.backButton_Click);
			// 
			// stopConnectingToolStripMenuItem
			// 
			this.stopConnectingToolStripMenuItem.Image = (Image)resources.GetObject("stopConnectingToolStripMenuItem.Image");
			this.stopConnectingToolStripMenuItem.Name = "stopConnectingToolStripMenuItem";
			this.stopConnectingToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
			this.stopConnectingToolStripMenuItem.Size = new Size(284, 22);
			this.stopConnectingToolStripMenuItem.Tag = "FtpManager,CanStop";
			this.stopConnectingToolStripMenuItem.Text = "$ExplorerPage.Stop";
			this.stopConnectingToolStripMenuItem.Click += new System.EventHandler(this.progressImage_Click);
			// 
			// refreshCurrentFolderToolStripMenuItem
			// 
			this.refreshCurrentFolderToolStripMenuItem.Image = (Image)resources.GetObject("refreshCurrentFolderToolStripMenuItem.Image");
			this.refreshCurrentFolderToolStripMenuItem.Name = "refreshCurrentFolderToolStripMenuItem";
			this.refreshCurrentFolderToolStripMenuItem.ShortcutKeys = Keys.F5;
			this.refreshCurrentFolderToolStripMenuItem.Size = new Size(284, 22);
			this.refreshCurrentFolderToolStripMenuItem.Tag = "FtpManager,HasAny";
			this.refreshCurrentFolderToolStripMenuItem.Text = "$ExplorerPage.Refresh";
			this.refreshCurrentFolderToolStripMenuItem.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// setupcredentialsToolStripMenuItem
			// 
			this.setupcredentialsToolStripMenuItem.Image = (Image)resources.GetObject("setupcredentialsToolStripMenuItem.Image");
			this.setupcredentialsToolStripMenuItem.Name = "setupcredentialsToolStripMenuItem";
			this.setupcredentialsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.L;
			this.setupcredentialsToolStripMenuItem.Size = new Size(284, 22);
			this.setupcredentialsToolStripMenuItem.Text = "$ExplorerPage.Credentials";
			this.setupcredentialsToolStripMenuItem.Click += new System.EventHandler(this.credentialsButton_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.ImageScalingSize = new Size(24, 24);
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.errorLabel,
				this.addressLabel,
				this.addressCombo,
				this.openButton,
				this.panelSeparator2,
				this.backButton,
				this.stopButton,
				this.refreshButton,
				this.panelSeparator,
				this.credentialsButton,
				this.progressImage});
			this.toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.System;
			this.toolStrip.Size = new Size(1010, 31);
			this.toolStrip.Stretch = true;
			this.toolStrip.TabIndex = 2;
			this.toolStrip.Text = "toolStrip";
			this.toolStrip.Visible = false;
			// 
			// errorLabel
			// 
			this.errorLabel.AutoToolTip = true;
			this.errorLabel.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.errorLabel.Image = (Image)resources.GetObject("errorLabel.Image");
			this.errorLabel.ImageTransparentColor = Color.Magenta;
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Padding = new Padding(10, 0, 0, 0);
			this.errorLabel.Size = new Size(34, 28);
			// 
			// addressLabel
			// 
			this.addressLabel.Name = "addressLabel";
			this.addressLabel.Overflow = ToolStripItemOverflow.Never;
			this.addressLabel.Size = new Size(162, 28);
			this.addressLabel.Text = "$ExplorerPage.ButtonAddress";
			// 
			// addressCombo
			// 
			this.addressCombo.AutoSize = false;
			this.addressCombo.FlatStyle = FlatStyle.System;
			this.addressCombo.Name = "addressCombo";
			this.addressCombo.Size = new Size(500, 23);
			this.addressCombo.SelectedIndexChanged += new System.EventHandler(this.addressCombo_SelectedIndexChanged);
			this.addressCombo.KeyDown += new KeyEventHandler(this.addressCombo_KeyDown);
			this.addressCombo.TextChanged += new System.EventHandler(this.addressCombo_TextChanged);
			// 
			// openButton
			// 
			this.openButton.AutoToolTip = false;
			this.openButton.Image = (Image)resources.GetObject("openButton.Image");
			this.openButton.ImageTransparentColor = Color.Magenta;
			this.openButton.Name = "openButton";
			this.openButton.Size = new Size(177, 28);
			this.openButton.Tag = "FtpManager,HasUri,NotWorking";
			this.openButton.Text = "$ExplorerPage.ButtonOpen";
			this.openButton.Click += new System.EventHandler(this.openButton_Click);
			// 
			// panelSeparator2
			// 
			this.panelSeparator2.Name = "panelSeparator2";
			this.panelSeparator2.Overflow = ToolStripItemOverflow.Never;
			this.panelSeparator2.Size = new Size(6, 31);
			// 
			// backButton
			// 
			this.backButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.backButton.Image = (Image)resources.GetObject("backButton.Image");
			this.backButton.ImageTransparentColor = Color.Magenta;
			this.backButton.Name = "backButton";
			this.backButton.Size = new Size(28, 28);
			this.backButton.Tag = "FtpManager,HasParent,NotWorking";
			this.backButton.Text = "$ExplorerPage.Parent";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.stopButton.Image = (Image)resources.GetObject("stopButton.Image");
			this.stopButton.ImageTransparentColor = Color.Magenta;
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new Size(28, 28);
			this.stopButton.Tag = "FtpManager,CanStop";
			this.stopButton.Text = "$ExplorerPage.Stop";
			this.stopButton.Click += new System.EventHandler(this.progressImage_Click);
			// 
			// refreshButton
			// 
			this.refreshButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.refreshButton.Image = (Image)resources.GetObject("refreshButton.Image");
			this.refreshButton.ImageTransparentColor = Color.Magenta;
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new Size(28, 28);
			this.refreshButton.Tag = "FtpManager,HasAny,NotWorking";
			this.refreshButton.Text = "$ExplorerPage.Refresh";
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// panelSeparator
			// 
			this.panelSeparator.Name = "panelSeparator";
			this.panelSeparator.Size = new Size(6, 31);
			// 
			// credentialsButton
			// 
			this.credentialsButton.AutoToolTip = false;
			this.credentialsButton.Font = new Font("Tahoma", 8.25F);
			this.credentialsButton.Image = (Image)resources.GetObject("credentialsButton.Image");
			this.credentialsButton.ImageTransparentColor = Color.Magenta;
			this.credentialsButton.Name = "credentialsButton";
			this.credentialsButton.Size = new Size(195, 28);
			this.credentialsButton.Text = "$ExplorerPage.ButtonCredentials";
			this.credentialsButton.Click += new System.EventHandler(this.credentialsButton_Click);
			// 
			// progressImage
			// 
			this.progressImage.Alignment = ToolStripItemAlignment.Right;
			this.progressImage.AutoToolTip = false;
			this.progressImage.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.progressImage.Image = (Image)resources.GetObject("progressImage.Image");
			this.progressImage.ImageTransparentColor = Color.Magenta;
			this.progressImage.Name = "progressImage";
			this.progressImage.Overflow = ToolStripItemOverflow.Never;
			this.progressImage.Size = new Size(28, 28);
			this.progressImage.Click += new System.EventHandler(this.progressImage_Click);
			// 
			// imageList
			// 
			this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
			this.imageList.TransparentColor = Color.Magenta;
			this.imageList.Images.SetKeyName(0, "file");
			this.imageList.Images.SetKeyName(1, "folder");
			// 
			// columnsMenu
			// 
			this.columnsMenu.Items.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem10});
			this.columnsMenu.Name = "columnsMenu";
			this.columnsMenu.Size = new Size(61, 10);
			this.columnsMenu.Opening += new CancelEventHandler(this.columnsMenu_Opening);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new Size(57, 6);
			// 
			// ftpGrid
			// 
			this.ftpGrid.AllowUserToAddRows = false;
			this.ftpGrid.AllowUserToDeleteRows = false;
			this.ftpGrid.AllowUserToOrderColumns = true;
			this.ftpGrid.AllowUserToResizeRows = false;
			this.ftpGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.ftpGrid.BackgroundColor = SystemColors.Window;
			this.ftpGrid.BorderStyle = BorderStyle.Fixed3D;
			this.ftpGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.ftpGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.ftpGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.FileName,
				this.Type,
				this.FileSize,
				this.ChangeDate});
			this.ftpGrid.ContextMenuStrip = this.columnsMenu;
			this.ftpGrid.Dock = DockStyle.Fill;
			this.ftpGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.ftpGrid.Location = new Point(0, 0);
			this.ftpGrid.Name = "ftpGrid";
			this.ftpGrid.ReadOnly = true;
			this.ftpGrid.RowHeadersVisible = false;
			this.ftpGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.ftpGrid.ScrollBars = ScrollBars.Vertical;
			this.ftpGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.ftpGrid.ShowCellErrors = false;
			this.ftpGrid.ShowCellToolTips = false;
			this.ftpGrid.ShowEditingIcon = false;
			this.ftpGrid.ShowRowErrors = false;
			this.ftpGrid.Size = new Size(1010, 587);
			this.ftpGrid.TabIndex = 3;
			this.ftpGrid.CellMouseClick += new DataGridViewCellMouseEventHandler(this.ftpGrid_CellMouseClick);
			this.ftpGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.ftpGrid_CellDoubleClick);
			this.ftpGrid.EnterPressed += new System.EventHandler(this.ftpGrid_EnterPressed);
			// 
			// FileName
			// 
			this.FileName.HeaderText = "$ExplorerPage.Name";
			this.FileName.Name = "FileName";
			this.FileName.ReadOnly = true;
			this.FileName.Width = 500;
			// 
			// Type
			// 
			this.Type.HeaderText = "$ExplorerPage.Type";
			this.Type.Name = "Type";
			this.Type.ReadOnly = true;
			// 
			// FileSize
			// 
			this.FileSize.HeaderText = "$ExplorerPage.Size";
			this.FileSize.Name = "FileSize";
			this.FileSize.ReadOnly = true;
			// 
			// ChangeDate
			// 
			this.ChangeDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.ChangeDate.HeaderText = "$ExplorerPage.ChangeDate";
			this.ChangeDate.Name = "ChangeDate";
			this.ChangeDate.ReadOnly = true;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "errorstate");
			this.imageList1.Images.SetKeyName(1, "nocred");
			this.imageList1.Images.SetKeyName(2, "hascred");
			this.imageList1.Images.SetKeyName(3, "normalstate");
			this.imageList1.Images.SetKeyName(4, "go");
			// 
			// FtpManagerPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.ftpGrid);
			this.Controls.Add(this.ftpMenu);
			this.Controls.Add(this.toolStrip);
			this.Name = "FtpManagerPage";
			this.Size = new Size(1010, 587);
			this.contextMenu.ResumeLayout(false);
			this.ftpMenu.ResumeLayout(false);
			this.ftpMenu.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.columnsMenu.ResumeLayout(false);
			((ISupportInitialize)this.ftpGrid).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ContextMenuStrip contextMenu;
		private MenuStrip ftpMenu;
		private ToolStripMenuItem managerFTPToolStripMenuItem;
		private ToolStrip toolStrip;
		private ToolStripLabel addressLabel;
		private ToolStripComboBox addressCombo;
		private ToolStripSeparator panelSeparator;
		private ToolStripButton credentialsButton;
		private ToolStripButton openButton;
		private BufferedDataGridView ftpGrid;
		private ImageList imageList;
		private ToolStripButton progressImage;
		private ToolStripSeparator panelSeparator2;
		private ToolStripMenuItem downloadFileToolStripMenuItem;
		private ToolStripLabel errorLabel;
		private ToolStripButton refreshButton;
		private ToolStripButton backButton;
		private ToolStripButton stopButton;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem openFTPToolStripMenuItem;
		private ToolStripMenuItem moveLevelupToolStripMenuItem;
		private ToolStripMenuItem stopConnectingToolStripMenuItem;
		private ToolStripMenuItem refreshCurrentFolderToolStripMenuItem;
		private ToolStripMenuItem setupcredentialsToolStripMenuItem;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem copyDownloadURLToolStripMenuItem;
		private ToolStripMenuItem copyallDownloadsURLsToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem refreshContextButton;
		private ContextMenuStrip columnsMenu;
		private ToolStripSeparator toolStripMenuItem10;
		private DataGridViewTextBoxColumn FileName;
		private DataGridViewTextBoxColumn Type;
		private DataGridViewTextBoxColumn FileSize;
		private DataGridViewTextBoxColumn ChangeDate;
		private ToolStripSeparator toolStripMenuItem4;
		private ToolStripMenuItem contextCopyFileAll;
		private ToolStripMenuItem contextCopyFile;
		private ToolStripSeparator toolStripMenuItem5;
		private ImageList imageList1;
	}
}
