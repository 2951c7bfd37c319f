using System;
using System.Reflection;
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Double-buffered grid that turns a Return press into an EnterPressed event instead of the
    /// grid's default row move.
    /// </summary>
    public sealed class BufferedDataGridView : DataGridView
    {
        private bool enterDown;

        public BufferedDataGridView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Marking the key handled stops the grid from moving to the next row, and the flag
                // ties the key up to a key down seen by this grid.
                e.Handled = enterDown = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Fires only if the matching key down happened here, so a Return released after
            // closing a dialog on another control is ignored.
            if (e.KeyData == Keys.Return && enterDown)
            {
                enterDown = false;
                OnEnterPressed();
            }

            base.OnKeyUp(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Mono opens the grid's own menu over the rows too: a row with a menu of its own shows
            // that one, as it does on Windows.
            const int WM_CONTEXTMENU = 0x007B;
            if (m.Msg == WM_CONTEXTMENU)
            {
                System.Drawing.Point point = PointToClient(Cursor.Position);
                HitTestInfo hit = HitTest(point.X, point.Y);
                if (hit.RowIndex >= 0 && Rows[hit.RowIndex].ContextMenuStrip != null)
                {
                    Rows[hit.RowIndex].ContextMenuStrip.Show(this, point);
                    return;
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Mono keeps FirstDisplayedScrollingRowIndex without scrolling there; its grid scrolls in
        /// OnVScrollBarScroll, which .NET lacks. A row set there since the last paint is scrolled
        /// to as the scroll bar would.
        /// </summary>
        private static readonly MethodInfo monoScroll = typeof(DataGridView).GetMethod("OnVScrollBarScroll", BindingFlags.Instance | BindingFlags.NonPublic);
        private int scrolledTo = -1;

        protected override void OnPaint(PaintEventArgs e)
        {
            // After the paint, which sets the scroll bar's range.
            base.OnPaint(e);

            int row = FirstDisplayedScrollingRowIndex;
            if (monoScroll != null && row != scrolledTo && row >= 0 && row < Rows.Count)
            {
                scrolledTo = row;
                int top = 0;
                for (int i = 0; i < row; i++)
                    top += Rows[i].Height;
                VerticalScrollBar.Value = Math.Min(top, VerticalScrollBar.Maximum);
                monoScroll.Invoke(this, new object[] { VerticalScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, VerticalScrollBar.Value) });
            }
        }

        public event EventHandler EnterPressed;

        private void OnEnterPressed()
        {
            EventHandler handler = EnterPressed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
