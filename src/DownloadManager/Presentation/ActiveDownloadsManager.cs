/*
 * Keeps a single floating window holding one control per running download, and sizes, shows and
 * hides that window as entries come and go. Adds and removes change the window's children inside
 * window.SafeExecute and recompute its height each time. The window's look and placement are
 * re-read from ActiveDownloadsOptions when it is shown and whenever the configuration changes.
 */
using System;
using System.Collections.Generic;
using AldaVio.DownloadManager.Configuration;
using AldaVio.Core.Runtime;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Startup;

namespace AldaVio.DownloadManager.Presentation
{
	public static class ActiveDownloadsManager
	{
		static ActiveDownloadsWindow window =
			new ActiveDownloadsWindow();

		static List<DownloadUserControl> controls = new List<DownloadUserControl>();

		static ActiveDownloadsManager()
		{
			Config.ConfigurationChanged += delegate
			{
				ApplyChanges();
			};
			// Showing at zero opacity and hiding at once creates the window's handle with nothing
			// visible, so AddControl and RemoveActiveDownload, which do nothing without a handle,
			// already work before the window is first shown.
			window.Opacity = 0;
			window.Show();
			window.Hide();
		}

		/// <summary>
		/// Displays the Active Downloads floating window.
		/// </summary>
		public static void ShowActiveDownloadsWindow()
		{
			window.SafeExecute(AdjustHeight);

			ApplyChanges();

			Config.Query<ActiveDownloadsOptions>();

			window.SafeExecute(() =>
			{
				window.ShowWindow();
			});
		}
		
		
		/// <summary>
		/// Hides the Active Downloads floating window.
		/// </summary>
		public static void HideActiveDownloadsWindow()
		{
			if (WindowShown)
			{
				window.SafeExecute(() =>
				{
					window.HideAndRememberPosition();
				});
			}
		}

		/// <summary>
		/// Adds a download entry to the Active Downloads floating window.
		/// </summary>
		public static void AddActiveDownload(DownloadUserControl control)
		{
			if (!window.Visible &&
				Config.Query<ActiveDownloadsOptions>().AutoShowHide)
			{
				ShowActiveDownloadsWindow();
			}
			AddControl(control);
		}

		static void AddControl(DownloadUserControl control)
		{
			if (window.IsHandleCreated && !window.IsDisposed)
			{
				window.SafeExecute(() =>
				{
					control.Dock = DockStyle.Bottom;
					window.Controls.Add(control);
					AdjustHeight();
				});
			}
		}

		/// <summary>
		/// Removes a download entry from the Active Downloads floating window.
		/// </summary>
		public static void RemoveActiveDownload(DownloadUserControl control)
		{
			if (window.IsHandleCreated && !window.IsDisposed)
			{
				window.SafeExecute(() =>
				{
					window.Controls.Remove(control);
					AdjustHeight();
				});

				// A count of one is the state AdjustHeight treats as holding no entries, so with
				// AutoShowHide on the window hides once the last download is removed.
				if (window.Controls.Count == 1 &&
					Config.Query<ActiveDownloadsOptions>().AutoShowHide)
				{
					HideActiveDownloadsWindow();
				}
			}
		}

		/// <summary>
		/// Adjusts the window's height depending on the amount of child controls.
		/// </summary>
		static void AdjustHeight()
		{
			// The first child is not counted as an entry, and each later one is taken to be as
			// tall as Controls[1]: three children of 40 pixels give (3 - 1) * 40 + 21 = 101.
			if (window.Controls.Count < 2)
			{
				window.Height = 50;
				return;
			}

			window.Height = ((window.Controls.Count - 1) * window.Controls[1].Height) + 21;
		}

		/// <summary>
		/// Applies the user's options.
		/// </summary>
		static void ApplyChanges()
		{
			window.SafeExecute(() =>
			{
				var options = Config.Query<ActiveDownloadsOptions>();

				window.Opacity = options.Transparent ? 0.8 : 1;
				// A topmost window is kept off the taskbar, and a normal one stays on it.
				window.ShowInTaskbar = !(window.TopMost = options.TopMost);
				window.Opacity = options.Transparent ? 0.8 : 1;
				window.StartPosition = (options.WindowPositionSave == WindowPositionSaveOption.AlwaysCentered)
										? FormStartPosition.CenterScreen
										: (options.WindowPositionSave == WindowPositionSaveOption.WindowsControlled)
											? FormStartPosition.WindowsDefaultLocation
											: FormStartPosition.Manual;

				// A saved position is restored only when both coordinates are non-zero; otherwise
				// the window keeps its current place.
				if (options.WindowPositionSave == WindowPositionSaveOption.UserSpecified &&
					options.Top != 0 && options.Left != 0)
				{
					window.Top = options.Top;
					window.Left = options.Left;
				}

				window.Refresh();
			});
		}

		public static bool WindowShown
		{
			get { return window.Visible; }
		}
	}
}
