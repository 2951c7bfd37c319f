/*
 * Draws an integer percentage as a bar, with the percent text right-aligned in a slot sized to fit
 * "100%". The themed renderer or a plain navy frame and fill is chosen on each paint from the
 * display options fetched in the constructor. Null and negative values draw as 0. The text slot's
 * width is measured on the first paint and cached in the cell.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewProgressBarCell : DataGridViewBaseCell<int>
    {
        /// <summary>
        /// Width and height of "100%" in the menu font; default(SizeF) means it has not been
        /// measured yet.
        /// </summary>
        private SizeF size;
        private DownloadManagerDisplayOptions conf;

        public DataGridViewProgressBarCell()
        {
            conf = Config.Query<DownloadManagerDisplayOptions>();
        }


        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (value == null)
                value = 0;

            bool selected = (cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected;

            Pen borderColor = selected ? SystemPens.HighlightText : Pens.Navy;
            Brush forecolor = selected ? SystemBrushes.HighlightText : Brushes.Navy;

            graphics.FillRectangle(GetBackgroundBrush(cellState), cellBounds);
            // Convert.ToInt64 accepts any numeric value; a negative one is drawn, and written, as
            // 0%.
            if (Convert.ToInt64(value) < 0)
                value = 0;

            string text = value.ToString() + "%";
            if (size == default(SizeF))
                size = graphics.MeasureString("100%", SystemFonts.MenuFont);

            if (EnableVisualTheme && ProgressBarRenderer.IsSupported)
            {
                ProgressBarRenderer.DrawHorizontalBar(graphics, new Rectangle(cellBounds.X + 4, cellBounds.Y + 3, cellBounds.Width - 8 - (int) size.Width, cellBounds.Height - 6));
                // The chunks sit 2 pixels inside the frame on the left and 3 pixels inside it at
                // the top. The width is a float share of the inner space: with a cell 200 wide, a
                // text width of 30 and 50%, (200-11-30)/100*50 = 79.5, truncated to 79 pixels.
                ProgressBarRenderer.DrawHorizontalChunks(graphics, new Rectangle(cellBounds.X + 6, cellBounds.Y + 6, (int) ((cellBounds.Width - 11 - size.Width)/100*Convert.ToInt64(value)), cellBounds.Height - 12));
            }
            else
            {
                graphics.DrawRectangle(borderColor, new Rectangle(cellBounds.X + 4, cellBounds.Y + 3, cellBounds.Width - 8 - (int) size.Width, cellBounds.Height - 6));
                // The plain fill starts at the frame's corner. With a cell 200 wide, a text width
                // of 30 and 50%, it is (200-8-30)/100*50 = 81 pixels wide.
                graphics.FillRectangle(forecolor, new RectangleF(cellBounds.X + 4, cellBounds.Y + 3, (cellBounds.Width - 8 - size.Width)/100*Convert.ToInt64(value), cellBounds.Height - 6));
            }

            // The text starts the measured "100%" width before the right edge, so shorter values
            // such as "5%" leave space after them.
            TextRenderer.DrawText(graphics, text, InheritedStyle.Font, new Point(cellBounds.X + cellBounds.Width - (int) size.Width, cellBounds.Y + 2), GetTextColor(cellState));         

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        /// <summary>
        /// Read from the options object on each paint, so a change to that object shows at the next
        /// repaint.
        /// </summary>
        public bool EnableVisualTheme
        {
            get { return conf.SystemStyleProgress; }
        }
    }
}
