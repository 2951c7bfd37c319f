using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Presentation
{
    /// <summary>
    /// The floating window listing the running downloads. Its first child is the note shown when
    /// none runs; ActiveDownloadsManager adds a DownloadUserControl after it for each download.
    /// </summary>
    public partial class ActiveDownloadsWindow : Form
    {
        public ActiveDownloadsWindow()
        {
            InitializeComponent();
            LocalizationManager.Localize(this);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void ShowWindow()
        {
            if (!Visible)
                Show();
        }

        /// <summary>
        /// Keeps the position in ActiveDownloadsOptions when the user's position is to be kept.
        /// </summary>
        public void HideAndRememberPosition()
        {
            var options = Config.Query<ActiveDownloadsOptions>();
            if (options.WindowPositionSave == WindowPositionSaveOption.UserSpecified)
            {
                options.Top = Top;
                options.Left = Left;
            }
            Hide();
        }

        /// <summary>
        /// The window is shared by every download, so closing it only hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                HideAndRememberPosition();
            }
            base.OnFormClosing(e);
        }
    }
}
