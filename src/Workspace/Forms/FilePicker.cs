/*
 * Picker whose button opens a single-selection open-file dialog owned by the control and copies
 * the chosen path into the picker's text box when the user confirms. The file may be new but its
 * folder must exist. The filter string comes from the string table, and the dialog is released
 * after either result.
 */
using System.Windows.Forms;
using AldaVio.Startup;
using Resources = AldaVio.Startup.Resources;

namespace AldaVio.Workspace.Forms
{
    public sealed class FilePicker : FileSystemPicker
    {
        public FilePicker()
        {
        }

        protected override void ButtonClicked()
        {
            OpenFileDialog dialog = new OpenFileDialog
                                        {
                                            Multiselect = false,
                                            CheckFileExists = false,
                                            CheckPathExists = true,
                                            Filter = Resources.StringTable.GetString("FilePicker.Filter")
                                        };

            if (dialog.ShowDialog(this) == DialogResult.OK)
                TextBox.Text = dialog.FileName;
            dialog.Dispose();
        }
    }
}
