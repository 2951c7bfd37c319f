/*
 * Setting Host builds the tabs: one rendered from the host itself, then one per options object. OK
 * applies the host tab first and stops with a warning while the host name is empty, leaving the
 * dialog open. Only after that check are the option tabs applied. Cancel restores each options
 * object's enabled values from the string saved when its page was built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.HostManager.Configuration;
using AldaVio.Startup.Resources;

namespace AldaVio.HostManager.Presentation
{
	/// <summary>
	/// Edits a host: its name pattern, description and credentials on the first tab, then the
	/// download, proxy and protocol options it overrides, of which only the checked values apply.
	/// </summary>
	public class HostPropertiesDialog : Form
	{
		private Host host;
		private OptionPageRenderer hostRenderer;
		private OptionPageRenderer optionsRenderer;
		/// <summary>
		/// Keyed by the options object itself, holding its enabled values joined with commas as
		/// they were before editing.
		/// </summary>
		private Dictionary<Options, string> enabledValues;

		public HostPropertiesDialog()
		{
			InitializeComponent();
			LocalizationManager.Localize(this);
		}

		public Host Host
		{
			get { return host; }
			set
			{
				// Each assignment makes new renderers and a new snapshot, and clears the tabs.
				// Pages are added in order: host, general, proxy, then each protocol.
				host = value;
				hostRenderer = new OptionPageRenderer() { SkipHeader = true };
				optionsRenderer = new OptionPageRenderer() { AllowDefault = true };
				enabledValues = new Dictionary<Options, string>();

				tabControl.TabPages.Clear();
				AddPage(StringTable.GetString("HostPropertiesDialog.Host"), hostRenderer.RenderOptions(host));
				AddOptionsPage(host.GeneralOptions);
				AddOptionsPage(host.Proxy);
				foreach (Options options in host.ProtocolOptions)
					AddOptionsPage(options);
			}
		}

		private void AddOptionsPage(Options options)
		{
			// The check boxes change the enabled values at once, so they are kept for Cancel.
			enabledValues[options] = String.Join(",", options.ObtainEnabledValues());
			// The tab title is the options type's OptionsAttribute ShortName, looked up in the
			// string table.
			var attribute = OptionsAttribute.GetAttribute(options.GetType());
			AddPage(StringTable.GetString(attribute.ShortName), optionsRenderer.RenderOptions(options));
		}

		private void AddPage(string text, Control content)
		{
			TabPage page = new TabPage(text);
			page.AutoScroll = true;
			page.Controls.Add(content);
			tabControl.TabPages.Add(page);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// The host tab is written back to the host before the name is checked, so the check
			// sees the edited name.
			hostRenderer.ApplyChanges();
			if (String.IsNullOrEmpty(host.HostName))
			{
				MessageBox.Show(this, StringTable.GetString("HostPropertiesDialog.EmptyName"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Returning without setting DialogResult keeps the dialog open, and the option
				// tabs stay unapplied.
				return;
			}

			optionsRenderer.ApplyChanges();
			// Setting DialogResult closes the dialog. The buttons carry no DialogResult of their
			// own, so their handlers decide.
			DialogResult = DialogResult.OK;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			foreach (var pair in enabledValues)
				pair.Key.ReadEnabledValues(pair.Value);
			DialogResult = DialogResult.Cancel;
		}

		private TabControl tabControl;
		private Button okButton;
		private Button cancelButton;

		private void InitializeComponent()
		{
			this.tabControl = new TabControl();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabControl.Location = new Point(12, 12);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new Size(520, 400);
			// 
			// okButton
			// 
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.Location = new Point(376, 422);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "$General.OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.Location = new Point(457, 422);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "$General.Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// HostPropertiesDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(544, 457);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "HostPropertiesDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "$HostPropertiesDialog.Title";
			this.ResumeLayout(false);
		}
	}
}
