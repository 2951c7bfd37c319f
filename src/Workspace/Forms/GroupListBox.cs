/*
 * Owner-drawn list box that groups items under headers. An item whose text starts with ">" is a
 * bold header that cannot stay selected. Other items are "caption|number" strings: only the
 * caption is drawn, and GetSelectedValue returns the number. When a header is selected, the
 * selection moves off it, upward if the last key pressed was Up, so keyboard moves skip headers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    public sealed class GroupListBox : ListBox
    {
        /// <summary>
        /// Set on each key press, true only when that key was Up. Mouse selection leaves the last
        /// value in place.
        /// </summary>
        private bool moveUp;

        public GroupListBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if(SelectedIndex != -1 && Items[SelectedIndex].ToString().StartsWith(">"))
                SelectedIndex += moveUp && SelectedIndex > 1 ? -1 : 1;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemWidth = ClientSize.Width;
            e.ItemHeight = 26;

            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if(e.Index != -1)
            {
                if(Items[e.Index].ToString().StartsWith(">"))
                {
                    DrawHeader(Items[e.Index].ToString().Trim('>'), e);
                }
                else
                {
                    DrawNormalItem(Items[e.Index].ToString(), e);
                }
            }

            base.OnDrawItem(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            moveUp = e.KeyCode == Keys.Up;
            base.OnKeyDown(e);
        }

        private void DrawNormalItem(string caption, DrawItemEventArgs e)
        {
            // Only the text before the first "|" is shown; the number after it stays hidden.
            caption = caption.Split('|')[0];
            Brush textBrush;

            if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                textBrush = SystemBrushes.HighlightText;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
            }
            else
            {
                textBrush = SystemBrushes.ControlText;
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            }

            SizeF  textSize = e.Graphics.MeasureString(caption, Font);
            // The caption is centred vertically: bounds 26 high with text 14 high put it 6 pixels
            // down. It is indented 10 pixels, against 2 for headers.
            e.Graphics.DrawString(caption, e.Font, textBrush, e.Bounds.X + 10, e.Bounds.Y + (e.Bounds.Height - textSize.Height) / 2);
        }

        private void DrawHeader(string caption, DrawItemEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            // A bold font is created on every header draw and released after it.
            using (Font font = new Font(e.Font, FontStyle.Bold))
            {
                SizeF textSize = e.Graphics.MeasureString(caption, font);
                // Headers are drawn without a selection highlight, keeping the window background
                // even while one is briefly selected.
                e.Graphics.DrawString(caption, font, SystemBrushes.ControlText, e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - textSize.Height) / 2);
            }
        }

        public int GetSelectedValue()
        {
            if (SelectedIndex != -1)
            {
                string selectedText = Items[SelectedIndex].ToString();
                if (!selectedText.StartsWith(">"))
                    return int.Parse(selectedText.Split('|')[1]);
            }

            // Returns -1 when nothing is selected or a header is selected.
            return -1;
        }
    }
}
