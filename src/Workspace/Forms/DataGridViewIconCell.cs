/*
 * Paints an optional main image, an optional small image and then text, placing each from a
 * running x offset that starts at Padding. Display options are read once in the constructor. With
 * a main image, the small image follows the priority-icon option; without one, it follows the
 * speed-change option. The text comes from TextCallBack when one is set, otherwise from the value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.DownloadManager.Configuration;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewIconCell<T> : DataGridViewBaseCell<T>
    {
        private DownloadManagerDisplayOptions configuration;

        public DataGridViewIconCell()
        {
            Padding = 8;
            configuration = Config.Query<DownloadManagerDisplayOptions>();
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            graphics.FillRectangle(GetBackgroundBrush(cellState), cellBounds);

            // && binds tighter than ||, so each option only counts in its own case: with or
            // without a main image.
            bool displaySmallImage = Image != null && configuration.DisplayPriorityIcon || Image == null && configuration.DisplaySpeedChangeIcon;
            int modifier = 0;

            if (Image != null)
            {
                graphics.DrawImageUnscaled(Image, cellBounds.X + Padding + modifier, cellBounds.Y);
                // The offset advances 16 pixels for the icon plus a 4-pixel gap, assuming a
                // 16-pixel-wide main image since it is drawn unscaled.
                modifier += 16 + 4;
            }

            if (SmallImage != null & displaySmallImage)
            {
                // With a main image and Padding 8, the small image sits at x+24, right after the
                // icon, and the text at x+32. Without one, the small image sits at x+12 and the
                // text at x+16.
                modifier -= 4;
                graphics.DrawImageUnscaled(SmallImage, cellBounds.X + Padding + modifier, cellBounds.Y + 6);
                modifier += 4 + 4;
            }

            TextRenderer.DrawText(graphics, FormatValue(value), InheritedStyle.Font, new Point(cellBounds.X + modifier + Padding, cellBounds.Y + 2), GetTextColor(cellState));

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }

        /// <summary>
        /// Paint here calls this method, and subclasses such as the speed cell override it. When
        /// they do, TextCallBack is no longer consulted.
        /// </summary>
        protected virtual string FormatValue(object value)
        {
            // A set callback supplies the text on every paint and ignores the value passed in.
            return TextCallBack == null ? Convert.ToString(value) : TextCallBack();
        }

        public Image Image { get; set; }

        public Image SmallImage { get; set; }

        public int Padding { get; set; }

        public VariableValueCallBack<string> TextCallBack { get; set; }

        public override Type FormattedValueType
        {
            get { return typeof (string); }
        }
    }
}
