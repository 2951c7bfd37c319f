namespace AldaVio.DownloadManager.Presentation
{
	partial class NavigationPane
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavigationPane));
			this.showLabel = new System.Windows.Forms.Label();
			this.borderListBox = new System.Windows.Forms.ListBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.typeLabel = new System.Windows.Forms.Label();
			this.infoPanel = new System.Windows.Forms.Panel();
			this.infoLabel = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.tagList = new System.Windows.Forms.CheckedListBox();
			this.tagLabel = new System.Windows.Forms.Label();
			this.typeListBox = new AldaVio.Workspace.Forms.IconListBox();
			this.statusComboBox = new AldaVio.Workspace.Forms.IconComboBox();
			this.groupSeparator1 = new AldaVio.Workspace.Forms.GroupSeparator();
			this.periodComboBox = new AldaVio.Workspace.Forms.IconComboBox();
			this.infoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// showLabel
			// 
			this.showLabel.AutoSize = true;
			this.showLabel.Location = new System.Drawing.Point(7, 10);
			this.showLabel.Name = "showLabel";
			this.showLabel.Size = new System.Drawing.Size(136, 13);
			this.showLabel.TabIndex = 0;
			this.showLabel.Text = "DownloadsNav.ShowLabel";
			// 
			// borderListBox
			// 
			this.borderListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.borderListBox.Enabled = false;
			this.borderListBox.FormattingEnabled = true;
			this.borderListBox.IntegralHeight = false;
			this.borderListBox.Location = new System.Drawing.Point(0, 0);
			this.borderListBox.Name = "borderListBox";
			this.borderListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.borderListBox.Size = new System.Drawing.Size(179, 588);
			this.borderListBox.TabIndex = 3;
			// 
			// statusLabel
			// 
			this.statusLabel.AutoSize = true;
			this.statusLabel.Location = new System.Drawing.Point(7, 62);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(139, 13);
			this.statusLabel.TabIndex = 4;
			this.statusLabel.Text = "DownloadsNav.StatusLabel";
			// 
			// typeLabel
			// 
			this.typeLabel.AutoSize = true;
			this.typeLabel.Location = new System.Drawing.Point(7, 130);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(133, 13);
			this.typeLabel.TabIndex = 6;
			this.typeLabel.Text = "DownloadsNav.TypeLabel";
			// 
			// infoPanel
			// 
			this.infoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.infoPanel.Controls.Add(this.infoLabel);
			this.infoPanel.Controls.Add(this.pictureBox);
			this.infoPanel.Location = new System.Drawing.Point(10, 444);
			this.infoPanel.Name = "infoPanel";
			this.infoPanel.Size = new System.Drawing.Size(156, 40);
			this.infoPanel.TabIndex = 8;
			this.infoPanel.Visible = false;
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.infoLabel.AutoEllipsis = true;
			this.infoLabel.Location = new System.Drawing.Point(25, 3);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(127, 32);
			this.infoLabel.TabIndex = 11;
			this.infoLabel.Text = "DownloadsNav.Info";
			// 
			// pictureBox
			// 
			this.pictureBox.Location = new System.Drawing.Point(3, 3);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(16, 16);
			this.pictureBox.TabIndex = 9;
			this.pictureBox.TabStop = false;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			this.imageList.Images.SetKeyName(0, "Exclamation");
			// 
			// tagList
			// 
			this.tagList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tagList.CheckOnClick = true;
			this.tagList.FormattingEnabled = true;
			this.tagList.Location = new System.Drawing.Point(10, 344);
			this.tagList.Name = "tagList";
			this.tagList.Size = new System.Drawing.Size(156, 94);
			this.tagList.TabIndex = 9;
			this.tagList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tagList_MouseDoubleClick);
			this.tagList.SelectedIndexChanged += new System.EventHandler(this.tagList_SelectedIndexChanged);
			// 
			// tagLabel
			// 
			this.tagLabel.AutoSize = true;
			this.tagLabel.Location = new System.Drawing.Point(7, 328);
			this.tagLabel.Name = "tagLabel";
			this.tagLabel.Size = new System.Drawing.Size(128, 13);
			this.tagLabel.TabIndex = 10;
			this.tagLabel.Text = "DownloadsNav.TagLabel";
			// 
			// typeListBox
			// 
			this.typeListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typeListBox.DefaultImage = null;
			this.typeListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.typeListBox.FormattingEnabled = true;
			this.typeListBox.IntegralHeight = false;
			this.typeListBox.ItemHeight = 17;
			this.typeListBox.Location = new System.Drawing.Point(10, 146);
			this.typeListBox.Name = "typeListBox";
			this.typeListBox.Size = new System.Drawing.Size(156, 176);
			this.typeListBox.TabIndex = 7;
			// 
			// statusComboBox
			// 
			this.statusComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.statusComboBox.DefaultImage = null;
			this.statusComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.statusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.statusComboBox.FormattingEnabled = true;
			this.statusComboBox.ItemHeight = 17;
			this.statusComboBox.Location = new System.Drawing.Point(10, 78);
			this.statusComboBox.Name = "statusComboBox";
			this.statusComboBox.Size = new System.Drawing.Size(156, 23);
			this.statusComboBox.TabIndex = 5;
			// 
			// groupSeparator1
			// 
			this.groupSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupSeparator1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.groupSeparator1.Location = new System.Drawing.Point(2, 115);
			this.groupSeparator1.Name = "groupSeparator1";
			this.groupSeparator1.Size = new System.Drawing.Size(172, 10);
			this.groupSeparator1.TabIndex = 2;
			// 
			// periodComboBox
			// 
			this.periodComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.periodComboBox.DefaultImage = null;
			this.periodComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.periodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.periodComboBox.FormattingEnabled = true;
			this.periodComboBox.ItemHeight = 17;
			this.periodComboBox.Location = new System.Drawing.Point(10, 26);
			this.periodComboBox.Name = "periodComboBox";
			this.periodComboBox.Size = new System.Drawing.Size(156, 23);
			this.periodComboBox.TabIndex = 1;
			// 
			// NavigationPane
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tagLabel);
			this.Controls.Add(this.tagList);
			this.Controls.Add(this.infoPanel);
			this.Controls.Add(this.typeListBox);
			this.Controls.Add(this.typeLabel);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.statusComboBox);
			this.Controls.Add(this.groupSeparator1);
			this.Controls.Add(this.showLabel);
			this.Controls.Add(this.periodComboBox);
			this.Controls.Add(this.borderListBox);
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(150, 34);
			this.Name = "NavigationPane";
			this.Size = new System.Drawing.Size(179, 588);
			this.Load += new System.EventHandler(this.NavigationPane_Load);
			this.infoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label showLabel;
		private AldaVio.Workspace.Forms.IconComboBox periodComboBox;
		private AldaVio.Workspace.Forms.GroupSeparator groupSeparator1;
		private System.Windows.Forms.ListBox borderListBox;
		private System.Windows.Forms.Label statusLabel;
		private AldaVio.Workspace.Forms.IconComboBox statusComboBox;
		private System.Windows.Forms.Label typeLabel;
		private AldaVio.Workspace.Forms.IconListBox typeListBox;
		private System.Windows.Forms.Panel infoPanel;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.CheckedListBox tagList;
		private System.Windows.Forms.Label tagLabel;
		private System.Windows.Forms.Label infoLabel;
	}
}
