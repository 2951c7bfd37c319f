#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;
using AldaVio.Workspace;
using AldaVio.Workspace.ComponentModel;

#endregion

namespace AldaVio.DownloadManager.Presentation;

public sealed class NotificationManager
{
    private const int ANIMATION_TIME = 4000;
    private readonly List<int> slots = new List<int>();

    public NotificationManager(Workspace.Main mainForm)
    {
        MainForm = mainForm;
    }

    /// <summary>
    /// The number of notifications open, one per taken slot.
    /// </summary>
    public int PositionOffset
    {
        get { return slots.Count; }
    }

    public Workspace.Main MainForm { get; private set; }

    public void ShowNotification(Notifications type, string text)
    {
        // Notifications are skipped whenever the download page is already visible to the user.
        if (MainForm == null || (MainForm.Visible &&
                                 MainForm.WindowState != FormWindowState.Minimized &&
                                 MainForm.CurrentPage != null &&
                                 MainForm.CurrentPage.PageType == Page.DownloadManager))
            return;

        var opt = Config.Query<NotificationOptions>();
        if ((opt.EnabledNotifications & type) != type)
            return;

        // Invoke needs a live handle. Marshalling to the UI thread lets callers raise
        // notifications from worker threads.
        if (MainForm.IsHandleCreated && !MainForm.IsDisposed)
            MainForm.Invoke(new MethodInvoker(() => { InternalShowNotification(type, text); }));
    }

    private void InternalShowNotification(Notifications type, string text)
    {
        var opt = Config.Query<NotificationOptions>();

        var notification = new NotificationWindow();

        notification.Type = type;
        notification.DownloadDisplayName = text;

        var x = Screen.PrimaryScreen.WorkingArea.X + Screen.PrimaryScreen.WorkingArea.Width - notification.Width;
        // Each open notification takes the lowest free slot, one window height each, so they stack
        // upward from the bottom of the working area.
        var slot = 0;
        while (slots.Contains(slot))
            slot++;
        slots.Add(slot);
        var y = Screen.PrimaryScreen.WorkingArea.Y + Screen.PrimaryScreen.WorkingArea.Height - notification.Height -
                notification.Height * slot;

        notification.Location = new Point(x, y);
        notification.Show(MainForm);
        // Closing a window frees its slot for the next window. Windows that are still open do not
        // move.
        notification.FormClosed += (o, e) => { slots.Remove(slot); };
        notification.ShowDownloadPage += (o, e) =>
        {
            MainForm.DisplayForm();
            MainForm.ChangeCurrentPage(Page.DownloadManager);
        };

        var timer = new Timer();
        var stopDelegate = new MethodInvoker(() =>
        {
            timer.Stop();
            notification.Close();
        });

        if (opt.UseFadeIn)
        {
            var fadeInterval = 20;
            var opacity = 0.0;
            var change = 0.01;
            timer.Interval = fadeInterval;
            timer.Tick += (o, e) =>
            {
                if (notification.IsDisposed)
                {
                    timer.Stop();
                    return;
                }

                // While hovered, the window is kept fully opaque and the fade progress is frozen.
                if (notification.Pause)
                {
                    notification.Opacity = 1;
                    return;
                }

                // The fade-in starts at the timer's initial interval and continues at 20 ms per
                // tick, stepping opacity by 0.01. So each fade takes about 100 ticks, roughly 2 s.
                timer.Interval = fadeInterval;
                opacity += change;
                if (opacity >= 1)
                {
                    change = -0.01;
                    // This holds full opacity for DisplayTime minus ANIMATION_TIME (4000 ms)
                    // before fading out. The two fades take about that long, so the total time
                    // stays close to DisplayTime. For example, a DisplayTime of 10000 holds for
                    // 6000 ms. A DisplayTime of 4000 or less holds for 1 ms.
                    timer.Interval = Math.Max(1, (int)opt.DisplayTime - ANIMATION_TIME);
                }
                else if (opacity <= 0)
                {
                    stopDelegate();
                }

                notification.Opacity = opacity;
            };
        }
        else
        {
            notification.Opacity = 1;
            timer.Interval = (int)opt.DisplayTime;
            timer.Tick += (o, e) => { stopDelegate(); };
        }

        timer.Start();
    }
}
