namespace AldaVio.DownloadManager.Presentation
{
	partial class DownloadPage
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadPage));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.downloadMenu = new System.Windows.Forms.MenuStrip();
			this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyLinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyAllLinksMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.startMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pauseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.abortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.priorityMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.highMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.normalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.addButton = new System.Windows.Forms.ToolStripButton();
			this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.startButton = new System.Windows.Forms.ToolStripButton();
			this.pauseButton = new System.Windows.Forms.ToolStripButton();
			this.abortButton = new System.Windows.Forms.ToolStripButton();
			this.removeButton = new System.Windows.Forms.ToolStripButton();
			this.toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.priorityButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.highButtonItem = new System.Windows.Forms.ToolStripMenuItem();
			this.normalButtonItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lowButtonItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsButton = new System.Windows.Forms.ToolStripButton();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.startContextItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pauseContextItem = new System.Windows.Forms.ToolStripMenuItem();
			this.abortContextItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeContextItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.copyLinkContextItem = new System.Windows.Forms.ToolStripMenuItem();
			this.columnsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.displayOptionsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadGrid = new AldaVio.Workspace.Forms.BufferedDataGridView();
			this.Url = new System.Windows.Forms.DataGridViewColumn();
			this.Status = new System.Windows.Forms.DataGridViewColumn();
			this.Progress = new System.Windows.Forms.DataGridViewColumn();
			this.SizeBox = new System.Windows.Forms.DataGridViewColumn();
			this.Downloaded = new System.Windows.Forms.DataGridViewColumn();
			this.Speed = new System.Windows.Forms.DataGridViewColumn();
			this.TimeLeft = new System.Windows.Forms.DataGridViewColumn();
			this.Connections = new System.Windows.Forms.DataGridViewColumn();
			this.StartTime = new System.Windows.Forms.DataGridViewColumn();
			this.CompletedTime = new System.Windows.Forms.DataGridViewColumn();
			this.downloadMenu.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.contextMenu.SuspendLayout();
			this.columnsMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.downloadGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "All");
			this.imageList.Images.SetKeyName(1, "Default");
			this.imageList.Images.SetKeyName(2, "Started");
			this.imageList.Images.SetKeyName(3, "Paused");
			this.imageList.Images.SetKeyName(4, "Finished");
			this.imageList.Images.SetKeyName(5, "Failed");
			this.imageList.Images.SetKeyName(6, "Aborted");
			this.imageList.Images.SetKeyName(7, "Video");
			this.imageList.Images.SetKeyName(8, "Audio");
			this.imageList.Images.SetKeyName(9, "Image");
			this.imageList.Images.SetKeyName(10, "Document");
			this.imageList.Images.SetKeyName(11, "Archive");
			this.imageList.Images.SetKeyName(12, "Program");
			this.imageList.Images.SetKeyName(13, "Misc");
			// 
			// imageListSmall
			// 
			this.imageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSmall.ImageStream")));
			this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListSmall.Images.SetKeyName(0, "increase");
			this.imageListSmall.Images.SetKeyName(1, "decrease");
			this.imageListSmall.Images.SetKeyName(2, "nochange");
			this.imageListSmall.Images.SetKeyName(3, "high");
			this.imageListSmall.Images.SetKeyName(4, "normal");
			this.imageListSmall.Images.SetKeyName(5, "low");
			// 
			// downloadMenu
			// 
			this.downloadMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.editMenuItem,
				this.downloadsMenuItem});
			this.downloadMenu.Location = new System.Drawing.Point(0, 0);
			this.downloadMenu.Name = "downloadMenu";
			this.downloadMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.downloadMenu.Size = new System.Drawing.Size(1010, 24);
			this.downloadMenu.TabIndex = 1;
			this.downloadMenu.Visible = false;
			// 
			// editMenuItem
			// 
			this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyLinkMenuItem,
				this.copyAllLinksMenuItem});
			this.editMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.editMenuItem.MergeIndex = 1;
			this.editMenuItem.Name = "editMenuItem";
			this.editMenuItem.Text = "$MainForm.Edit";
			// 
			// copyLinkMenuItem
			// 
			this.copyLinkMenuItem.Name = "copyLinkMenuItem";
			this.copyLinkMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyLinkMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.copyLinkMenuItem.Text = "$DownloadPage.CopyLinks";
			this.copyLinkMenuItem.Click += new System.EventHandler(this.copyLinkMenuItem_Click);
			// 
			// copyAllLinksMenuItem
			// 
			this.copyAllLinksMenuItem.Name = "copyAllLinksMenuItem";
			this.copyAllLinksMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.C)));
			this.copyAllLinksMenuItem.Tag = "DownloadManager,HasAny";
			this.copyAllLinksMenuItem.Text = "$DownloadPage.CopyAllLinks";
			this.copyAllLinksMenuItem.Click += new System.EventHandler(this.copyAllLinksMenuItem_Click);
			// 
			// downloadsMenuItem
			// 
			this.downloadsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.addMenuItem,
				this.menuSeparator1,
				this.startMenuItem,
				this.pauseMenuItem,
				this.abortMenuItem,
				this.removeMenuItem,
				this.menuSeparator2,
				this.priorityMenuItem,
				this.menuSeparator3,
				this.optionsMenuItem});
			this.downloadsMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.downloadsMenuItem.MergeIndex = 3;
			this.downloadsMenuItem.Name = "downloadsMenuItem";
			this.downloadsMenuItem.Text = "$DownloadPage.Menu";
			// 
			// addMenuItem
			// 
			this.addMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addMenuItem.Image")));
			this.addMenuItem.Name = "addMenuItem";
			this.addMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.addMenuItem.Text = "$DownloadPage.Add";
			this.addMenuItem.Click += new System.EventHandler(this.addButton_Click);
			// 
			// startMenuItem
			// 
			this.startMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("startMenuItem.Image")));
			this.startMenuItem.Name = "startMenuItem";
			this.startMenuItem.Tag = "DownloadManager,NotWorking";
			this.startMenuItem.Text = "$DownloadPage.Start";
			this.startMenuItem.Click += new System.EventHandler(this.startButton_Click);
			// 
			// pauseMenuItem
			// 
			this.pauseMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pauseMenuItem.Image")));
			this.pauseMenuItem.Name = "pauseMenuItem";
			this.pauseMenuItem.Tag = "DownloadManager,CanStop";
			this.pauseMenuItem.Text = "$DownloadPage.Pause";
			this.pauseMenuItem.Click += new System.EventHandler(this.pauseButton_Click);
			// 
			// abortMenuItem
			// 
			this.abortMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("abortMenuItem.Image")));
			this.abortMenuItem.Name = "abortMenuItem";
			this.abortMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.abortMenuItem.Text = "$DownloadPage.Abort";
			this.abortMenuItem.Click += new System.EventHandler(this.abortButton_Click);
			// 
			// removeMenuItem
			// 
			this.removeMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("removeMenuItem.Image")));
			this.removeMenuItem.Name = "removeMenuItem";
			this.removeMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.removeMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.removeMenuItem.Text = "$DownloadPage.Remove";
			this.removeMenuItem.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// priorityMenuItem
			// 
			this.priorityMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.highMenuItem,
				this.normalMenuItem,
				this.lowMenuItem});
			this.priorityMenuItem.Name = "priorityMenuItem";
			this.priorityMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.priorityMenuItem.Text = "$DownloadPage.Priority";
			// 
			// highMenuItem
			// 
			this.highMenuItem.Name = "highMenuItem";
			this.highMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.highMenuItem.Text = "$DownloadPriority.High";
			this.highMenuItem.Click += new System.EventHandler(this.highButton_Click);
			// 
			// normalMenuItem
			// 
			this.normalMenuItem.Name = "normalMenuItem";
			this.normalMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.normalMenuItem.Text = "$DownloadPriority.Normal";
			this.normalMenuItem.Click += new System.EventHandler(this.normalButton_Click);
			// 
			// lowMenuItem
			// 
			this.lowMenuItem.Name = "lowMenuItem";
			this.lowMenuItem.Tag = "DownloadManager,HasCurrentAny";
			this.lowMenuItem.Text = "$DownloadPriority.Low";
			this.lowMenuItem.Click += new System.EventHandler(this.lowButton_Click);
			// 
			// optionsMenuItem
			// 
			this.optionsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("optionsMenuItem.Image")));
			this.optionsMenuItem.Name = "optionsMenuItem";
			this.optionsMenuItem.Text = "$DownloadPage.Options";
			this.optionsMenuItem.Click += new System.EventHandler(this.optionsButton_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.addButton,
				this.toolSeparator1,
				this.startButton,
				this.pauseButton,
				this.abortButton,
				this.removeButton,
				this.toolSeparator2,
				this.priorityButton,
				this.optionsButton});
			this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip.Size = new System.Drawing.Size(1010, 25);
			this.toolStrip.Stretch = true;
			this.toolStrip.TabIndex = 2;
			this.toolStrip.Visible = false;
			// 
			// addButton
			// 
			this.addButton.Image = ((System.Drawing.Image)(resources.GetObject("addButton.Image")));
			this.addButton.Name = "addButton";
			this.addButton.Text = "$DownloadPage.Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// startButton
			// 
			this.startButton.Image = ((System.Drawing.Image)(resources.GetObject("startButton.Image")));
			this.startButton.Name = "startButton";
			this.startButton.Tag = "DownloadManager,NotWorking";
			this.startButton.Text = "$DownloadPage.Start";
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// pauseButton
			// 
			this.pauseButton.Image = ((System.Drawing.Image)(resources.GetObject("pauseButton.Image")));
			this.pauseButton.Name = "pauseButton";
			this.pauseButton.Tag = "DownloadManager,CanStop";
			this.pauseButton.Text = "$DownloadPage.Pause";
			this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
			// 
			// abortButton
			// 
			this.abortButton.Image = ((System.Drawing.Image)(resources.GetObject("abortButton.Image")));
			this.abortButton.Name = "abortButton";
			this.abortButton.Tag = "DownloadManager,HasCurrentAny";
			this.abortButton.Text = "$DownloadPage.Abort";
			this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Image = ((System.Drawing.Image)(resources.GetObject("removeButton.Image")));
			this.removeButton.Name = "removeButton";
			this.removeButton.Tag = "DownloadManager,HasCurrentAny";
			this.removeButton.Text = "$DownloadPage.Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// priorityButton
			// 
			this.priorityButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.highButtonItem,
				this.normalButtonItem,
				this.lowButtonItem});
			this.priorityButton.Image = ((System.Drawing.Image)(resources.GetObject("priorityButton.Image")));
			this.priorityButton.Name = "priorityButton";
			this.priorityButton.Tag = "DownloadManager,HasCurrentAny";
			this.priorityButton.Text = "$DownloadPage.Priority";
			// 
			// highButtonItem
			// 
			this.highButtonItem.Name = "highButtonItem";
			this.highButtonItem.Tag = "DownloadManager,HasCurrentAny";
			this.highButtonItem.Text = "$DownloadPriority.High";
			this.highButtonItem.Click += new System.EventHandler(this.highButton_Click);
			// 
			// normalButtonItem
			// 
			this.normalButtonItem.Name = "normalButtonItem";
			this.normalButtonItem.Tag = "DownloadManager,HasCurrentAny";
			this.normalButtonItem.Text = "$DownloadPriority.Normal";
			this.normalButtonItem.Click += new System.EventHandler(this.normalButton_Click);
			// 
			// lowButtonItem
			// 
			this.lowButtonItem.Name = "lowButtonItem";
			this.lowButtonItem.Tag = "DownloadManager,HasCurrentAny";
			this.lowButtonItem.Text = "$DownloadPriority.Low";
			this.lowButtonItem.Click += new System.EventHandler(this.lowButton_Click);
			// 
			// optionsButton
			// 
			this.optionsButton.Image = ((System.Drawing.Image)(resources.GetObject("optionsButton.Image")));
			this.optionsButton.Name = "optionsButton";
			this.optionsButton.Text = "$DownloadPage.Options";
			this.optionsButton.Click += new System.EventHandler(this.optionsButton_Click);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.startContextItem,
				this.pauseContextItem,
				this.abortContextItem,
				this.removeContextItem,
				this.contextSeparator1,
				this.copyLinkContextItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			// 
			// startContextItem
			// 
			this.startContextItem.Name = "startContextItem";
			this.startContextItem.Tag = "DownloadManager,NotWorking";
			this.startContextItem.Text = "$DownloadPage.Start";
			this.startContextItem.Click += new System.EventHandler(this.startButton_Click);
			// 
			// pauseContextItem
			// 
			this.pauseContextItem.Name = "pauseContextItem";
			this.pauseContextItem.Tag = "DownloadManager,CanStop";
			this.pauseContextItem.Text = "$DownloadPage.Pause";
			this.pauseContextItem.Click += new System.EventHandler(this.pauseButton_Click);
			// 
			// abortContextItem
			// 
			this.abortContextItem.Name = "abortContextItem";
			this.abortContextItem.Tag = "DownloadManager,HasCurrentAny";
			this.abortContextItem.Text = "$DownloadPage.Abort";
			this.abortContextItem.Click += new System.EventHandler(this.abortButton_Click);
			// 
			// removeContextItem
			// 
			this.removeContextItem.Name = "removeContextItem";
			this.removeContextItem.Tag = "DownloadManager,HasCurrentAny";
			this.removeContextItem.Text = "$DownloadPage.Remove";
			this.removeContextItem.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// copyLinkContextItem
			// 
			this.copyLinkContextItem.Name = "copyLinkContextItem";
			this.copyLinkContextItem.Tag = "DownloadManager,HasCurrentAny";
			this.copyLinkContextItem.Text = "$DownloadPage.CopyLinks";
			this.copyLinkContextItem.Click += new System.EventHandler(this.copyLinkMenuItem_Click);
			// 
			// columnsMenu
			// 
			this.columnsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.displayOptionsItem});
			this.columnsMenu.Name = "columnsMenu";
			// 
			// displayOptionsItem
			// 
			this.displayOptionsItem.Name = "displayOptionsItem";
			this.displayOptionsItem.Text = "$DownloadPage.DisplayOptions";
			this.displayOptionsItem.Click += new System.EventHandler(this.displayOptionsItem_Click);
			// 
			// downloadGrid
			// 
			this.downloadGrid.AllowUserToAddRows = false;
			this.downloadGrid.AllowUserToDeleteRows = false;
			this.downloadGrid.AllowUserToOrderColumns = true;
			this.downloadGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.downloadGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.downloadGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.downloadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.downloadGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.Url,
				this.Status,
				this.Progress,
				this.SizeBox,
				this.Downloaded,
				this.Speed,
				this.TimeLeft,
				this.Connections,
				this.StartTime,
				this.CompletedTime});
			this.downloadGrid.ContextMenuStrip = this.columnsMenu;
			this.downloadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.downloadGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.downloadGrid.Location = new System.Drawing.Point(0, 0);
			this.downloadGrid.Name = "downloadGrid";
			this.downloadGrid.ReadOnly = true;
			this.downloadGrid.RowHeadersVisible = false;
			this.downloadGrid.RowTemplate.Height = 20;
			this.downloadGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.downloadGrid.ShowCellErrors = false;
			this.downloadGrid.ShowCellToolTips = false;
			this.downloadGrid.ShowEditingIcon = false;
			this.downloadGrid.ShowRowErrors = false;
			this.downloadGrid.Size = new System.Drawing.Size(1010, 587);
			this.downloadGrid.TabIndex = 3;
			this.downloadGrid.SelectionChanged += new System.EventHandler(this.downloadGrid_SelectionChanged);
			// 
			// Url
			// 
			this.Url.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewIconCell<string>();
			this.Url.HeaderText = "$DownloadPage.Name";
			this.Url.Name = "Url";
			this.Url.Width = 260;
			// 
			// Status
			// 
			this.Status.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewTextCell();
			this.Status.HeaderText = "$DownloadPage.Status";
			this.Status.Name = "Status";
			this.Status.Width = 80;
			// 
			// Progress
			// 
			this.Progress.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewProgressBarCell();
			this.Progress.HeaderText = "$DownloadPage.Progress";
			this.Progress.Name = "Progress";
			this.Progress.Width = 140;
			// 
			// SizeBox
			// 
			this.SizeBox.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewSizeCell();
			this.SizeBox.HeaderText = "$DownloadPage.Size";
			this.SizeBox.Name = "SizeBox";
			this.SizeBox.Width = 80;
			// 
			// Downloaded
			// 
			this.Downloaded.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewSizeCell();
			this.Downloaded.HeaderText = "$DownloadPage.Downloaded";
			this.Downloaded.Name = "Downloaded";
			this.Downloaded.Width = 80;
			// 
			// Speed
			// 
			this.Speed.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewSpeedCell();
			this.Speed.HeaderText = "$DownloadPage.Speed";
			this.Speed.Name = "Speed";
			this.Speed.Width = 90;
			// 
			// TimeLeft
			// 
			this.TimeLeft.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewTimeCell();
			this.TimeLeft.HeaderText = "$DownloadPage.TimeLeft";
			this.TimeLeft.Name = "TimeLeft";
			this.TimeLeft.Width = 70;
			// 
			// Connections
			// 
			this.Connections.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewIntegerCell();
			this.Connections.HeaderText = "$DownloadPage.Connections";
			this.Connections.Name = "Connections";
			this.Connections.Width = 70;
			// 
			// StartTime
			// 
			this.StartTime.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewDateCell();
			this.StartTime.HeaderText = "$DownloadPage.StartTime";
			this.StartTime.Name = "StartTime";
			this.StartTime.Width = 110;
			// 
			// CompletedTime
			// 
			this.CompletedTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.CompletedTime.CellTemplate = new AldaVio.Workspace.Forms.DataGridViewDateCell();
			this.CompletedTime.HeaderText = "$DownloadPage.CompletedTime";
			this.CompletedTime.Name = "CompletedTime";
			// 
			// DownloadPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.downloadGrid);
			this.Controls.Add(this.downloadMenu);
			this.Controls.Add(this.toolStrip);
			this.Name = "DownloadPage";
			this.Size = new System.Drawing.Size(1010, 587);
			this.downloadMenu.ResumeLayout(false);
			this.downloadMenu.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.contextMenu.ResumeLayout(false);
			this.columnsMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.downloadGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ImageList imageListSmall;
		private System.Windows.Forms.MenuStrip downloadMenu;
		private System.Windows.Forms.ToolStripMenuItem editMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyLinkMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyAllLinksMenuItem;
		private System.Windows.Forms.ToolStripMenuItem downloadsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addMenuItem;
		private System.Windows.Forms.ToolStripSeparator menuSeparator1;
		private System.Windows.Forms.ToolStripMenuItem startMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pauseMenuItem;
		private System.Windows.Forms.ToolStripMenuItem abortMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
		private System.Windows.Forms.ToolStripSeparator menuSeparator2;
		private System.Windows.Forms.ToolStripMenuItem priorityMenuItem;
		private System.Windows.Forms.ToolStripMenuItem highMenuItem;
		private System.Windows.Forms.ToolStripMenuItem normalMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lowMenuItem;
		private System.Windows.Forms.ToolStripSeparator menuSeparator3;
		private System.Windows.Forms.ToolStripMenuItem optionsMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton addButton;
		private System.Windows.Forms.ToolStripSeparator toolSeparator1;
		private System.Windows.Forms.ToolStripButton startButton;
		private System.Windows.Forms.ToolStripButton pauseButton;
		private System.Windows.Forms.ToolStripButton abortButton;
		private System.Windows.Forms.ToolStripButton removeButton;
		private System.Windows.Forms.ToolStripSeparator toolSeparator2;
		private System.Windows.Forms.ToolStripDropDownButton priorityButton;
		private System.Windows.Forms.ToolStripMenuItem highButtonItem;
		private System.Windows.Forms.ToolStripMenuItem normalButtonItem;
		private System.Windows.Forms.ToolStripMenuItem lowButtonItem;
		private System.Windows.Forms.ToolStripButton optionsButton;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem startContextItem;
		private System.Windows.Forms.ToolStripMenuItem pauseContextItem;
		private System.Windows.Forms.ToolStripMenuItem abortContextItem;
		private System.Windows.Forms.ToolStripMenuItem removeContextItem;
		private System.Windows.Forms.ToolStripSeparator contextSeparator1;
		private System.Windows.Forms.ToolStripMenuItem copyLinkContextItem;
		private System.Windows.Forms.ContextMenuStrip columnsMenu;
		private System.Windows.Forms.ToolStripMenuItem displayOptionsItem;
		private AldaVio.Workspace.Forms.BufferedDataGridView downloadGrid;
		private System.Windows.Forms.DataGridViewColumn Url;
		private System.Windows.Forms.DataGridViewColumn Status;
		private System.Windows.Forms.DataGridViewColumn Progress;
		private System.Windows.Forms.DataGridViewColumn SizeBox;
		private System.Windows.Forms.DataGridViewColumn Downloaded;
		private System.Windows.Forms.DataGridViewColumn Speed;
		private System.Windows.Forms.DataGridViewColumn TimeLeft;
		private System.Windows.Forms.DataGridViewColumn Connections;
		private System.Windows.Forms.DataGridViewColumn StartTime;
		private System.Windows.Forms.DataGridViewColumn CompletedTime;
	}
}
