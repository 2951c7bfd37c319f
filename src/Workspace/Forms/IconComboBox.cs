using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// A combo box drawing each item's icon (an IconListEntry's Icon, else DefaultImage) before
    /// its text.
    /// </summary>
    public class IconComboBox : ComboBox
    {
        public IconComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public Image DefaultImage { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            IconListBox.DrawItem(e, e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] : null, GetItemText, DefaultImage);
            base.OnDrawItem(e);
        }
    }
}
