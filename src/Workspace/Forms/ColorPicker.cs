/*
 * Edits a Color through a flat button that shows it. WriteValue stores the colour and repaints the
 * button, and the click handler writes the dialog's pick the same way before raising ValueChanged.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// A button showing the colour; a click opens the colour dialog.
    /// </summary>
    public sealed class ColorPicker : EditorControl
    {
        private readonly Button button = new Button { FlatStyle = FlatStyle.Flat };
        private Color color;

        public ColorPicker()
        {
            button.Click += (o, e) =>
            {
                // The dialog opens on the current colour.
                using (ColorDialog dialog = new ColorDialog { Color = color, FullOpen = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        WriteValue(dialog.Color);
                        OnValueChanged(o, e);
                    }
                }
            };
            Add(button);
        }

        protected override object ReadValue()
        {
            return color;
        }

        protected override void WriteValue(object value)
        {
            color = (Color)value;
            button.BackColor = color;
            // A brightness of 0.5 or lower gets white text, so a colour of brightness exactly 0.5
            // shows white; brighter colours get black.
            button.ForeColor = color.GetBrightness() <= 0.5f ? Color.White : Color.Black;
            button.Text = color.Name;
        }
    }
}
