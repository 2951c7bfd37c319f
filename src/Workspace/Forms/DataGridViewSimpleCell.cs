/*
 * Plain text cell: fills the background by selection, draws the subclass's FormatValue text at the
 * cell's left edge two pixels down, in the inherited font and the colour from GetTextColor, then
 * calls the base Paint to draw the grid line over the fill.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewSimpleCell<T> : DataGridViewBaseCell<T>
    {
        public DataGridViewSimpleCell()
            : base()
        {
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            graphics.FillRectangle(GetBackgroundBrush(cellState), cellBounds);
            TextRenderer.DrawText(graphics, FormatValue(value), InheritedStyle.Font, new Point(cellBounds.X, cellBounds.Y + 2), GetTextColor(cellState));
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }
    }
}
