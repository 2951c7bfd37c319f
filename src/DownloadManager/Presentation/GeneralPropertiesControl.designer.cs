using AldaVio.Core;

namespace AldaVio.DownloadManager.Presentation
{
	partial class GeneralPropertiesControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel = new System.Windows.Forms.Panel();
			this.adapterLabel = new System.Windows.Forms.Label();
			this.adapterCombo = new AldaVio.Workspace.Forms.IconComboBox();
			this.emptyRenameLabel = new System.Windows.Forms.Label();
			this.renameTextBox = new System.Windows.Forms.TextBox();
			this.folderTextBox = new System.Windows.Forms.TextBox();
			this.linkTextBox = new System.Windows.Forms.TextBox();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.renameLabel = new System.Windows.Forms.Label();
			this.folderButton = new System.Windows.Forms.Button();
			this.folderLabel = new System.Windows.Forms.Label();
			this.linkLabel = new System.Windows.Forms.Label();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.userNameLabel = new System.Windows.Forms.Label();
			this.credentialsCheckBox = new System.Windows.Forms.CheckBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.folderDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(this.adapterLabel);
			this.panel.Controls.Add(this.adapterCombo);
			this.panel.Controls.Add(this.emptyRenameLabel);
			this.panel.Controls.Add(this.renameTextBox);
			this.panel.Controls.Add(this.folderTextBox);
			this.panel.Controls.Add(this.linkTextBox);
			this.panel.Controls.Add(this.passwordTextBox);
			this.panel.Controls.Add(this.userNameTextBox);
			this.panel.Controls.Add(this.renameLabel);
			this.panel.Controls.Add(this.folderButton);
			this.panel.Controls.Add(this.folderLabel);
			this.panel.Controls.Add(this.linkLabel);
			this.panel.Controls.Add(this.passwordLabel);
			this.panel.Controls.Add(this.userNameLabel);
			this.panel.Controls.Add(this.credentialsCheckBox);
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(403, 276);
			this.panel.TabIndex = 103;
			// 
			// adapterLabel
			// 
			this.adapterLabel.AutoSize = true;
			this.adapterLabel.Location = new System.Drawing.Point(207, 149);
			this.adapterLabel.Name = "adapterLabel";
			this.adapterLabel.Size = new System.Drawing.Size(149, 13);
			this.adapterLabel.TabIndex = 117;
			this.adapterLabel.Text = "AddDownload.DownloadType";
			// 
			// adapterCombo
			// 
			this.adapterCombo.DefaultImage = null;
			this.adapterCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.adapterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.adapterCombo.IntegralHeight = false;
			this.adapterCombo.Location = new System.Drawing.Point(210, 165);
			this.adapterCombo.Name = "adapterCombo";
			this.adapterCombo.Size = new System.Drawing.Size(190, 21);
			this.adapterCombo.TabIndex = 116;
			// 
			// emptyRenameLabel
			// 
			this.emptyRenameLabel.AutoSize = true;
			this.emptyRenameLabel.BackColor = System.Drawing.SystemColors.Window;
			this.emptyRenameLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.emptyRenameLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.emptyRenameLabel.Location = new System.Drawing.Point(2, 169);
			this.emptyRenameLabel.Margin = new System.Windows.Forms.Padding(0);
			this.emptyRenameLabel.Name = "emptyRenameLabel";
			this.emptyRenameLabel.Size = new System.Drawing.Size(111, 13);
			this.emptyRenameLabel.TabIndex = 115;
			this.emptyRenameLabel.Text = "AddDownload.Default";
			this.emptyRenameLabel.Click += new System.EventHandler(this.emptyRenameLabel_Click);
			// 
			// renameTextBox
			// 
			this.renameTextBox.CausesValidation = false;
			this.errorProvider.SetIconPadding(this.renameTextBox, -20);
			this.renameTextBox.Location = new System.Drawing.Point(0, 166);
			this.renameTextBox.MaxLength = 100;
			this.renameTextBox.Name = "renameTextBox";
			this.renameTextBox.Size = new System.Drawing.Size(192, 20);
			this.renameTextBox.TabIndex = 109;
			this.renameTextBox.TextChanged += new System.EventHandler(this.renameTextBox_TextChanged);
			this.renameTextBox.Leave += new System.EventHandler(this.renameTextBox_Leave);
			this.renameTextBox.Enter += new System.EventHandler(this.renameTextBox_Enter);
			// 
			// folderTextBox
			// 
			this.folderTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.folderTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			this.errorProvider.SetIconPadding(this.folderTextBox, -20);
			this.folderTextBox.Location = new System.Drawing.Point(0, 117);
			this.folderTextBox.Name = "folderTextBox";
			this.folderTextBox.Size = new System.Drawing.Size(370, 20);
			this.folderTextBox.TabIndex = 107;
			this.folderTextBox.Tag = "Please specify a folder to store downloaded file";
			// 
			// linkTextBox
			// 
			this.errorProvider.SetIconAlignment(this.linkTextBox, System.Windows.Forms.ErrorIconAlignment.TopRight);
			this.errorProvider.SetIconPadding(this.linkTextBox, -20);
			this.linkTextBox.Location = new System.Drawing.Point(0, 16);
			this.linkTextBox.Multiline = true;
			this.linkTextBox.Name = "linkTextBox";
			this.linkTextBox.Size = new System.Drawing.Size(402, 73);
			this.linkTextBox.TabIndex = 104;
			this.linkTextBox.Tag = "";
			this.linkTextBox.TextChanged += new System.EventHandler(this.linkTextBox_TextChanged);
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.CausesValidation = false;
			this.passwordTextBox.Enabled = false;
			this.errorProvider.SetIconPadding(this.passwordTextBox, -20);
			this.passwordTextBox.Location = new System.Drawing.Point(210, 249);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(192, 20);
			this.passwordTextBox.TabIndex = 114;
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.passwordTextBox.TextChanged += new System.EventHandler(this.credentials_TextChanged);
			// 
			// userNameTextBox
			// 
			this.userNameTextBox.CausesValidation = false;
			this.userNameTextBox.Enabled = false;
			this.errorProvider.SetIconPadding(this.userNameTextBox, -20);
			this.userNameTextBox.Location = new System.Drawing.Point(0, 249);
			this.userNameTextBox.Name = "userNameTextBox";
			this.userNameTextBox.Size = new System.Drawing.Size(192, 20);
			this.userNameTextBox.TabIndex = 112;
			this.userNameTextBox.TextChanged += new System.EventHandler(this.credentials_TextChanged);
			// 
			// renameLabel
			// 
			this.renameLabel.AutoSize = true;
			this.renameLabel.Location = new System.Drawing.Point(-3, 149);
			this.renameLabel.Name = "renameLabel";
			this.renameLabel.Size = new System.Drawing.Size(121, 13);
			this.renameLabel.TabIndex = 108;
			this.renameLabel.Text = "AddDownload.FileName";
			// 
			// folderButton
			// 
			this.folderButton.CausesValidation = false;
			this.folderButton.Location = new System.Drawing.Point(378, 117);
			this.folderButton.Name = "folderButton";
			this.folderButton.Size = new System.Drawing.Size(24, 20);
			this.folderButton.TabIndex = 106;
			this.folderButton.Text = "...";
			this.folderButton.UseVisualStyleBackColor = true;
			this.folderButton.Click += new System.EventHandler(this.folderButton_Click);
			// 
			// folderLabel
			// 
			this.folderLabel.AutoSize = true;
			this.folderLabel.Location = new System.Drawing.Point(-3, 101);
			this.folderLabel.Name = "folderLabel";
			this.folderLabel.Size = new System.Drawing.Size(138, 13);
			this.folderLabel.TabIndex = 105;
			this.folderLabel.Text = "AddDownload.DownloadTo";
			// 
			// linkLabel
			// 
			this.linkLabel.AutoSize = true;
			this.linkLabel.Location = new System.Drawing.Point(-3, 0);
			this.linkLabel.Name = "linkLabel";
			this.linkLabel.Size = new System.Drawing.Size(135, 13);
			this.linkLabel.TabIndex = 103;
			this.linkLabel.Text = "AddDownload.DetailsLabel";
			// 
			// passwordLabel
			// 
			this.passwordLabel.AutoSize = true;
			this.passwordLabel.Location = new System.Drawing.Point(207, 233);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(123, 13);
			this.passwordLabel.TabIndex = 113;
			this.passwordLabel.Text = "AddDownload.Password";
			// 
			// userNameLabel
			// 
			this.userNameLabel.AutoSize = true;
			this.userNameLabel.Location = new System.Drawing.Point(-3, 233);
			this.userNameLabel.Name = "userNameLabel";
			this.userNameLabel.Size = new System.Drawing.Size(127, 13);
			this.userNameLabel.TabIndex = 111;
			this.userNameLabel.Text = "AddDownload.UserName";
			// 
			// credentialsCheckBox
			// 
			this.credentialsCheckBox.AutoSize = true;
			this.credentialsCheckBox.CausesValidation = false;
			this.credentialsCheckBox.Location = new System.Drawing.Point(0, 205);
			this.credentialsCheckBox.Name = "credentialsCheckBox";
			this.credentialsCheckBox.Size = new System.Drawing.Size(183, 17);
			this.credentialsCheckBox.TabIndex = 110;
			this.credentialsCheckBox.Text = "AddDownload.SpecifyCredentials";
			this.credentialsCheckBox.UseVisualStyleBackColor = true;
			this.credentialsCheckBox.CheckedChanged += new System.EventHandler(this.credentialsCheckBox_CheckedChanged);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// folderDialog
			// 
			this.folderDialog.Description = "Select an existing folder or create a new one.";
			// 
			// GeneralPropertiesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Name = "GeneralPropertiesControl";
			this.Size = new System.Drawing.Size(405, 269);
			this.Load += new System.EventHandler(this.GeneralPropertiesControl_Load);
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Label emptyRenameLabel;
		private System.Windows.Forms.TextBox renameTextBox;
		private System.Windows.Forms.TextBox folderTextBox;
		private System.Windows.Forms.TextBox linkTextBox;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.TextBox userNameTextBox;
		private System.Windows.Forms.Label renameLabel;
		private System.Windows.Forms.Button folderButton;
		private System.Windows.Forms.Label folderLabel;
		private System.Windows.Forms.Label linkLabel;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.CheckBox credentialsCheckBox;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.FolderBrowserDialog folderDialog;
		private System.Windows.Forms.Label adapterLabel;
		private Workspace.Forms.IconComboBox adapterCombo;

		#endregion
	}
}
