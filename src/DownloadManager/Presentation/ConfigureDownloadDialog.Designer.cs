namespace AldaVio.DownloadManager.Presentation
{
    partial class ConfigureDownloadDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.GeneralTabPage = new System.Windows.Forms.TabPage();
            this.propPanel = new System.Windows.Forms.Panel();
            this.linksLabel = new System.Windows.Forms.Label();
            this.linksList = new System.Windows.Forms.ListBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.applyAllCheckBox = new System.Windows.Forms.CheckBox();
            this.GeneralTabPage.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // acceptButton
            // 
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.acceptButton.Location = new System.Drawing.Point(290, 448);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 100;
            this.acceptButton.Text = "AddDownload.AcceptButton";
            this.acceptButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(378, 448);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 101;
            this.cancelButton.Text = "AddDownload.CancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Controls.Add(this.propPanel);
            this.GeneralTabPage.Controls.Add(this.linksLabel);
            this.GeneralTabPage.Controls.Add(this.linksList);
            this.GeneralTabPage.Location = new System.Drawing.Point(4, 22);
            this.GeneralTabPage.Name = "GeneralTabPage";
            this.GeneralTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralTabPage.Size = new System.Drawing.Size(434, 392);
            this.GeneralTabPage.TabIndex = 0;
            this.GeneralTabPage.Text = "AddDownload.GeneralPage";
            this.GeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // propPanel
            // 
            this.propPanel.Location = new System.Drawing.Point(15, 106);
            this.propPanel.Name = "propPanel";
            this.propPanel.Size = new System.Drawing.Size(402, 280);
            this.propPanel.TabIndex = 2;
            // 
            // linksLabel
            // 
            this.linksLabel.AutoSize = true;
            this.linksLabel.Location = new System.Drawing.Point(12, 15);
            this.linksLabel.Name = "linksLabel";
            this.linksLabel.Size = new System.Drawing.Size(102, 13);
            this.linksLabel.TabIndex = 0;
            this.linksLabel.Text = "AddDownload.Links";
            // 
            // linksList
            // 
            this.linksList.FormattingEnabled = true;
            this.linksList.Location = new System.Drawing.Point(15, 31);
            this.linksList.Name = "linksList";
            this.linksList.Size = new System.Drawing.Size(402, 69);
            this.linksList.TabIndex = 1;
            this.linksList.SelectedIndexChanged += new System.EventHandler(this.linksList_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.GeneralTabPage);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(442, 418);
            this.tabControl.TabIndex = 30;
            // 
            // applyAllCheckBox
            // 
            this.applyAllCheckBox.AutoSize = true;
            this.applyAllCheckBox.Location = new System.Drawing.Point(12, 434);
            this.applyAllCheckBox.Name = "applyAllCheckBox";
            this.applyAllCheckBox.Size = new System.Drawing.Size(160, 17);
            this.applyAllCheckBox.TabIndex = 102;
            this.applyAllCheckBox.Text = "AddDownload.ApplySettings";
            this.applyAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // ConfigureDownloadDialog
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(466, 479);
            this.Controls.Add(this.applyAllCheckBox);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.cancelButton);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureDownloadDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddDownload.Title";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ConfigureDownloadDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigureDownloadDialog_FormClosing);
            this.GeneralTabPage.ResumeLayout(false);
            this.GeneralTabPage.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage GeneralTabPage;
        private System.Windows.Forms.Label linksLabel;
        private System.Windows.Forms.ListBox linksList;
        private System.Windows.Forms.Panel propPanel;
        private System.Windows.Forms.CheckBox applyAllCheckBox;
    }
}
