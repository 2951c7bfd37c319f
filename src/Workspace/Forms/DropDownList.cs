/*
 * Edits a bool or enum property through a read-only combo box whose items pair a display name with
 * a value. SetStandardValues fills the items from the property's type, and it has to run before
 * WriteValue so that the value can be found among them. Picking an item updates current and raises
 * ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Core.Runtime;
using AldaVio.Startup.Resources;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Picks a bool or an enum value by its display name. A value that is not among the entries is
    /// kept until the user picks another.
    /// </summary>
    public class DropDownList : EditorControl
    {
        private readonly ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private object current;

        public DropDownList()
        {
            comboBox.SelectedIndexChanged += (o, e) =>
            {
                // An index of -1, for example after WriteValue with a value that is not listed,
                // leaves current as it is.
                if (comboBox.SelectedIndex == -1)
                    return;
                current = ((ValuePair<string, object>)comboBox.SelectedItem).Value;
                OnValueChanged(o, e);
            };
            Add(comboBox);
        }

        public override void SetStandardValues(object value)
        {
            Type type = RelatedProperty.PropertyType;
            // Yes maps to true and No to false.
            if (type == typeof(bool))
                SetItems(new[] { new ValuePair<string, object>(StringTable.GetString("General.Yes"), true), new ValuePair<string, object>(StringTable.GetString("General.No"), false) });
            else
                SetItems(EnumExtension.GetDisplayNames(type).Select(p => new ValuePair<string, object>(p.Name, Enum.ToObject(type, p.Value))));
        }

        protected void SetItems(IEnumerable<ValuePair<string, object>> items)
        {
            comboBox.Items.Clear();
            foreach (ValuePair<string, object> item in items)
                comboBox.Items.Add(item);
        }

        protected override object ReadValue()
        {
            return current;
        }

        protected override void WriteValue(object value)
        {
            current = value;
            // For a bool property written false, the index is 1, the No entry. A value with no
            // match gives -1 and clears the selection. A change of index fires
            // SelectedIndexChanged, so writing a listed value also raises ValueChanged.
            comboBox.SelectedIndex = comboBox.Items.Cast<ValuePair<string, object>>().ToList().FindIndex(p => Equals(p.Value, value));
        }
    }
}
