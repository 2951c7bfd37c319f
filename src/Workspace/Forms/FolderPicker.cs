using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Picks a folder path into the text box.
    /// </summary>
    public sealed class FolderPicker : FileSystemPicker
    {
        protected override void ButtonClicked()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = TextBox.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    TextBox.Text = dialog.SelectedPath;
            }
        }
    }
}
