using System;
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

        public event EventHandler EnterPressed;

        private void OnEnterPressed()
        {
            EventHandler handler = EnterPressed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
