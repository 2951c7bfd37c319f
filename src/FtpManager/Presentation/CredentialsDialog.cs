/*
 * Builds a fixed login form whose Credentials property reads and writes its two text boxes. OK and
 * Cancel only set DialogResult, so the caller shows the dialog and reads Credentials afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Core.Network;
using AldaVio.Startup.Resources;

namespace AldaVio.FtpManager.Presentation
{
    /// <summary>
    /// Asks for the login the explorer uses; an empty user name means anonymous (no credentials).
    /// </summary>
    public sealed class CredentialsDialog : Form
    {
        private Label userLabel;
        private TextBox userBox;
        private Label passwordLabel;
        private TextBox passwordBox;
        private Button okButton;
        private Button cancelButton;

        public CredentialsDialog()
        {
            InitializeComponent();
            LocalizationManager.Localize(this);
        }

        public Credentials Credentials
        {
            // Each read builds a new Credentials. An empty user name gives null even when a
            // password was typed.
            get { return userBox.Text.Length == 0 ? null : new Credentials(userBox.Text, passwordBox.Text); }
            set
            {
                // Null clears both boxes; otherwise the user box shows FullUserName.
                userBox.Text = value == null ? string.Empty : value.FullUserName;
                passwordBox.Text = value == null ? string.Empty : value.Password;
            }
        }

        private void InitializeComponent()
        {
            this.userLabel = new Label();
            this.userBox = new TextBox();
            this.passwordLabel = new Label();
            this.passwordBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new Point(12, 15);
            this.userLabel.Name = "userLabel";
            this.userLabel.Text = "$CredentialsDialog.UserName";
            // 
            // userBox
            // 
            this.userBox.Location = new Point(110, 12);
            this.userBox.Name = "userBox";
            this.userBox.Size = new Size(200, 20);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new Point(12, 41);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Text = "$CredentialsDialog.Password";
            // 
            // passwordBox
            // 
            this.passwordBox.Location = new Point(110, 38);
            this.passwordBox.Name = "passwordBox";
            this.passwordBox.Size = new Size(200, 20);
            this.passwordBox.UseSystemPasswordChar = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(154, 72);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.Text = "$General.OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(235, 72);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "$General.Cancel";
            // 
            // CredentialsDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(322, 107);
            this.Controls.Add(this.userLabel);
            this.Controls.Add(this.userBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CredentialsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "$CredentialsDialog.Title";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
