using System.Drawing;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// An entry of an icon list or combo box: its text, the value it stands for and its image.
    /// </summary>
    public class IconListEntry
    {
        public Image Icon { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
