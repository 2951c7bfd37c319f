/*
 * A fixed-size dialog: the caller sets DialogTitle and Description, shows it, and reads
 * SelectedPath once the OK button has closed it with DialogResult.OK. Browse only rewrites the
 * path box. LocalizationManager.Localize is called only after InitializeComponent has built the
 * controls it is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Startup.Resources;

namespace AldaVio.Configuration.Presentation
{
    /// <summary>
    /// Tells why a file could not be read or written and lets the user pick another folder.
    /// </summary>
    public sealed class FilePathDialog : Form
    {
        private Label descriptionLabel;
        private TextBox pathBox;
        private Button browseButton;
        private Button okButton;
        private Button cancelButton;

        public FilePathDialog()
        {
            InitializeComponent();
            LocalizationManager.Localize(this);
        }

        public string DialogTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        public string Description
        {
            get { return descriptionLabel.Text; }
            set { descriptionLabel.Text = value; }
        }

        public string SelectedPath
        {
            get { return pathBox.Text; }
            set { pathBox.Text = value; }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // The browser opens at the path typed in the box. On Cancel the box keeps its text,
            // and the using block disposes the browser either way.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = SelectedPath;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SelectedPath = dialog.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.descriptionLabel = new Label();
            this.pathBox = new TextBox();
            this.browseButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new Point(12, 9);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new Size(400, 60);
            // 
            // pathBox
            // 
            this.pathBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pathBox.Location = new Point(12, 75);
            this.pathBox.Name = "pathBox";
            this.pathBox.Size = new Size(319, 20);
            // 
            // browseButton
            // 
            this.browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.browseButton.Location = new Point(337, 73);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(75, 23);
            this.browseButton.Text = "$FilePathDialog.Browse";
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(256, 110);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "$General.OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(337, 110);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "$General.Cancel";
            // 
            // FilePathDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(424, 145);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.pathBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilePathDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
