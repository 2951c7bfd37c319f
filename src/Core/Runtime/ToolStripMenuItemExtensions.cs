using System;
using System.Windows.Forms;
using AldaVio.Startup.Resources;

namespace AldaVio.Core.Runtime {
    public static class ToolStripMenuItemExtensions {
        /// <summary>
        /// Sets the item's text from the string table (a text that is no key stays as it is), its
        /// Tag and its Click handler, and returns the item.
        /// </summary>
        public static ToolStripMenuItem Initialize(this ToolStripMenuItem item, string textKey, object tag, EventHandler click) {
            item.Text = StringTable.GetString(textKey);
            item.Tag = tag;
            item.Click += click;
            return item;
        }
    }
}
