using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// A path in a text box with a button that lets the user pick it.
    /// </summary>
    public abstract class FileSystemPicker : EditorControl
    {
        protected FileSystemPicker()
        {
            TextBox = new TextBox();
            TextBox.TextChanged += OnValueChanged;
            Add(TextBox);

            Button button = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
            button.Click += (o, e) => ButtonClicked();
            // Mono draws no text on a button lower than its default height.
            Height = button.Height;
            Controls.Add(button);
        }

        protected TextBox TextBox { get; private set; }

        protected abstract void ButtonClicked();

        protected override object ReadValue()
        {
            return TextBox.Text;
        }

        protected override void WriteValue(object value)
        {
            TextBox.Text = (string)value;
        }
    }
}
