/*
 * Shows a long byte count through DataSize. A null value shows as size 0; otherwise the typed
 * CurrentValue is shown, gray at 0 and red at long.MaxValue.
 */
using AldaVio.Core.Network;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewSizeCell : DataGridViewSimpleCell<long>
    {
        public DataGridViewSizeCell()
        {
            DefaultValue = 0;
            WarningValue = long.MaxValue;
        }

        protected override string FormatValue(object value)
        {
            return value == null ? new DataSize(0).ToString() : new DataSize(CurrentValue).ToString();
        }
    }
}
