namespace AldaVio.DownloadManager.Presentation
{
    partial class ActiveDownloadsWindow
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
            this.emptyLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // emptyLabel
            // 
            this.emptyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emptyLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this.emptyLabel.Name = "emptyLabel";
            this.emptyLabel.TabIndex = 0;
            this.emptyLabel.Text = "$ActiveDownloads.Empty";
            this.emptyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ActiveDownloadsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 30);
            this.Controls.Add(this.emptyLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActiveDownloadsWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "$ActiveDownloads.Title";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label emptyLabel;
    }
}
