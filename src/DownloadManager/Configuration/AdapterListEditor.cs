/*
 * Edits a list of disabled adapter keys as one check box per adapter. SetStandardValues must run
 * before WriteValue, because WriteValue only checks boxes that already exist; otherwise new boxes
 * start unchecked and read back as disabled. ReadValue turns unchecked boxes back into keys, and
 * it keeps keys of adapters that are not registered now, so saving the page does not drop them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Workspace.Forms;

namespace AldaVio.DownloadManager.Configuration
{
    /// <summary>
    /// The editor of AdapterManagerOptions.DisabledAdapters: one check box per registered adapter,
    /// checked while the add-download dialog offers it.
    /// </summary>
    public sealed class AdapterListEditor : EditorControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        /// <summary>
        /// The list last written, held as a copy so that toggling boxes never changes the options
        /// object's own list.
        /// </summary>
        private List<string> disabled = new List<string>();

        public AdapterListEditor()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(panel);
        }

        public override void SetStandardValues(object value)
        {
            panel.Controls.Clear();
            foreach (DownloadAdapterAddin adapter in DownloadAdapterManager.EnumerateAdapters())
            {
                CheckBox box = new CheckBox { Text = adapter.Name, Tag = adapter.Key, AutoSize = true };
                box.CheckedChanged += OnValueChanged;
                panel.Controls.Add(box);
            }
        }

        /// <summary>
        /// The unchecked adapters, and the disabled keys of adapters not registered now.
        /// </summary>
        protected override object ReadValue()
        {
            var boxes = panel.Controls.Cast<CheckBox>();
            // Example: disabled is [a, x], box a is unchecked, box b is checked, and x has no box.
            // The first part keeps x and the second adds a, giving [x, a].
            return disabled.Where(key => !boxes.Any(b => (string)b.Tag == key))
                .Concat(boxes.Where(b => !b.Checked).Select(b => (string)b.Tag)).ToList();
        }

        protected override void WriteValue(object value)
        {
            // The cast expects a List<string>, which is what DisabledAdapters holds.
            disabled = new List<string>((List<string>)value);
            foreach (CheckBox box in panel.Controls)
                box.Checked = !disabled.Contains((string)box.Tag);
        }
    }
}
