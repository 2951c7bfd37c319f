namespace AldaVio.DownloadManager.Presentation
{
	partial class UrlSpiderDialog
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UrlSpiderDialog));
			this.linkLabel = new System.Windows.Forms.Label();
			this.linkTextBox = new System.Windows.Forms.TextBox();
			this.listLabel = new System.Windows.Forms.Label();
			this.linkListBox = new System.Windows.Forms.CheckedListBox();
			this.copyButton = new System.Windows.Forms.Button();
			this.downloadButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.maskTextBox = new System.Windows.Forms.TextBox();
			this.maskLabel = new System.Windows.Forms.Label();
			this.crawlButton = new System.Windows.Forms.Button();
			this.outputPanel = new System.Windows.Forms.Panel();
			this.resultLabel = new System.Windows.Forms.Label();
			this.marque = new System.Windows.Forms.PictureBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.selectAllItem = new System.Windows.Forms.MenuItem();
			this.foundLabel = new System.Windows.Forms.Label();
			this.outputBorderListBox = new System.Windows.Forms.ListBox();
			this.outputPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.marque)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// linkLabel
			// 
			this.linkLabel.AutoSize = true;
			this.linkLabel.Location = new System.Drawing.Point(12, 9);
			this.linkLabel.Name = "linkLabel";
			this.linkLabel.Size = new System.Drawing.Size(129, 13);
			this.linkLabel.TabIndex = 0;
			this.linkLabel.Text = "UrlSpiderDialog.LinkLabel";
			// 
			// linkTextBox
			// 
			this.linkTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.linkTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.linkTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
			this.errorProvider.SetIconPadding(this.linkTextBox, -20);
			this.linkTextBox.Location = new System.Drawing.Point(15, 25);
			this.linkTextBox.Name = "linkTextBox";
			this.linkTextBox.Size = new System.Drawing.Size(317, 20);
			this.linkTextBox.TabIndex = 1;
			// 
			// listLabel
			// 
			this.listLabel.AutoSize = true;
			this.listLabel.Location = new System.Drawing.Point(12, 142);
			this.listLabel.Name = "listLabel";
			this.listLabel.Size = new System.Drawing.Size(125, 13);
			this.listLabel.TabIndex = 5;
			this.listLabel.Text = "UrlSpiderDialog.ListLabel";
			// 
			// linkListBox
			// 
			this.linkListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.linkListBox.CheckOnClick = true;
			this.linkListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkListBox.FormattingEnabled = true;
			this.linkListBox.IntegralHeight = false;
			this.linkListBox.Location = new System.Drawing.Point(0, 0);
			this.linkListBox.Name = "linkListBox";
			this.linkListBox.Size = new System.Drawing.Size(313, 247);
			this.linkListBox.TabIndex = 6;
			// 
			// copyButton
			// 
			this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.copyButton.Location = new System.Drawing.Point(15, 423);
			this.copyButton.Name = "copyButton";
			this.copyButton.Size = new System.Drawing.Size(75, 23);
			this.copyButton.TabIndex = 7;
			this.copyButton.Text = "UrlSpiderDialog.CopyButton";
			this.copyButton.UseVisualStyleBackColor = true;
			this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
			// 
			// downloadButton
			// 
			this.downloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.downloadButton.Location = new System.Drawing.Point(96, 423);
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Size = new System.Drawing.Size(75, 23);
			this.downloadButton.TabIndex = 8;
			this.downloadButton.Text = "UrlSpiderDialog.DownloadButton";
			this.downloadButton.UseVisualStyleBackColor = true;
			this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(257, 423);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 9;
			this.closeButton.Text = "UrlSpiderDialog.CloseButton";
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// maskTextBox
			// 
			this.maskTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.maskTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.AllUrl;
			this.maskTextBox.Location = new System.Drawing.Point(15, 73);
			this.maskTextBox.Name = "maskTextBox";
			this.maskTextBox.Size = new System.Drawing.Size(317, 20);
			this.maskTextBox.TabIndex = 3;
			// 
			// maskLabel
			// 
			this.maskLabel.AutoSize = true;
			this.maskLabel.Location = new System.Drawing.Point(12, 57);
			this.maskLabel.Name = "maskLabel";
			this.maskLabel.Size = new System.Drawing.Size(135, 13);
			this.maskLabel.TabIndex = 2;
			this.maskLabel.Text = "UrlSpiderDialog.MaskLabel";
			// 
			// crawlButton
			// 
			this.crawlButton.Location = new System.Drawing.Point(15, 104);
			this.crawlButton.Name = "crawlButton";
			this.crawlButton.Size = new System.Drawing.Size(105, 23);
			this.crawlButton.TabIndex = 4;
			this.crawlButton.Text = "UrlSpiderDialog.CrawlButton";
			this.crawlButton.UseVisualStyleBackColor = true;
			this.crawlButton.Click += new System.EventHandler(this.crawlButton_Click);
			// 
			// outputPanel
			// 
			this.outputPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.outputPanel.BackColor = System.Drawing.SystemColors.Window;
			this.outputPanel.Controls.Add(this.linkListBox);
			this.outputPanel.Controls.Add(this.resultLabel);
			this.outputPanel.Location = new System.Drawing.Point(17, 160);
			this.outputPanel.Name = "outputPanel";
			this.outputPanel.Size = new System.Drawing.Size(313, 247);
			this.outputPanel.TabIndex = 10;
			// 
			// resultLabel
			// 
			this.resultLabel.BackColor = System.Drawing.SystemColors.Window;
			this.resultLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultLabel.ForeColor = System.Drawing.SystemColors.GrayText;
			this.resultLabel.Location = new System.Drawing.Point(0, 0);
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Size = new System.Drawing.Size(313, 247);
			this.resultLabel.TabIndex = 0;
			this.resultLabel.Text = "Sorry, an unexpected error occured while trying to open a specified URL:";
			this.resultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.resultLabel.Visible = false;
			// 
			// marque
			// 
			this.marque.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.marque.Image = ((System.Drawing.Image)(resources.GetObject("marque.Image")));
			this.marque.Location = new System.Drawing.Point(312, 106);
			this.marque.Name = "marque";
			this.marque.Size = new System.Drawing.Size(20, 18);
			this.marque.TabIndex = 11;
			this.marque.TabStop = false;
			this.marque.Visible = false;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.selectAllItem});
			// 
			// selectAllItem
			// 
			this.selectAllItem.Index = 0;
			this.selectAllItem.Text = "UrlSpiderDialog.SelectAllItem";
			this.selectAllItem.Click += new System.EventHandler(this.selectAllItem_Click);
			// 
			// foundLabel
			// 
			this.foundLabel.AutoSize = true;
			this.foundLabel.ForeColor = System.Drawing.Color.Blue;
			this.foundLabel.Location = new System.Drawing.Point(308, 142);
			this.foundLabel.Name = "foundLabel";
			this.foundLabel.Size = new System.Drawing.Size(27, 13);
			this.foundLabel.TabIndex = 12;
			this.foundLabel.Text = "({0})";
			this.foundLabel.Visible = false;
			// 
			// outputBorderListBox
			// 
			this.outputBorderListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.outputBorderListBox.Enabled = false;
			this.outputBorderListBox.IntegralHeight = false;
			this.outputBorderListBox.Location = new System.Drawing.Point(15, 158);
			this.outputBorderListBox.Name = "outputBorderListBox";
			this.outputBorderListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.outputBorderListBox.Size = new System.Drawing.Size(317, 251);
			this.outputBorderListBox.TabIndex = 13;
			// 
			// UrlSpiderDialog
			// 
			this.AcceptButton = this.crawlButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(347, 457);
			this.Controls.Add(this.foundLabel);
			this.Controls.Add(this.marque);
			this.Controls.Add(this.outputPanel);
			this.Controls.Add(this.crawlButton);
			this.Controls.Add(this.maskTextBox);
			this.Controls.Add(this.maskLabel);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.downloadButton);
			this.Controls.Add(this.copyButton);
			this.Controls.Add(this.listLabel);
			this.Controls.Add(this.linkTextBox);
			this.Controls.Add(this.linkLabel);
			this.Controls.Add(this.outputBorderListBox);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(288, 382);
			this.Name = "UrlSpiderDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UrlSpiderDialog.Title";
			this.Load += new System.EventHandler(this.UrlSpiderDialog_Load);
			this.Resize += new System.EventHandler(this.UrlSpiderDialog_Resize);
			this.outputPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.marque)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label linkLabel;
		private System.Windows.Forms.TextBox linkTextBox;
		private System.Windows.Forms.Label listLabel;
		private System.Windows.Forms.CheckedListBox linkListBox;
		private System.Windows.Forms.Button copyButton;
		private System.Windows.Forms.Button downloadButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.TextBox maskTextBox;
		private System.Windows.Forms.Label maskLabel;
		private System.Windows.Forms.Button crawlButton;
		private System.Windows.Forms.Panel outputPanel;
		private System.Windows.Forms.Label resultLabel;
		private System.Windows.Forms.PictureBox marque;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem selectAllItem;
		private System.Windows.Forms.Label foundLabel;
		private System.Windows.Forms.ListBox outputBorderListBox;
	}
}
