using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// A list box drawing each item's icon (an IconListEntry's Icon, else DefaultImage) before
    /// its text.
    /// </summary>
    public class IconListBox : ListBox
    {
        public IconListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public Image DefaultImage { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            DrawItem(e, e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] : null, GetItemText, DefaultImage);
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Draws an item of an icon list or combo box: its icon, or the default image, and its text.
        /// </summary>
        internal static void DrawItem(DrawItemEventArgs e, object item, System.Func<object, string> text, Image defaultImage)
        {
            e.DrawBackground();
            if (item != null)
            {
                IconListEntry entry = item as IconListEntry;
                Image image = entry != null && entry.Icon != null ? entry.Icon : defaultImage;
                int x = e.Bounds.X + 2;
                if (image != null)
                {
                    e.Graphics.DrawImage(image, x, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16);
                    x += 20;
                }
                TextRenderer.DrawText(e.Graphics, text(item), e.Font, new Point(x, e.Bounds.Y + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }
    }
}
