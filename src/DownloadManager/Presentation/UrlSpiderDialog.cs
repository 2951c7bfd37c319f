/*
 * Dialog that lists links found on a web page and lets the user copy or download the chosen ones.
 * The crawl button validates the address, then starts a separate thread that runs
 * HtmlPageScanner.Scan with the page and mask. That thread sends its results back through
 * SafeExecute, either filling the checked list or showing a message. While the dialog is open, an
 * Application.Idle handler keeps Copy and Download enabled only when at least one link is checked.
 * OnClosed removes that handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using AldaVio.Startup.Resources;
using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Startup;

namespace AldaVio.DownloadManager.Presentation
{
	public partial class UrlSpiderDialog : Form
	{
		public UrlSpiderDialog()
		{
			InitializeComponent();
			// Mono keeps the error icon as a control of the form, behind the box it overlaps
			// (IconPadding -20) and placed before the form is scaled: it is brought forward and
			// placed again once loaded.
			foreach (Control icon in Controls.Cast<Control>().Where(c => c.GetType().DeclaringType == typeof(ErrorProvider)).ToList())
				icon.BringToFront();
			Load += (o, e) =>
			{
				// Raising the padding by one and lowering it again leaves it at -20 but makes the
				// icon be placed again.
				errorProvider.SetIconPadding(linkTextBox, errorProvider.GetIconPadding(linkTextBox) + 1);
				errorProvider.SetIconPadding(linkTextBox, errorProvider.GetIconPadding(linkTextBox) - 1);
			};
			// Application.Idle is a static event, so the dialog stays referenced from it until
			// OnClosed unsubscribes.
			Application.Idle += SetState;
		}

		private void crawlButton_Click(Object sender, EventArgs e)
		{
			// When validation fails, the error icon stays on the box and no scan starts.
			if (!Validate())
				return;

			// Parameters, read here on the dialog's thread
			Uri page = new Uri(linkTextBox.Text);
			String mask = maskTextBox.Text;
			Thread thread = new Thread(() => Scan(page, mask));

			// The UI changes
			marque.Visible = true;
			// Clearing before the thread starts keeps old results from mixing with the new ones.
			linkListBox.Items.Clear();

			// Running
			thread.Start();
		}

		private Boolean Validate()
		{
			// Validating
			Uri uri = null;
			// Whitespace-only input counts as empty; for example, "   " gives NoLinkError.
			if (linkTextBox.Text.Trim().Length == 0)
			{
				errorProvider.SetError(linkTextBox, StringTable.GetString("UrlSpiderDialog.NoLinkError"));
				return false;
			}
			else if (!Uri.TryCreate(linkTextBox.Text, UriKind.Absolute, out uri) ||
				!(StringComparer.OrdinalIgnoreCase.Equals(uri.Scheme, Uri.UriSchemeHttp) ||
				  StringComparer.OrdinalIgnoreCase.Equals(uri.Scheme, Uri.UriSchemeHttps)))
			{
				errorProvider.SetError(linkTextBox, StringTable.GetString("UrlSpiderDialog.InvalidLinkError"));
				return false;
			}

			// Validated
			errorProvider.SetError(linkTextBox, null);
			return true;
		}

		/// <summary>
		/// Runs on the worker thread, so every control access goes through SafeExecute. A null
		/// result means the scanner failed and its Error holds the reason; an empty result means
		/// nothing matched.
		/// </summary>
		private void Scan(Uri page, String mask)
		{
			HtmlPageScanner scanner = new HtmlPageScanner();
			IEnumerable<Uri> links = scanner.Scan(page, mask);

			// Hide marque
			marque.SafeExecute(() =>
			{
				marque.Visible = false;
			});

			if (links == null || (links.Count() == 0))
			{
				// Not found or an error occured
				linkListBox.SafeExecute(() =>
				{
					foundLabel.Visible = linkListBox.Visible = false;
					resultLabel.Visible = true;
				});
				String msg = (links == null) ? String.Format(StringTable.GetString("UrlSpiderDialog.Error"), scanner.Error) : StringTable.GetString("UrlSpiderDialog.NoLinks");
				resultLabel.SafeExecute(() =>
				{
					resultLabel.Text = msg;
				});
			}
			else
			{
				// Somethink found
				linkListBox.SafeExecute(() =>
				{
					foundLabel.Text = String.Format(StringTable.GetString("UrlSpiderDialog.Found"), links.Count());
					// Right-aligns the count with a 15-pixel margin, using the same formula as the
					// Resize handler.
					foundLabel.Left = ClientSize.Width - 15 - foundLabel.Width;
					foundLabel.Visible = linkListBox.Visible = true;
					resultLabel.Visible = false;

					foreach (Uri link in links)
						linkListBox.Items.Add(link);
				});
			}
		}

		private void SetState(Object o, EventArgs e)
		{
			// Evaluated on every idle pass, so the buttons follow each check or uncheck.
			copyButton.Enabled = downloadButton.Enabled = (linkListBox.CheckedItems != null) && (linkListBox.CheckedItems.Count > 0);
		}

		private void UrlSpiderDialog_Load(Object sender, EventArgs e)
		{
			// Designer texts are keys into StringTable and are replaced with localized strings
			// here.
			Text = StringTable.GetString(Text);
			linkLabel.Text = StringTable.GetString(linkLabel.Text);
			maskLabel.Text = StringTable.GetString(maskLabel.Text);
			listLabel.Text = StringTable.GetString(listLabel.Text);
			copyButton.Text = StringTable.GetString(copyButton.Text);
			downloadButton.Text = StringTable.GetString(downloadButton.Text);
			closeButton.Text = StringTable.GetString(closeButton.Text);
			crawlButton.Text = StringTable.GetString(crawlButton.Text);
			selectAllItem.Text = StringTable.GetString(selectAllItem.Text);

			// ContextMenu
			linkListBox.ContextMenu = contextMenu;
		}

		private void selectAllItem_Click(Object sender, EventArgs e)
		{
			// Toggles the selection: with nothing checked every item is checked, otherwise all are
			// unchecked (3 of 5 checked leads to 0 checked).
			Boolean check = (linkListBox.CheckedItems.Count == 0);
			for (Int32 index = 0; index < linkListBox.Items.Count; index++)
				linkListBox.SetItemChecked(index, check);
		}

		private void copyButton_Click(Object sender, EventArgs e)
		{
			StringBuilder sb = new StringBuilder();
			// The items are the Uri objects added by Scan.
			foreach (Uri link in linkListBox.CheckedItems)
				sb.AppendLine(link.ToString());

			Clipboard.SetText(sb.ToString());
			Close();
		}

		private void downloadButton_Click(Object sender, EventArgs e)
		{
			// The cast below requires the main form's current page to be a DownloadPage; otherwise
			// it throws InvalidCastException.
			Close();
			List<DownloadProperties> downloadProperties = new List<DownloadProperties>();
			foreach(Uri link in linkListBox.CheckedItems)
				downloadProperties.Add(new DownloadProperties() { Url = link });
			((DownloadPage)Program.Environment.MainForm.CurrentPage).ConfigureDownloads(downloadProperties);
		}

		private void UrlSpiderDialog_Resize(Object sender, EventArgs e)
		{
			foundLabel.Left = ClientSize.Width - 15 - foundLabel.Width;
		}

		protected override void OnClosed(EventArgs e)
		{
			Application.Idle -= SetState;
			base.OnClosed(e);
		}
	}
}
