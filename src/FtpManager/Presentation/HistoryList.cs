using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Startup.Resources;

namespace AldaVio.FtpManager.Presentation
{
    /// <summary>
    /// The editor of ExplorerHistoryOptions.History: the saved addresses, of which the selected ones
    /// can be removed; the options keep the edited list when the dialog applies its changes.
    /// </summary>
    public sealed class HistoryList : UserControl, IEditor
    {
        private readonly ListBox list;
        private readonly Button removeButton;
        private bool dirty;

        public HistoryList()
        {
            list = new ListBox();
            list.Dock = DockStyle.Fill;
            list.IntegralHeight = false;
            list.SelectionMode = SelectionMode.MultiExtended;

            removeButton = new Button();
            removeButton.Dock = DockStyle.Right;
            removeButton.Text = StringTable.GetString("HistoryList.Remove");
            removeButton.Click += removeButton_Click;

            Controls.Add(list);
            Controls.Add(removeButton);
        }

        public PropertyInfo RelatedProperty { get; set; }

        /// <summary>
        /// The addresses are the only choices and come with the value.
        /// </summary>
        public void SetStandardValues(object value)
        {
        }

        public object Value
        {
            get { return list.Items.Cast<HistoryItem>().ToList(); }
            set
            {
                list.Items.Clear();
                foreach (HistoryItem item in (List<HistoryItem>)value)
                    list.Items.Add(item);
                dirty = false;
            }
        }

        public bool IsDirty
        {
            get { return dirty; }
        }

        public event EventHandler<EditorEventArgs> ValueChanged;

        private void removeButton_Click(object sender, EventArgs e)
        {
            foreach (int index in list.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList())
                list.Items.RemoveAt(index);
            dirty = true;
            if (ValueChanged != null)
                ValueChanged(this, new EditorEventArgs(Value));
        }
    }
}
