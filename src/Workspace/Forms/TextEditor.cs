/*
 * Wraps a single TextBox and reports every text change through OnValueChanged, including changes
 * made by WriteValue.
 */
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Edits a string property in a text box, on one line or several.
    /// </summary>
    public sealed class TextEditor : EditorControl
    {
        private readonly TextBox textBox = new TextBox();

        public TextEditor()
        {
            textBox.TextChanged += OnValueChanged;
            Add(textBox);
        }

        public bool Multiline
        {
            get { return textBox.Multiline; }
            set
            {
                // AcceptsReturn follows Multiline, so in multiline mode Enter inserts a line break
                // instead of reaching the form's accept button.
                textBox.Multiline = textBox.AcceptsReturn = value;
                // Only multiline mode gets a vertical scroll bar; a single-line box never shows
                // one.
                textBox.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
            }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return textBox.AutoCompleteMode; }
            set { textBox.AutoCompleteMode = value; }
        }

        public AutoCompleteSource AutoCompleteSource
        {
            get { return textBox.AutoCompleteSource; }
            set { textBox.AutoCompleteSource = value; }
        }

        protected override object ReadValue()
        {
            return textBox.Text;
        }

        protected override void WriteValue(object value)
        {
            // The value must be a string or null; any other type throws InvalidCastException.
            textBox.Text = (string)value;
        }
    }
}
