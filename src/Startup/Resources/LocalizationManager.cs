/*
 * Localize(Control) walks a control tree, recursing into child controls and handing strip item
 * collections to the private overload, which recurses into drop-down items. Translate makes the
 * key test and the lookup, so null texts and texts without a leading $ pass through unchanged.
 */
using System.Windows.Forms;
using AldaVio.Workspace.ComponentModel;

namespace AldaVio.Startup.Resources
{
    /// <summary>
    /// Replaces every text starting with $ of a control, its children, strips, menus and grid columns with
    /// the string table's text.
    /// </summary>
    public static class LocalizationManager
    {
        public static void Localize(Control control)
        {
            control.Text = Translate(control.Text);

            foreach (Control child in control.Controls)
                Localize(child);

            if (control is ToolStrip)
                Localize(((ToolStrip)control).Items);
            // A ContextMenuStrip is itself a ToolStrip, so this call reaches the item branch above
            // for its items.
            if (control.ContextMenuStrip != null)
                Localize(control.ContextMenuStrip);

            var grid = control as DataGridView;
            if (grid != null)
                foreach (DataGridViewColumn column in grid.Columns)
                    column.HeaderText = Translate(column.HeaderText);

            var strips = control as IControl;
            if (strips != null)
            {
                if (strips.ContextMenu != null)
                    Localize(strips.ContextMenu);
                if (strips.ColumnsMenu != null)
                    Localize(strips.ColumnsMenu);
            }
        }

        private static void Localize(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                item.Text = Translate(item.Text);
                // Null or empty tool tips pass through Translate unchanged.
                item.ToolTipText = Translate(item.ToolTipText);
                if (item is ToolStripDropDownItem)
                    Localize(((ToolStripDropDownItem)item).DropDownItems);
            }
        }

        private static string Translate(string text)
        {
            // The whole text, $ included, is the key: "$Save" is looked up as "$Save".
            return text != null && text.StartsWith("$") ? StringTable.GetString(text) : text;
        }
    }
}
