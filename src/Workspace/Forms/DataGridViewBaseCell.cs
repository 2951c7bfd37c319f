/*
 * A generic base cell that keeps a typed copy of the grid's object value in CurrentValue and
 * refreshes it on each successful SetValue. GetTextColor compares that copy with DefaultValue and
 * WarningValue to colour the text, and GetBackgroundBrush picks the fill by selection. Subclasses
 * fill the cell and draw their text, then call this Paint last, which adds only the grid line on
 * top of their fill.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    public abstract class DataGridViewBaseCell<T> : DataGridViewCell
    {
        protected DataGridViewBaseCell() {}

        public T CurrentValue { get; set; }

        public T DefaultValue { get; set; }

        public T WarningValue { get; set; }

        public override Type FormattedValueType
        {
            get { return typeof (string); }
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            // The height comes from the raw Value's text, not from any subclass's FormatValue,
            // plus 4 pixels so the text, drawn 2 pixels down by the subclasses, keeps a margin.
            Size size = TextRenderer.MeasureText(Convert.ToString(Value), cellStyle.Font);
            size.Height += 4;
            return size;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The rectangle starts one pixel up and left of the cell and keeps the cell's size.
            // Its left and top lines therefore fall on the previous cell's last pixel and its
            // right and bottom lines on this cell's last pixel, so neighbouring cells share one
            // line.
            if (OwningRow.DataGridView.CellBorderStyle != DataGridViewCellBorderStyle.None)
                graphics.DrawRectangle(SystemPens.ControlDark, cellBounds.X - 1, cellBounds.Y - 1, cellBounds.Width, cellBounds.Height);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            // CurrentValue only follows values the grid accepted; a rejected set leaves the
            // previous typed value in place.
            bool result = base.SetValue(rowIndex, value);
            if (result)
            {
                try
                {
                    // When conversion fails, CurrentValue falls back to default(T). For example,
                    // "abc" in an int cell throws a FormatException, and null for a value type
                    // throws an InvalidCastException, so the cell holds 0.
                    CurrentValue = (T)Convert.ChangeType(value, typeof(T));
                }
                catch (Exception)
                {
                    CurrentValue = default(T);
                }
            }
            return result;
        }

        protected virtual Color GetTextColor(DataGridViewElementStates cellState)
        {
            bool selected = (cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
            // Selection wins first, then a match with DefaultValue gives gray, then WarningValue
            // gives red. When both are unset, as in a string cell where both are null, a null
            // value matches the default and shows gray, not red.
            return selected ? SystemColors.HighlightText : Equals(CurrentValue, DefaultValue) ? Color.Gray : Equals(CurrentValue, WarningValue) ? Color.Red : SystemColors.ControlText;
        }

        protected Brush GetBackgroundBrush(DataGridViewElementStates cellState)
        {
            bool selected = (cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;
            return selected ? SystemBrushes.Highlight : SystemBrushes.Window;
        }

        /// <summary>
        /// Subclasses override this to turn the typed value into display text; the base uses the
        /// object's plain string form.
        /// </summary>
        protected virtual string FormatValue(object value)
        {
            return Convert.ToString(value);
        }
    }
}
