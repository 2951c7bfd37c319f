/*
 * A text cell whose four border sides are set one by one through Left, Top, Right and Bottom. Its
 * AdjustCellBorderStyle override hands the grid that stored style instead of the style the grid
 * computes.
 */
using System.Windows.Forms;
using System.Drawing;
using AldaVio.Core.Runtime;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewBorderCell : DataGridViewTextBoxCell 
    {
        public DataGridViewBorderCell() : base()
        {
            AdvancedBorderStyle = new DataGridViewAdvancedBorderStyle();
            // Light gray is only the starting background; GridLog sets its own colors on each cell
            // it creates.
            this.Style.BackColor = Color.LightGray;
        
        }

        /// <summary>
        /// The cell's own border sides, which the grid paints instead of its shared style.
        /// </summary>
        protected DataGridViewAdvancedBorderStyle AdvancedBorderStyle { get; private set; }

        public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput, DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // The grid's inputs are ignored, so each cell's border depends only on what was set on
            // that cell.
            return AdvancedBorderStyle;
        }

        /// <summary>
        /// Each side property reads and writes AdvancedBorderStyle directly.
        /// </summary>
        public DataGridViewAdvancedCellBorderStyle Left
        {
            get { return AdvancedBorderStyle.Left; }
            set { AdvancedBorderStyle.Left = value; }
        }

        public DataGridViewAdvancedCellBorderStyle Top
        {
            get { return AdvancedBorderStyle.Top; }
            set { AdvancedBorderStyle.Top = value; }
        }

        public DataGridViewAdvancedCellBorderStyle Right
        {
            get { return AdvancedBorderStyle.Right; }
            set { AdvancedBorderStyle.Right = value; }
        }

        public DataGridViewAdvancedCellBorderStyle Bottom
        {
            get { return AdvancedBorderStyle.Bottom; }
            set { AdvancedBorderStyle.Bottom = value; }
        }
    }
}
