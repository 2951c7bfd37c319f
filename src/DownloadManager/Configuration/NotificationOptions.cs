/*
 * Holds which download notifications appear, how long they stay and whether they fade in. It also
 * holds a background and a text color for each of three kinds: added, completed and failed.
 * DisplayTime maps each choice to milliseconds.
 */
using System.Drawing;
using AldaVio.Configuration.ComponentModel;
using AldaVio.DownloadManager.Presentation;

namespace AldaVio.DownloadManager.Configuration
{
    [Options(ShortName = "NotificationOptions.ShortName", LongName = "NotificationOptions.LongName", Category = "NotificationOptions.Category")]
    public sealed class NotificationOptions : Options
    {
        public NotificationOptions()
        {
            // Four flags are combined with bitwise OR as the default. Any other members of
            // Notifications start cleared.
            EnabledNotifications = Notifications.DownloadAdded | Notifications.ManyDownloadAdded | Notifications.DownloadCompleted | Notifications.DownloadFailed;
            DisplayTime = DisplayTime.Sec10;
            UseFadeIn = true;
            AddBackColor = Color.LightYellow;
            CompleteBackColor = Color.Honeydew;
            FailedBackColor = Color.MistyRose;
            // The chained assignment gives all three kinds black text on their light default
            // backgrounds.
            AddForeColor = CompleteForeColor = FailedForeColor = Color.Black;
        }

        /// <summary>
        /// The flags get a FlagsEditor with a height of 70 instead of the default editor.
        /// </summary>
        [Editor("NotificationOptions.EnabledNotifications", Editor = PropertyEditor.FlagsEditor, ColSpan = true, Height = 70)]
        public Notifications EnabledNotifications { get; set; }

        [Editor("NotificationOptions.DisplayTime")]
        public DisplayTime DisplayTime { get; set; }

        [Editor("NotificationOptions.UseFadeIn")]
        public bool UseFadeIn { get; set; }

        [Editor("NotificationOptions.AddBackColor")]
        public Color AddBackColor { get; set; }

        [Editor("NotificationOptions.AddForeColor")]
        public Color AddForeColor { get; set; }

        [Editor("NotificationOptions.CompleteBackColor")]
        public Color CompleteBackColor { get; set; }

        [Editor("NotificationOptions.CompleteForeColor")]
        public Color CompleteForeColor { get; set; }

        [Editor("NotificationOptions.FailedBackColor")]
        public Color FailedBackColor { get; set; }

        [Editor("NotificationOptions.FailedForeColor")]
        public Color FailedForeColor { get; set; }
    }

    /// <summary>
    /// How long a notification shows, in milliseconds.
    /// </summary>
    public enum DisplayTime
    {
        [EnumName("DisplayTime.Sec5")]
        Sec5 = 5000,
        /// <summary>
        /// Sec10, 10000, is the constructor's default.
        /// </summary>
        [EnumName("DisplayTime.Sec10")]
        Sec10 = 10000,
        [EnumName("DisplayTime.Sec20")]
        Sec20 = 20000
    }
}
