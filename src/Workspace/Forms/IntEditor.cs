/*
 * Edits an integral property in a NumericUpDown, and converts through decimal in both directions.
 * The allowed range comes from the property type's public static MinValue and MaxValue fields.
 */
using System;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Edits an int or a long property within its type's range.
    /// </summary>
    public sealed class IntEditor : EditorControl
    {
        private readonly NumericUpDown numeric = new NumericUpDown();

        public IntEditor()
        {
            numeric.ValueChanged += OnValueChanged;
            Add(numeric);
        }

        public override void SetStandardValues(object value)
        {
            Type type = RelatedProperty.PropertyType;
            // Until this runs, the control keeps its default range of 0 to 100, and NumericUpDown
            // throws when Value is set outside its range.
            numeric.Minimum = Convert.ToDecimal(type.GetField("MinValue").GetValue(null));
            numeric.Maximum = Convert.ToDecimal(type.GetField("MaxValue").GetValue(null));
        }

        protected override object ReadValue()
        {
            // Convert.ChangeType turns the decimal back into the property's own type, for example
            // Int64 for a long property.
            return Convert.ChangeType(numeric.Value, RelatedProperty.PropertyType);
        }

        protected override void WriteValue(object value)
        {
            numeric.Value = Convert.ToDecimal(value);
        }
    }
}
