/*
 * Shows one check box per named value of the edited enum type, and tags each box with that value's
 * integer. A value is read back by adding up the tags of the checked boxes and written by checking
 * each box whose bits are all set. SetStandardValues must build the boxes before a value is
 * written, because WriteValue only walks the boxes that already exist.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Runtime;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Edits a [Flags] enum with one check box per flag that has a display name.
    /// </summary>
    public sealed class FlagsEditor : EditorControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel();

        public FlagsEditor()
        {
            Add(panel);
        }

        public override void SetStandardValues(object value)
        {
            panel.Controls.Clear();
            foreach (ValuePair<string, int> flag in EnumExtension.GetDisplayNames(RelatedProperty.PropertyType))
            {
                CheckBox box = new CheckBox { Text = flag.Name, Tag = flag.Value, AutoSize = true };
                // Every box reports to OnValueChanged, so checking boxes from WriteValue also
                // raises it, once per box that changes.
                box.CheckedChanged += OnValueChanged;
                panel.Controls.Add(box);
            }
        }

        protected override object ReadValue()
        {
            // For example, checked boxes tagged 1 and 4 sum to 5, which Enum.ToObject turns back
            // into the property's enum type.
            int value = panel.Controls.Cast<CheckBox>().Where(b => b.Checked).Sum(b => (int)b.Tag);
            return Enum.ToObject(RelatedProperty.PropertyType, value);
        }

        protected override void WriteValue(object value)
        {
            int flags = Convert.ToInt32(value);
            // A box tagged 0 is never checked. With flags 5, the boxes tagged 1 and 4 are checked
            // and the box tagged 2 is cleared.
            foreach (CheckBox box in panel.Controls)
                box.Checked = (int)box.Tag != 0 && (flags & (int)box.Tag) == (int)box.Tag;
        }
    }
}
