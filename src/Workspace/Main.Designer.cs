namespace AldaVio.Workspace
{
    partial class Main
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
            this.toolContainer = new System.Windows.Forms.ToolStripContainer();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadPageItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ftpPageItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hostPageItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.statusBarItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigationPaneItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activeDownloadsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.downloadPageButton = new System.Windows.Forms.ToolStripButton();
            this.ftpPageButton = new System.Windows.Forms.ToolStripButton();
            this.hostPageButton = new System.Windows.Forms.ToolStripButton();
            this.leftSplit = new System.Windows.Forms.SplitContainer();
            this.mainSplit = new System.Windows.Forms.SplitContainer();
            this.logView = new AldaVio.Workspace.Forms.BufferedDataGridView();
            this.numberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.messageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.logMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyLogItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyAllLogItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveLogItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.stateTimer = new System.Windows.Forms.Timer(this.components);
            this.toolContainer.ContentPanel.SuspendLayout();
            this.toolContainer.TopToolStripPanel.SuspendLayout();
            this.toolContainer.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.leftSplit.Panel2.SuspendLayout();
            this.leftSplit.SuspendLayout();
            this.mainSplit.Panel2.SuspendLayout();
            this.mainSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logView)).BeginInit();
            this.logMenu.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolContainer
            // 
            this.toolContainer.ContentPanel.Controls.Add(this.leftSplit);
            this.toolContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolContainer.Name = "toolContainer";
            this.toolContainer.TopToolStripPanel.Controls.Add(this.mainMenu);
            this.toolContainer.TopToolStripPanel.Controls.Add(this.toolBar);
            // 
            // mainMenu
            // 
            this.mainMenu.Dock = System.Windows.Forms.DockStyle.None;
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.editMenu,
            this.viewMenu,
            this.toolsMenu});
            this.mainMenu.Name = "mainMenu";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "$MainForm.File";
            // 
            // exitItem
            // 
            this.exitItem.Name = "exitItem";
            this.exitItem.Text = "$MainForm.Exit";
            this.exitItem.Click += new System.EventHandler(this.exitItem_Click);
            // 
            // editMenu
            // 
            this.editMenu.Name = "editMenu";
            this.editMenu.Text = "$MainForm.Edit";
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadPageItem,
            this.ftpPageItem,
            this.hostPageItem,
            this.viewSeparator,
            this.statusBarItem,
            this.toolBarItem,
            this.navigationPaneItem,
            this.logItem,
            this.activeDownloadsItem});
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Text = "$MainForm.View";
            // 
            // downloadPageItem
            // 
            this.downloadPageItem.Name = "downloadPageItem";
            this.downloadPageItem.Tag = "View,DownloadPage";
            this.downloadPageItem.Text = "$MainForm.DownloadPage";
            this.downloadPageItem.Click += new System.EventHandler(this.downloadPageItem_Click);
            // 
            // ftpPageItem
            // 
            this.ftpPageItem.Name = "ftpPageItem";
            this.ftpPageItem.Tag = "View,FtpManagerPage";
            this.ftpPageItem.Text = "$MainForm.FtpPage";
            this.ftpPageItem.Click += new System.EventHandler(this.ftpPageItem_Click);
            // 
            // hostPageItem
            // 
            this.hostPageItem.Name = "hostPageItem";
            this.hostPageItem.Tag = "View,HostManagerPage";
            this.hostPageItem.Text = "$MainForm.HostPage";
            this.hostPageItem.Click += new System.EventHandler(this.hostPageItem_Click);
            // 
            // statusBarItem
            // 
            this.statusBarItem.Name = "statusBarItem";
            this.statusBarItem.Tag = "View,StatusBar";
            this.statusBarItem.Text = "$MainForm.StatusBar";
            this.statusBarItem.Click += new System.EventHandler(this.statusBarItem_Click);
            // 
            // toolBarItem
            // 
            this.toolBarItem.Name = "toolBarItem";
            this.toolBarItem.Tag = "View,ToolBar";
            this.toolBarItem.Text = "$MainForm.ToolBar";
            this.toolBarItem.Click += new System.EventHandler(this.toolBarItem_Click);
            // 
            // navigationPaneItem
            // 
            this.navigationPaneItem.Name = "navigationPaneItem";
            this.navigationPaneItem.Tag = "View,NavigationPane";
            this.navigationPaneItem.Text = "$MainForm.NavigationPane";
            this.navigationPaneItem.Click += new System.EventHandler(this.navigationPaneItem_Click);
            // 
            // logItem
            // 
            this.logItem.Name = "logItem";
            this.logItem.Tag = "View,Log";
            this.logItem.Text = "$MainForm.Log";
            this.logItem.Click += new System.EventHandler(this.logItem_Click);
            // 
            // activeDownloadsItem
            // 
            this.activeDownloadsItem.Name = "activeDownloadsItem";
            this.activeDownloadsItem.Tag = "View,ActiveDownloads";
            this.activeDownloadsItem.Text = "$MainForm.ActiveDownloads";
            this.activeDownloadsItem.Click += new System.EventHandler(this.activeDownloadsItem_Click);
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsItem});
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Text = "$MainForm.Tools";
            // 
            // optionsItem
            // 
            this.optionsItem.Name = "optionsItem";
            this.optionsItem.Text = "$MainForm.Options";
            this.optionsItem.Click += new System.EventHandler(this.optionsItem_Click);
            // 
            // toolBar
            // 
            this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.downloadPageButton,
            this.ftpPageButton,
            this.hostPageButton});
            this.toolBar.Name = "toolBar";
            this.toolBar.Stretch = true;
            this.toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
            // 
            // downloadPageButton
            // 
            this.downloadPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.downloadPageButton.Name = "downloadPageButton";
            this.downloadPageButton.Tag = "View,DownloadPage";
            this.downloadPageButton.Text = "$MainForm.DownloadPage";
            this.downloadPageButton.Click += new System.EventHandler(this.downloadPageItem_Click);
            // 
            // ftpPageButton
            // 
            this.ftpPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ftpPageButton.Name = "ftpPageButton";
            this.ftpPageButton.Tag = "View,FtpManagerPage";
            this.ftpPageButton.Text = "$MainForm.FtpPage";
            this.ftpPageButton.Click += new System.EventHandler(this.ftpPageItem_Click);
            // 
            // hostPageButton
            // 
            this.hostPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.hostPageButton.Name = "hostPageButton";
            this.hostPageButton.Tag = "View,HostManagerPage";
            this.hostPageButton.Text = "$MainForm.HostPage";
            this.hostPageButton.Click += new System.EventHandler(this.hostPageItem_Click);
            // 
            // leftSplit
            // 
            this.leftSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.leftSplit.Name = "leftSplit";
            this.leftSplit.Panel2.Controls.Add(this.mainSplit);
            this.leftSplit.Size = new System.Drawing.Size(900, 520);
            this.leftSplit.SplitterDistance = 190;
            // 
            // mainSplit
            // 
            this.mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplit.Name = "mainSplit";
            this.mainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mainSplit.Panel2.Controls.Add(this.logView);
            this.mainSplit.Size = new System.Drawing.Size(706, 520);
            this.mainSplit.SplitterDistance = 340;
            // 
            // logView
            // 
            this.logView.AllowUserToAddRows = false;
            this.logView.AllowUserToDeleteRows = false;
            this.logView.AllowUserToResizeRows = false;
            this.logView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.logView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.logView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberColumn,
            this.dateColumn,
            this.timeColumn,
            this.messageColumn});
            this.logView.ContextMenuStrip = this.logMenu;
            this.logView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logView.Name = "logView";
            this.logView.ReadOnly = true;
            this.logView.RowHeadersVisible = false;
            this.logView.RowTemplate.Height = 18;
            this.logView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // numberColumn
            // 
            this.numberColumn.HeaderText = "$Log.Number";
            this.numberColumn.Name = "Number";
            this.numberColumn.Width = 50;
            // 
            // dateColumn
            // 
            this.dateColumn.HeaderText = "$Log.Date";
            this.dateColumn.Name = "Date";
            this.dateColumn.Width = 80;
            // 
            // timeColumn
            // 
            this.timeColumn.HeaderText = "$Log.Time";
            this.timeColumn.Name = "Time";
            this.timeColumn.Width = 70;
            // 
            // messageColumn
            // 
            this.messageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.messageColumn.HeaderText = "$Log.Message";
            this.messageColumn.Name = "Message";
            // 
            // logMenu
            // 
            this.logMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyLogItem,
            this.copyAllLogItem,
            this.clearLogItem,
            this.logSeparator,
            this.saveLogItem});
            this.logMenu.Name = "logMenu";
            this.logMenu.Opening += new System.ComponentModel.CancelEventHandler(this.logMenu_Opening);
            // 
            // copyLogItem
            // 
            this.copyLogItem.Name = "copyLogItem";
            this.copyLogItem.Tag = "Log,HasCurrentAny";
            this.copyLogItem.Text = "$Log.Copy";
            this.copyLogItem.Click += new System.EventHandler(this.copyLogItem_Click);
            // 
            // copyAllLogItem
            // 
            this.copyAllLogItem.Name = "copyAllLogItem";
            this.copyAllLogItem.Tag = "Log,HasAny";
            this.copyAllLogItem.Text = "$Log.CopyAll";
            this.copyAllLogItem.Click += new System.EventHandler(this.copyAllLogItem_Click);
            // 
            // clearLogItem
            // 
            this.clearLogItem.Name = "clearLogItem";
            this.clearLogItem.Tag = "Log,HasAny";
            this.clearLogItem.Text = "$Log.Clear";
            this.clearLogItem.Click += new System.EventHandler(this.clearLogItem_Click);
            // 
            // saveLogItem
            // 
            this.saveLogItem.Name = "saveLogItem";
            this.saveLogItem.Tag = "Log,HasAny";
            this.saveLogItem.Text = "$Log.Save";
            this.saveLogItem.Click += new System.EventHandler(this.saveLogItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.AutoSize = false;
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(900, 22);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stateTimer
            // 
            this.stateTimer.Interval = 300;
            this.stateTimer.Tick += new System.EventHandler(this.stateTimer_Tick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1070, 620);
            this.Controls.Add(this.toolContainer);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "$MainForm.Title";
            this.toolContainer.ContentPanel.ResumeLayout(false);
            this.toolContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolContainer.TopToolStripPanel.PerformLayout();
            this.toolContainer.ResumeLayout(false);
            this.toolContainer.PerformLayout();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.leftSplit.Panel2.ResumeLayout(false);
            this.leftSplit.ResumeLayout(false);
            this.mainSplit.Panel2.ResumeLayout(false);
            this.mainSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logView)).EndInit();
            this.logMenu.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStripContainer toolContainer;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem exitItem;
        private System.Windows.Forms.ToolStripMenuItem editMenu;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem downloadPageItem;
        private System.Windows.Forms.ToolStripMenuItem ftpPageItem;
        private System.Windows.Forms.ToolStripMenuItem hostPageItem;
        private System.Windows.Forms.ToolStripSeparator viewSeparator;
        private System.Windows.Forms.ToolStripMenuItem statusBarItem;
        private System.Windows.Forms.ToolStripMenuItem toolBarItem;
        private System.Windows.Forms.ToolStripMenuItem navigationPaneItem;
        private System.Windows.Forms.ToolStripMenuItem logItem;
        private System.Windows.Forms.ToolStripMenuItem activeDownloadsItem;
        private System.Windows.Forms.ToolStripMenuItem toolsMenu;
        private System.Windows.Forms.ToolStripMenuItem optionsItem;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton downloadPageButton;
        private System.Windows.Forms.ToolStripButton ftpPageButton;
        private System.Windows.Forms.ToolStripButton hostPageButton;
        private System.Windows.Forms.SplitContainer leftSplit;
        private System.Windows.Forms.SplitContainer mainSplit;
        private AldaVio.Workspace.Forms.BufferedDataGridView logView;
        private System.Windows.Forms.DataGridViewTextBoxColumn numberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn messageColumn;
        private System.Windows.Forms.ContextMenuStrip logMenu;
        private System.Windows.Forms.ToolStripMenuItem copyLogItem;
        private System.Windows.Forms.ToolStripMenuItem copyAllLogItem;
        private System.Windows.Forms.ToolStripMenuItem clearLogItem;
        private System.Windows.Forms.ToolStripSeparator logSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveLogItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.Timer stateTimer;
    }
}
