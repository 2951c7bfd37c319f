/*
 * Edits a Credentials value through a two-row table of labelled user and password boxes. A change
 * in either box rebuilds the value and raises ValueChanged, and WriteValue fills both boxes from a
 * Credentials or clears them for null.
 */
using System;
using System.Windows.Forms;
using AldaVio.Core.Network;
using AldaVio.Startup.Resources;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Edits a user name (domain\user) and password; an empty user name gives no credentials.
    /// </summary>
    public sealed class CredentialsEditor : EditorControl
    {
        private readonly TextBox userBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox passwordBox = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private Credentials current;

        public CredentialsEditor()
        {
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, RowCount = 2, Height = 56 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.Controls.Add(new Label { Text = StringTable.GetString("CredentialsEditor.UserName"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(userBox, 1, 0);
            table.Controls.Add(new Label { Text = StringTable.GetString("CredentialsEditor.Password"), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(passwordBox, 1, 1);
            userBox.TextChanged += CredentialsChanged;
            passwordBox.TextChanged += CredentialsChanged;
            Add(table);
            // Add docks the table Fill and takes its height; docking it Top afterwards keeps that
            // height at the top.
            table.Dock = DockStyle.Top;
        }

        private void CredentialsChanged(object sender, EventArgs e)
        {
            // A password with an empty user name still gives null.
            current = userBox.Text.Length == 0 ? null : new Credentials(userBox.Text, passwordBox.Text);
            OnValueChanged(sender, e);
        }

        protected override object ReadValue()
        {
            return current;
        }

        protected override void WriteValue(object value)
        {
            Credentials credentials = (Credentials)value;
            userBox.Text = credentials == null ? string.Empty : credentials.FullUserName;
            passwordBox.Text = credentials == null ? string.Empty : credentials.Password;
            // Setting the boxes above fired CredentialsChanged, which rebuilt current and raised
            // ValueChanged; this line puts back the object that was passed in, so Value returns it
            // and not a rebuilt copy.
            current = credentials;
        }
    }
}
