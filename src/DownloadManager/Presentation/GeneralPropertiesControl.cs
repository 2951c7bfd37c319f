/*
 * Backs a download's general properties page, which holds a multi-line link box, a target folder,
 * an optional file name, an optional user name and password, and a list of download adapters for
 * the link. Each edit of the link is passed to UrlAnalyzer. The flags in its result decide which
 * boxes are rewritten and which of the control's events reach the hosting form. The adapter list
 * and the link's error icon are then rebuilt from the final link. DisableAutoUpdate is shared by
 * the link and credential handlers so that one rewriting the other's box does not start another
 * round of analysis.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using AldaVio.Core.Network;
using System.Security;
using AldaVio.DownloadManager.Network;
using AldaVio.Core;

namespace AldaVio.DownloadManager.Presentation
{
	public partial class GeneralPropertiesControl : UserControl
	{
		public GeneralPropertiesControl()
		{
			InitializeComponent();
			// Mono keeps the error icons as controls of the panel, each behind the box it overlaps
			// (IconPadding -20) and placed before the boxes are scaled: they are brought forward and
			// placed again once loaded, and IsValid leaves them out.
			foreach (Control icon in panel.Controls.Cast<Control>().Where(IsErrorIcon).ToList())
				icon.BringToFront();
			Load += (o, e) =>
			{
				foreach (Control box in new Control[] { linkTextBox, folderTextBox, renameTextBox, userNameTextBox, passwordTextBox })
				{
					// The two steps leave each box's padding at the designer's value; only the
					// change itself matters, since it makes the provider place the icon again.
					errorProvider.SetIconPadding(box, errorProvider.GetIconPadding(box) + 1);
					errorProvider.SetIconPadding(box, errorProvider.GetIconPadding(box) - 1);
				}
			};
			// One analyzer serves the control for its lifetime: the link handler passes it every
			// edit and, after an input rewrite, passes the new text through ChangeState.
			UrlAnalyzer = new UrlAnalyzer(false);
		}

		/// <summary>
		/// Clears the error on every panel control, then checks in a fixed order and stops at the
		/// first failure, so at most one error icon remains. The unknown-protocol error set by
		/// CheckCurrentAdapter is cleared here as well and is not set again, because the link check
		/// below only tests that the text parses.
		/// </summary>
		public bool IsValid()
		{
			foreach (Control ctr in panel.Controls.Cast<Control>().Where(c => !IsErrorIcon(c)).ToList())
				errorProvider.SetError(ctr, null);

			//the credential validation
			if (credentialsCheckBox.Checked && String.IsNullOrEmpty(userNameTextBox.Text))
				return ReturnError(userNameTextBox, Startup.Resources.StringTable.GetString("AddDownload.UserNameRequired"));
			// The user name is checked first, so with credentials on and both boxes empty the user
			// name box gets the error.
			if (credentialsCheckBox.Checked && String.IsNullOrEmpty(passwordTextBox.Text))
				return ReturnError(passwordTextBox, Startup.Resources.StringTable.GetString("AddDownload.PasswordRequired"));

			//the text validation
			if (!ValidateTextField(folderTextBox)) return false;
			if (!ValidateTextField(linkTextBox)) return false;
			if (!ValidateTextField(renameTextBox)) return false;

			return true;
		}

		/// <summary>
		/// The provider's icons are instances of a type nested in ErrorProvider, which is how they
		/// are told apart from the panel's own boxes and labels.
		/// </summary>
		private static bool IsErrorIcon(Control control)
		{
			return control.GetType().DeclaringType == typeof(ErrorProvider);
		}

		private void credentialsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking only disables the boxes and keeps their text; the Credentials getter then
			// returns null because the box is unchecked.
			userNameTextBox.Enabled = passwordTextBox.Enabled = credentialsCheckBox.Checked;
		}

		private void credentials_TextChanged(object sender, EventArgs e)
		{
			Uri uri;

			if (Uri.TryCreate(linkTextBox.Text, UriKind.Absolute, out uri) && !String.IsNullOrEmpty(uri.UserInfo))
			{
				// Stops the link handler from re-analysing the rewritten link and pushing its
				// credentials back into these boxes; a link handler running around this keeps it set.
				bool disableAutoUpdate = DisableAutoUpdate;
				DisableAutoUpdate = true;
				// With both boxes filled the user info becomes name:password; with only a name it
				// becomes the bare name, which drops any password from the link; with no name the
				// link is left as it is.
				if (!String.IsNullOrEmpty(passwordTextBox.Text) && !String.IsNullOrEmpty(userNameTextBox.Text))
					linkTextBox.Text = linkTextBox.Text.Replace(uri.UserInfo, String.Format("{0}:{1}", userNameTextBox.Text, passwordTextBox.Text));
				else if (!String.IsNullOrEmpty(userNameTextBox.Text))
					linkTextBox.Text = linkTextBox.Text.Replace(uri.UserInfo, userNameTextBox.Text);
				DisableAutoUpdate = disableAutoUpdate;
			}
		}

		/// <summary>
		/// The placeholder label lies over the empty rename box, so a click on it must hand focus
		/// to the box underneath.
		/// </summary>
		private void emptyRenameLabel_Click(object sender, EventArgs e)
		{
			emptyRenameLabel.Visible = false;
			renameTextBox.Focus();
		}

		private void renameTextBox_Leave(object sender, EventArgs e)
		{
			emptyRenameLabel.Visible = renameTextBox.Text.Length == 0;
		}

		private void renameTextBox_Enter(object sender, EventArgs e)
		{
			// Hidden while the box has focus so it never covers the caret; Leave and TextChanged
			// show it again only for empty text.
			emptyRenameLabel.Visible = false;
		}

		private void renameTextBox_TextChanged(object sender, EventArgs e)
		{
			emptyRenameLabel.Visible = renameTextBox.Text.Length == 0;
		}

		private void linkTextBox_TextChanged(object sender, EventArgs e)
		{
			//the hack to be able to avoid the initial event when the link is set
			if (DisableAutoUpdate) return;

			// Assigning Text below moves the caret, so the selection is saved here and restored
			// once every action has run.
			int selectionLength = linkTextBox.SelectionLength;
			int selectionStart = linkTextBox.SelectionStart;

			// Held for the whole handler so that the Text assignments below, and the credential
			// handlers they set off, do not start analysis again.
			DisableAutoUpdate = true;

			AnalysisResult result = UrlAnalyzer.AnalyzeInput(new CurrentData
			{
				RenameValue = renameTextBox.Text,
				HasCredentials = userNameTextBox.Text.Length > 0,
				// Mono's text box breaks lines with \n alone; the analyzer reads typed breaks as \r\n.
				InputValue = string.Join("\r\n", linkTextBox.Lines)
			});

			// Flags are tested one at a time in this order, so one result can carry several;
			// ClearCredentials runs before SetCredentials, so when both are set the new
			// credentials remain.
			if ((result.Actions & RequiredActions.ClearCredentials) == RequiredActions.ClearCredentials)
			{
				credentialsCheckBox.Checked = false;
				userNameTextBox.Text = passwordTextBox.Text = String.Empty;
			}
			if ((result.Actions & RequiredActions.SetCredentials) == RequiredActions.SetCredentials)
			{
				credentialsCheckBox.Checked = true;
				userNameTextBox.Text = result.Credentials.UserName;
				passwordTextBox.Text = result.Credentials.Password;
			}
			if ((result.Actions & RequiredActions.UpdateInput) == RequiredActions.UpdateInput)
			{
				linkTextBox.Text = result.InputValue;
				// After a rewrite the analyzer is given the new text, since the flag check above
				// stops this handler from analysing it.
				UrlAnalyzer.ChangeState(linkTextBox.Text, null);
			}
			if ((result.Actions & RequiredActions.UpdateLink) == RequiredActions.UpdateLink)
			{
				OnUpdateLink();
			}
			if ((result.Actions & RequiredActions.AddEmptyDownload) == RequiredActions.AddEmptyDownload)
			{
				// The box is rewritten before the host is told, so a handler reading Link sees the
				// new input.
				linkTextBox.Text = result.InputValue;
				OnAddEmptyDownload();
			}
			if ((result.Actions & RequiredActions.UpdateLinkList) == RequiredActions.UpdateLinkList)
			{
				OnUpdateLinkList(new UpdateLinksEventArgs(result.Downloads));

				// A null InputValue leaves the typed text in place.
				if (result.InputValue != null)
					linkTextBox.Text = result.InputValue;
				
			}
			if ((result.Actions & RequiredActions.SetHostDefaultData) == RequiredActions.SetHostDefaultData)
			{
				OnHostRecognized(new HostEventArgs(result.SampleHost));
			}

			// Runs after every rewrite, so the error icon and adapter list match the text that
			// finally stays in the box.
			CheckCurrentAdapter();

			linkTextBox.SelectionLength = selectionLength;
			linkTextBox.SelectionStart = selectionStart;

			// The handler only gets this far when the flag was false on entry, so this restores
			// its earlier value.
			DisableAutoUpdate = false;
		}

		private void folderButton_Click(object sender, EventArgs e)
		{
			if (folderDialog.ShowDialog(this) == DialogResult.OK)
				folderTextBox.Text = folderDialog.SelectedPath;
		}

		/// <summary>
		/// Sets or clears the link's error icon and refills the adapter list. A link that does not
		/// parse as an absolute URI clears the icon and leaves the list empty, because TryCreate
		/// sets uri to null.
		/// </summary>
		private void CheckCurrentAdapter()
		{
			Uri uri;

			if (Uri.TryCreate(linkTextBox.Text, UriKind.Absolute, out uri))
			{
				// Check if protocol is supported, unable to find suitable adapter...
				if (DownloadProtocolManager.IdentifyProtocol(uri) == null)
					errorProvider.SetError(linkTextBox, Startup.Resources.StringTable.GetString("AddDownload.UnknownProtocol"));
				else
					errorProvider.SetError(linkTextBox, null);
			}
			else
				errorProvider.SetError(linkTextBox, null);

			adapterCombo.Items.Clear();

			if (uri != null)
			{
				// The fallback image is read from the embedded resource only the first time and is
				// kept on the combo afterwards.
				adapterCombo.DefaultImage = adapterCombo.DefaultImage ?? Image.FromStream(typeof(GeneralPropertiesControl).Assembly.GetManifestResourceStream("AldaVio.Images.web.png"));

				foreach (var adapter in DownloadAdapterManager.ObtainAdaptersInformation(uri))
				{
					adapterCombo.Items.Add(new Workspace.Forms.IconListEntry() {  Icon = adapter.Image, Text=adapter.Name, Value=adapter.Key });

				}

				// The first adapter is preselected; with no adapters the combo has no selection.
				if (adapterCombo.Items.Count > 0)
					adapterCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Picks the check by the box's Name; any other box passes.
		/// </summary>
		private bool ValidateTextField(TextBox tb)
		{
			if (tb.Name == folderTextBox.Name)
			{
				DirectoryInfo dirInfo = null;

				// Any of these exceptions leaves dirInfo null, and that is reported with the same
				// message as a folder that does not exist.
				try { dirInfo = new DirectoryInfo(tb.Text); }
				catch (SecurityException) { }
				catch (PathTooLongException) { }
				catch (ArgumentException) { }
				catch (NotSupportedException) { }

				if (dirInfo == null || !dirInfo.Exists)
					return ReturnError(tb, Startup.Resources.StringTable.GetString("AddDownload.PathInvalid"));
			}
			else if (tb.Name == linkTextBox.Name)
			{
				if (String.IsNullOrEmpty(tb.Text))
					return ReturnError(tb, Startup.Resources.StringTable.GetString("AddDownload.UriRequired"));

				Uri uri;
				if (!Uri.TryCreate(tb.Text, UriKind.Absolute, out uri))
					return ReturnError(tb, Startup.Resources.StringTable.GetString("AddDownload.UriInvalid"));
			}
			else if (tb.Name == renameTextBox.Name)
			{
				try
				{
					// An empty name passes. FileInfo is built only for its argument checks, and
					// each exception type maps to its own message.
					if (!String.IsNullOrEmpty(tb.Text))
						new FileInfo(tb.Text);
				}
				catch (ArgumentException)
				{
					return ReturnError(tb, Startup.Resources.StringTable.GetString("AddDownload.FileNameInvalid"));
				}
				catch (PathTooLongException)
				{
					return ReturnError(tb, Startup.Resources.StringTable.GetString("AddDownload.PathTooLong"));
				}
				catch (NotSupportedException)
				{
					return ReturnError(tb, Startup.Resources.StringTable.GetString("AddDownload.FileNameWrongSymbol"));
				}
			}

			return true;
		}

		/// <summary>
		/// Lets each check set the icon and fail in one return statement.
		/// </summary>
		private bool ReturnError(Control control, string error)
		{
			errorProvider.SetError(control, error);
			return false;
		}

		public void FocusLinkTextBox()
		{
			linkTextBox.Focus();
		}

		public event EventHandler BuildLinkList;

		private void OnBuildLinkList()
		{
			EventHandler handler = BuildLinkList;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public event EventHandler<UpdateLinksEventArgs> UpdateLinkList;

		private void OnUpdateLinkList(UpdateLinksEventArgs e)
		{
			EventHandler<UpdateLinksEventArgs> handler = this.UpdateLinkList;
			if (handler != null) handler(this, e);
		}

		public event EventHandler AddEmptyDownload;

		private void OnAddEmptyDownload()
		{
			EventHandler handler = this.AddEmptyDownload;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public event EventHandler UpdateLink;

		private void OnUpdateLink()
		{
			EventHandler handler = UpdateLink;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public event EventHandler<HostEventArgs> HostRecognized;

		private void OnHostRecognized(HostEventArgs e)
		{
			EventHandler<HostEventArgs> handler = this.HostRecognized;
			if (handler != null) handler(this, e);
		}

		public bool LimitedMode
		{
			get
			{
				return linkTextBox.ReadOnly;
			}
			set
			{
				// Every text box becomes read-only. The placeholder label copies the rename box's
				// back color so that it matches the box in either mode.
				linkTextBox.ReadOnly = folderTextBox.ReadOnly = userNameTextBox.ReadOnly = renameTextBox.ReadOnly = passwordTextBox.ReadOnly = value;
				emptyRenameLabel.BackColor = renameTextBox.BackColor;

				credentialsCheckBox.Enabled = folderButton.Enabled = adapterCombo.Enabled = !value;
			}
		}

		public string DownloadPath
		{
			get
			{
				return folderTextBox.Text;
			}
			set
			{
				folderTextBox.Text = value;
			}
		}

		public string Link
		{
			get
			{
				return linkTextBox.Text;
			}
			set
			{
				linkTextBox.Text = value;
			}
		}

		public string NewName
		{
			get
			{
				return renameTextBox.Text;
			}
			set
			{
				renameTextBox.Text = value;
			}
		}

		public string Adapter
		{
			get
			{
				// Returns the Value of the selected entry as text.
				return (adapterCombo.SelectedItem as Workspace.Forms.IconListEntry).Value.ToString();
			}
			set
			{
				// An empty list is filled from the current link first. The last entry whose Value
				// matches wins, and if none matches the selection stays as it was.
				if (adapterCombo.Items.Count == 0)
					CheckCurrentAdapter();

				for(int index = 0; index < adapterCombo.Items.Count; index++)
				{
					Workspace.Forms.IconListEntry item = adapterCombo.Items[index] as Workspace.Forms.IconListEntry;

					if( item != null && item.Value as string == value)
						adapterCombo.SelectedIndex = index;
				}
			}
		}

		public Credentials Credentials
		{
			get
			{
				// The password may be empty; only a missing user name or an unchecked box gives
				// null.
				if (credentialsCheckBox.Checked && !String.IsNullOrEmpty(userNameTextBox.Text))
					return new Credentials(userNameTextBox.Text, passwordTextBox.Text);
				return null;
			}
			set
			{
				// Checking the box also enables both text boxes through its CheckedChanged
				// handler. A null value or one without a user name leaves the boxes' old text in
				// place. The user name box takes FullUserName rather than UserName.
				credentialsCheckBox.Checked = value != null && !String.IsNullOrEmpty(value.UserName);
				if (credentialsCheckBox.Checked)
				{
					userNameTextBox.Text = value.FullUserName;
					passwordTextBox.Text = value.Password;
				}
			}
		}

		public string LinksCaption
		{
			get
			{
				return linkLabel.Text;
			}
			set
			{
				linkLabel.Text = value;
			}
		}

		/// <summary>
		/// While this is true, linkTextBox_TextChanged returns at once, so the host can set Link
		/// without running analysis.
		/// </summary>
		public bool DisableAutoUpdate
		{
			get;
			set;
		}

		public UrlAnalyzer UrlAnalyzer { get; private set; }

		private void GeneralPropertiesControl_Load(object sender, EventArgs e)
		{
			foreach (Control ctl in panel.Controls)
			{
				// The designer texts are string table keys such as AddDownload.FileName, replaced
				// here by their lookups; controls with empty text are skipped.
				if (!String.IsNullOrEmpty(ctl.Text))
					ctl.Text = Startup.Resources.StringTable.GetString(ctl.Text);
			}
		}
	}
}
