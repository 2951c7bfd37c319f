/*
 * Bold label that draws its text at the top-left, then a dark line from 5 pixels past the measured
 * text to the right edge, at half the text's height, so the text heads a ruled section.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    public sealed class GroupSeparator : Label
    {
        public GroupSeparator()
        {
            Font = new Font(Font, FontStyle.Bold);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF textSize = e.Graphics.MeasureString(Text, Font);
            e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, 0, 0);
            e.Graphics.DrawLine(SystemPens.ControlDarkDark, new PointF(textSize.Width + 5, textSize.Height / 2), new PointF(ClientSize.Width, textSize.Height / 2));
        }
    }
}
