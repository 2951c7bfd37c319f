/*
 * Plain string cell; a null value equals the null default, so it shows empty gray text.
 */
using System.Windows.Forms;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewTextCell  : DataGridViewSimpleCell<string>
    {
        public DataGridViewTextCell() {}
    }
}
