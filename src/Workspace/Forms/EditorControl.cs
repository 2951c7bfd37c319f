using System;
using System.Reflection;
using System.Windows.Forms;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Base of the option editors OptionPageRenderer makes: keeps the edited property and the
    /// value set first, which IsDirty compares with, and raises ValueChanged for its control.
    /// </summary>
    public abstract class EditorControl : UserControl, IEditor
    {
        private object firstValue;
        private bool valueSet;

        public PropertyInfo RelatedProperty { get; set; }

        /// <summary>
        /// The value as the property's type.
        /// </summary>
        public object Value
        {
            get { return ReadValue(); }
            set
            {
                if (!valueSet)
                {
                    firstValue = value;
                    valueSet = true;
                }
                WriteValue(value);
            }
        }

        public bool IsDirty
        {
            get { return !Equals(firstValue, Value); }
        }

        public virtual void SetStandardValues(object value)
        {
        }

        public event EventHandler<EditorEventArgs> ValueChanged;

        protected abstract object ReadValue();

        protected abstract void WriteValue(object value);

        /// <summary>
        /// Fills the editor with its control and takes the control's height.
        /// </summary>
        protected void Add(Control control)
        {
            control.Dock = DockStyle.Fill;
            Height = control.Height;
            Controls.Add(control);
        }

        protected void OnValueChanged(object sender, EventArgs e)
        {
            EventHandler<EditorEventArgs> handler = ValueChanged;
            if (handler != null)
                handler(this, new EditorEventArgs(Value));
        }
    }
}
