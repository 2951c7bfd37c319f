using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AldaVio.Startup;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Presentation
{
    /// <summary>
    /// Asks what to do when a download's file already exists: overwrite it or save under another
    /// name. The download asks from its own thread; the dialog is shown on the main window's.
    /// </summary>
    public partial class DownloadFileDialog : Form
    {
        private ManualResetEvent closed = new ManualResetEvent(false);
        private FileInfo selected;

        public DownloadFileDialog()
        {
            InitializeComponent();
            DialogResult = DialogResult.Cancel;
        }

        public string DownloadName { get; set; }
        public FileInfo InvalidFile { get; set; }
        public bool Overwrite { get; private set; }

        /// <summary>
        /// Shows the dialog on the main window's thread; the handle is set once it is answered
        /// (at once, as cancelled, when there is no main window).
        /// </summary>
        public WaitHandle SafeShow()
        {
            Form owner = Program.Environment == null ? null : Program.Environment.MainForm;
            if (owner == null || owner.IsDisposed || !owner.IsHandleCreated)
            {
                closed.Set();
                return closed;
            }

            owner.BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    LocalizationManager.Localize(this);
                    messageLabel.Text = StringTable.GetString("DownloadFileDialog.Message", InvalidFile.Name, DownloadName);
                    nameTextBox.Text = InvalidFile.FullName;
                    ShowDialog(owner);
                }
                finally
                {
                    closed.Set();
                }
            });
            return closed;
        }

        public FileInfo SafeGetSelected()
        {
            return selected;
        }

        public void SafeClose()
        {
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)Dispose);
            else
                Dispose();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Overwrite = overwriteRadio.Checked;
            if (!Overwrite && String.IsNullOrEmpty(nameTextBox.Text.Trim()))
                return;

            selected = Overwrite ? InvalidFile : new FileInfo(nameTextBox.Text.Trim());
            DialogResult = DialogResult.OK;
            Close();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = nameTextBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    nameTextBox.Text = dialog.FileName;
                    renameRadio.Checked = true;
                }
            }
        }
    }
}
