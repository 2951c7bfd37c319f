using System.Windows.Forms;
using System.Drawing;
using AldaVio.Core.Runtime;
using AldaVio.UI;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Cell that exposes each side of AdvancedBorderStyle as a property, so GridLog can join
    /// multi-line rows visually.
    /// </summary>
    public class DataGridViewBorderCell : DataGridViewCell 
    {
        public DataGridViewBorderCell() : base()
        {
            // Placeholder background; GridLog's CreateCell always overrides it.
            this.Style.BackColor = Color.LightGray;
        
        }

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
