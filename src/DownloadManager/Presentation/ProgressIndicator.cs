/*
 * Feeds one download's progress into a row of the downloads grid and, while the download runs,
 * into a control in the floating active-downloads window. Initialize comes first, storing length
 * and start time and choosing how often speed is resampled; ReportStep then takes each chunk,
 * updates at most every 500 ms, and derives percent, speed, speed trend and time left.
 * ChangeAttribute forwards status, priority, connection and redraw changes, and status changes
 * create or drop the floating control. Grid writes go through SafeInvoke, which runs them on the
 * main form's thread and ignores argument and invalid-operation errors from Invoke.
 */
using System;
using AldaVio.Core.Runtime;
using AldaVio.Core.Network;
using System.Windows.Forms;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.Forms;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using System.Drawing;
using Timer = System.Windows.Forms.Timer;
using AldaVio.Startup;

namespace AldaVio.DownloadManager.Presentation
{
	public sealed class ProgressIndicator : IProgressIndicator
	{
		/// <summary>
		/// Ticks per second: 1000 * 10000 = 10,000,000, used to turn whole seconds left into a
		/// TimeSpan.
		/// </summary>
		const int TICK = 1000 * 10000; //.NET uses 100 nanosecond ticks

		DataGridViewRow item;
		DownloadUserControl downloadControl;
		ImageList imageList;
		ImageList imageListSmall;
		DateTime lastUpdate;
		DateTime lastSpeedUpdate;
		DateTime lastTimeUpdate;
		int? lastSpeed;

		long lastTotalBytesRead;
		/// <summary>
		/// Bytes received since the last speed sample; ReportStep resets it only after a sample
		/// with a positive speed.
		/// </summary>
		long aggregativeBytesRead;

		/// <summary>
		/// Assumed length used for percent when the real size is unknown; CalculateProgress doubles
		/// it each time progress reaches 100.
		/// </summary>
		float fakeLength;

		DownloadProperties properties;
		int currentConnections;

		long _contentLength;

		string lastImage;

		DateTime _startTime;

		public ProgressIndicator(ImageList imageList, ImageList imageListSmall, DataGridViewRow item)
		{
			this.imageList = imageList;
			this.imageListSmall = imageListSmall;
			this.lastImage = null;
			this.item = item;
		}

		#region IProgressIndicator Members

		public void Initialize(long totalLength, DateTime startTime, object data)
		{
			_contentLength = totalLength;
			_startTime = startTime;
			this.lastSpeed = null;
			lastUpdate = new DateTime();
			this.fakeLength = 2000000.0f;
			aggregativeBytesRead = 0;

			DataSize size = new DataSize(this.ContentLength);
			// Speed is resampled on every reported step below 1 MB, every 3000 ms above 10 MB and
			// every 1000 ms in between.
			SpeedUpdateRate = size.MegaBytes < 1.0f? 0 : size.MegaBytes > 10.0f? 3000: 1000;

			// Stays null when data is not a DownloadProperties, and ReportStep then never updates
			// the display.
			properties = data as DownloadProperties;

			ChangeCellValue("SizeBox", this._contentLength);

		}

		public void ReportStep(long totalProgress, int currentProgress)
		{
			// Bytes are counted before the throttle below, so chunks from skipped calls still
			// enter the next speed sample.
			aggregativeBytesRead += currentProgress;

			// A never-set lastUpdate is the default DateTime in year 1, so the first call that
			// passes the status checks is not throttled.
			if (properties == null ||
				properties.State == null ||
				properties.State.PreviousStatus != DownloadStatus.Started  || 
				(lastUpdate.Year > 1 && (DateTime.Now - lastUpdate).TotalMilliseconds < 500))
			{
				return;
			}

			lastTotalBytesRead = totalProgress;

			bool unknownLength = this._contentLength == long.MaxValue;

			int progress = CalculateProgress(totalProgress, unknownLength);

			ChangeCellValue<int>("Progress", progress);
			ChangeCellValue("Downloaded", totalProgress);
			

			double diffSpeed = (DateTime.Now - this.lastSpeedUpdate).TotalMilliseconds;

			if (diffSpeed >= this.SpeedUpdateRate ||
				!lastSpeed.HasValue)
			{
				// Bytes per second over the sample window: 600,000 bytes over 1500 ms gives
				// 400,000.
				int newSpeed = (int)(aggregativeBytesRead / (diffSpeed / 1000.0));
				if (newSpeed > 0)
				{
					ChangeCellValue("Speed", newSpeed);
					int speedChange = (this.lastSpeed.HasValue? this.lastSpeed.Value : 0) - newSpeed;

					// The trend compares old minus new speed against a 3000 B/s band: going from
					// 500,000 to 490,000 is a change of 10,000 and shows decrease.
					string image = (speedChange > 3000)? "decrease": (speedChange < -3000)? "increase": "nochange";

					if (image != lastImage)
					{
						((DataGridViewSpeedCell)item.Cells["Speed"]).SmallImage = imageListSmall.Images[image];
						lastImage = image;
					}

					lastSpeedUpdate = DateTime.Now;
					this.lastSpeed = newSpeed;
					aggregativeBytesRead = 0;
				}
			}

			TimeSpan? timeLeft = null;
			if ((DateTime.Now - this.lastTimeUpdate).TotalMilliseconds >= 1000.0)
			{
				timeLeft = TimeSpan.MaxValue;
				if (!unknownLength)
				{
					// Whole seconds left times TICK: 5,000,000 bytes left at 250,000 B/s gives 20
					// s; with no known speed the result is -1 second, and an unknown size keeps
					// TimeSpan.MaxValue.
					long ticks = ((lastSpeed.HasValue && (lastSpeed.Value != 0))? (this._contentLength - totalProgress) / lastSpeed.Value : -1) * TICK;
					timeLeft = new TimeSpan(ticks);
				}

				ChangeCellValue("TimeLeft", timeLeft.Value);
				this.lastTimeUpdate = DateTime.Now;
			}

			// Skipped when no floating control exists, as outside Started, or when it is disposed
			// or has no handle yet.
			if (IsControlAlive())
			{
				downloadControl.Progress = progress;
				downloadControl.DownloadSize = new DataSize(this._contentLength);
				downloadControl.Downloaded = new DataSize(totalProgress);
				downloadControl.Connections = this.currentConnections;

				if (timeLeft != null)
				{
					downloadControl.TimeRemaining = timeLeft.Value;
				}

				if (lastSpeed != null)
				{
					downloadControl.Speed = new DataSize(this.lastSpeed.Value);
				}

				if (properties != null)
				{
					downloadControl.DownloadName = properties.GetDisplayName();
				}
			}

			lastUpdate = DateTime.Now;
		}

		bool IsControlAlive()
		{
			return downloadControl != null &&
					!downloadControl.IsDisposed &&
					downloadControl.IsHandleCreated;
		}

		/// <summary>
		/// Writes only changed values; the cell must be a DataGridViewBaseCell of the same T, or
		/// the cast throws. ReportStep runs on the download's threads, so the value is written on
		/// the main form's thread (Mono's grid cannot be changed from another thread).
		/// </summary>
		private void ChangeCellValue<T>(string key, T value)
		{
			var cell = ((DataGridViewBaseCell<T>)item.Cells[key]);
			if (cell.CurrentValue == null || !cell.CurrentValue.Equals(value))
			{
				try
				{
					SafeInvoke(() => cell.Value = value);
				}
				catch (Exception)
				{
					// IGNORE: Most likely is that changed cell is not shown at moment.
				}
			}
		}


		public void ChangeAttribute<T>(Enum attribute, T value)
		{
			// Enums other than ProgressAttribute throw, while ProgressAttribute values without a
			// case are ignored.
			if (!(attribute is ProgressAttribute))
			{
				throw new NotSupportedException();
			}
			switch (((ProgressAttribute)attribute))
			{
				case ProgressAttribute.Status:
					ChangeStatus(value.DirectCast<DownloadStatus>());
					break;
				case ProgressAttribute.Priority:
					ChangePriority(value.DirectCast<DownloadPriority>());
					break;
				case ProgressAttribute.DownloadDisplay:
					SafeInvoke(() => item.DataGridView.Refresh());
					break;
				case ProgressAttribute.Connections:
					ChangeConnections(value.DirectCast<int>());
					break;

			}
		}

		private void ChangeConnections(int connections)
		{
			SafeInvoke(() =>
				{
					this.currentConnections = connections;
					ChangeCellValue("Connections", this.currentConnections);
					// Zero connections show in gray; an empty Color lets the cell fall back to the
					// grid's style.
					item.Cells["Connections"].Style.ForeColor = (this.currentConnections == 0) ? Color.Gray : new Color();
				});
		}

		private void ChangeStatus(DownloadStatus state)
		{
			// Every status except Started drops the floating control, and Started creates one only
			// if none exists, so repeated Started reports add no duplicates.
			if (state != DownloadStatus.Started)
			{
				ActiveDownloadsManager.RemoveActiveDownload(this.downloadControl);
				
				this.downloadControl = null;
			}
			else if (state == DownloadStatus.Started && this.downloadControl == null)
			{
				this.downloadControl = new DownloadUserControl();
				ActiveDownloadsManager.AddActiveDownload(this.downloadControl);
			}

			SafeInvoke(() =>
			{
				// The status icon is looked up by the enum's name and cleared when the image list
				// has no such key.
				Image image= imageList.Images.ContainsKey(state.ToString()) ? imageList.Images[state.ToString()] : null;
				((DataGridViewIconCell<string>)item.Cells["Url"]).Image = image;
				item.Cells["Status"].Value = state.ToDisplayString();
				

				if (AutoRedraw)
				{
					item.DataGridView.Refresh();
				}


				if (state == DownloadStatus.Finished ||
					state == DownloadStatus.Aborted ||
					state == DownloadStatus.Paused ||
					state == DownloadStatus.Failed)
				{
					// Finished shows 100, Aborted and Failed show 0, and Paused shows the bytes
					// read so far against the content length.
					ChangeCellValue("Progress", (state == DownloadStatus.Finished) ? 100 : (state == DownloadStatus.Aborted || state == DownloadStatus.Failed) ? 0 : ((properties != null && properties.State != null) ? CalculateProgress(properties.State.BytesRead, false) : 0));
					lastSpeed = null;
					item.Cells["TimeLeft"].Value = TimeSpan.Zero;
					((DataGridViewSpeedCell)item.Cells["Speed"]).SmallImage = imageListSmall.Images["nochange"];
					item.Cells["Connections"].Value = 0;

					var dataGridSizeBox = ((DataGridViewSimpleCell<long>)item.Cells["SizeBox"]);
					var dataGridDownloaded = ((DataGridViewSimpleCell<long>)item.Cells["Downloaded"]);

					if (state == DownloadStatus.Aborted)
					{
						dataGridDownloaded.CurrentValue = 0;
					}
					else if (state == DownloadStatus.Finished &&
							 properties != null &&
							 properties.State != null)
					{
						// On finish the bytes actually read replace the stored length when
						// non-zero, so both size cells end on the same number.
						if (properties.State.BytesRead != 0)
						{
							properties.State.ContentLength = properties.State.BytesRead;
							
						}
						dataGridDownloaded.CurrentValue = dataGridSizeBox.CurrentValue = properties.State.ContentLength;
					}
					else if (this.lastTotalBytesRead != 0)
					{
						dataGridDownloaded.CurrentValue = this.lastTotalBytesRead;
					}

					if (dataGridSizeBox.CurrentValue == dataGridSizeBox.WarningValue)
					{
						dataGridSizeBox.CurrentValue = 0;
					}
				}
				else
				{
					if (state == DownloadStatus.Started)
					{
						item.Cells["Speed"].Value = 0;
						item.Cells["Connections"].Value = 0;
						// Restarting the speed clock makes the first sample after Started measure
						// from now rather than from an earlier run.
						this.lastSpeedUpdate = DateTime.Now;
					}
				}
			});
		}

		private void FillDefault()
		{
			// Index -1 means the row is not part of a grid, so its cells are left untouched.
			if (item.Index != -1)
			{
				SetDefaultValue("Speed", 0);
				SetDefaultValue("SizeBox", 0);
				SetDefaultValue("Downloaded", 0);
				SetDefaultValue("Connections", 0);
				SetDefaultValue("TimeLeft", TimeSpan.Zero);
				((DataGridViewSpeedCell)item.Cells["Speed"]).SmallImage = imageListSmall.Images["nochange"];
			}
		}

		private void SetDefaultValue(string cellKey, object value)
		{
			if (item.Cells[cellKey].Value == null || (string.IsNullOrEmpty(item.Cells[cellKey].Value as string))
				|| (item.Cells[cellKey].Value is int && (int)item.Cells[cellKey].Value == 0))
			{
				item.Cells[cellKey].Value = value;
			}
		}

		public void ChangePriority(DownloadPriority priorEnum)
		{
			SafeInvoke(() =>
			{
				DataGridViewIconCell<string> cell = ((DataGridViewIconCell<string>)item.Cells["Url"]);
				// Priorities other than High, Normal and Low leave the icon as it was.
				switch (priorEnum)
				{
					case DownloadPriority.High:
						cell.SmallImage = imageListSmall.Images["high"];
						break;
					case DownloadPriority.Normal:
						cell.SmallImage = imageListSmall.Images["normal"];
						break;
					case DownloadPriority.Low:
						cell.SmallImage = imageListSmall.Images["low"];
						break;
				}

				item.DataGridView.Refresh();
			});
		}

		#endregion

		string CalculateLength(float value)
		{
			if (value == long.MaxValue)
			{
				return null;
			}
			return new DataSize((long)value).ToString();
		}

		int CalculateProgress(long totalBytesRead, bool unknown)
		{
			float length = unknown? this.fakeLength : this._contentLength;
			// Percent of length: 750,000 bytes of an assumed 2,000,000 gives 37. Once an
			// unknown-size download reaches 100 the assumed length doubles, so the next call with
			// 2,100,000 bytes gives 52; the result is clamped to 0..100.
			long progress = (long)(totalBytesRead / (length / 100.0f));

			if (unknown && progress >= 100)
			{
				this.fakeLength *= 2.0f;
			}

			return (int)(progress > 100? 100 : (progress < 0)? 0 : progress);
		}

		void SafeInvoke(MethodInvoker func)
		{
			// Nothing runs when the row has left its grid or the grid is disposed. Invoke blocks
			// the calling download thread until the delegate has run on the main form's thread.
			if (item.DataGridView != null && !item.DataGridView.IsDisposed)
			{
				try
				{
					Program.Environment.MainForm.Invoke(func);
				}
				catch (ArgumentException)
				{
					// IGNORE: Possible if the main form has closed while control threads
					// were still running.
				}
				catch (InvalidOperationException)
				{
					// IGNORE: So is a main form disposed or without its handle.
				}
			}
		}

		public long ContentLength
		{
			get { return this._contentLength; }
		}

		public DateTime StartTime
		{
			get { return _startTime; }
		}

		public bool AutoRedraw
		{
			// When true, every status change repaints the whole grid.
			get;set;
		}

		public double SpeedUpdateRate
		{
			// Minimum milliseconds between speed samples in ReportStep, set by Initialize.
			get;
			private set;
		}
	}
}
