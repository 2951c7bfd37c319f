/*
 * Integer cell with default and warning values both 0, so a 0 matches the default first and shows
 * gray.
 */
using AldaVio.Startup;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewNumberCell : DataGridViewSimpleCell<int>
    {
        public DataGridViewNumberCell() : base() {}
    }
}
