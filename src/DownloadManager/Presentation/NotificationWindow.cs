/*
 * Draws a borderless, topmost popup for download notifications and reacts to raw mouse and
 * activation messages. Type picks the caption, the colours taken from NotificationOptions, and the
 * layout; DownloadDisplayName supplies the second line. Moving the mouse over the window sets
 * Pause and leaving it clears it. A left click closes the window and then raises ShowDownloadPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

using AldaVio.Properties;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network;
using AldaVio.Configuration;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Presentation
{
    public partial class NotificationWindow : Form
    {
        public NotificationWindow()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = GetBackgroundColor();
            // The gradient runs vertically from the full background colour at the top to the same
            // colour at alpha 10 at the bottom.
            Color faded = Color.FromArgb(10, back);

            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                ClientRectangle, back, faded, System.Drawing.Drawing2D.LinearGradientMode.Vertical ))
            {
                e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + 1,
                                                                  ClientRectangle.Width - 2, ClientRectangle.Height - 2));
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }

            using (Brush brush = new SolidBrush(GetForegroundColor()))
            {
                e.Graphics.DrawString(GetCaption(), Font, brush, new Point(5, 5));

                // A single-download popup draws its caption at y=5, the name at y=17 and the click
                // hint at y=39. The many-downloads popup has no name line, so its hint moves up to
                // y=17.
                if (Type != Notifications.ManyDownloadAdded)
                {
                    // Long names are cut to 45 characters plus "...". A 50-character name is drawn
                    // as 48 characters.
                    string name = DownloadDisplayName.Length > 45 ? DownloadDisplayName.Substring(0, 45) + "..." : DownloadDisplayName;
                    e.Graphics.DrawString(name, Font, brush, new Point(5, 17));
                }
                e.Graphics.DrawString(StringTable.GetString("NotificationWindow.ClickHere"), Font, brush,
                    new Point(5, Type == Notifications.ManyDownloadAdded ? 17 : 39));
            }
            base.OnPaint(e);
        }

        private Color GetBackgroundColor()
        {
            NotificationOptions conf = Config.Query<NotificationOptions>();
            // Added and many-added popups share one colour pair. Completed has its own pair, and
            // every other type, including Failed, uses the failed pair.
            if (Type == Notifications.DownloadAdded || Type == Notifications.ManyDownloadAdded)
                return conf.AddBackColor;
            if (Type == Notifications.DownloadCompleted)
                return conf.CompleteBackColor;
            return conf.FailedBackColor;
        }

        private Color GetForegroundColor()
        {
            NotificationOptions conf = Config.Query<NotificationOptions>();
            if (Type == Notifications.DownloadAdded || Type == Notifications.ManyDownloadAdded)
                return conf.AddForeColor;
            if (Type == Notifications.DownloadCompleted)
                return conf.CompleteForeColor;
            return conf.FailedForeColor;
        }

        private string GetCaption()
        {
            switch (Type)
            {
                case Notifications.DownloadAdded: return StringTable.GetString("NotificationWindow.Added");
                case Notifications.ManyDownloadAdded: return StringTable.GetString("NotificationWindow.AddedMany");
                case Notifications.DownloadFailed: return StringTable.GetString("NotificationWindow.Failed");
                case Notifications.DownloadCompleted: return StringTable.GetString("NotificationWindow.Completed");
                default: return String.Empty;
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_ACTIVATE)
            {
                // When the popup is activated, activation goes back to the owner window so that
                // the popup does not take focus away from it.
                if (Owner != null && !Owner.Focused)
                {
                    Owner.Activate();
                    // The owner's title is assigned again. After the trim it equals the old title
                    // without any leading or trailing spaces.
                    Owner.Text += " ";
                    Owner.Text = Owner.Text.Trim(new char[] {' '});
                }
            }
            else if (m.Msg == WM_MOUSELEAVE)
            {
                Pause = false;
            }
            else if (m.Msg == WM_LBUTTONUP)
            {
                // Close is called before the event, so handlers run after the popup has closed.
                Close();
                OnShowDownloadPage();
            }
            else if (m.Msg == WM_MOUSEMOVE)
            {
                Pause = true;
            }

            // The window may already be disposed by the Close above, and then the message is not
            // passed on.
            if (!IsDisposed)
                base.WndProc(ref m);
        }

        public event EventHandler ShowDownloadPage;

        private void OnShowDownloadPage()
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null call.
            EventHandler handler = ShowDownloadPage;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public Notifications Type { get; set; }
        public string DownloadDisplayName { get; set; }
        /// <summary>
        /// Set while the mouse moves over the popup and cleared when it leaves.
        /// </summary>
        internal bool Pause { get; set; }

        const int WM_ACTIVATE = 0x0006;

        const int WM_RBUTTONDOWN = 0x0204;
        const int WM_LBUTTONDOWN = 0x0201;
        const int WM_MBUTTONDOWN = 0x0207;
        const int WM_LBUTTONUP = 0x0202;

        const int WM_MOUSEMOVE = 0x200;

        const int WM_MOUSELEAVE = 0x2A3;
    }
}
