/*
 * Icon cell whose text is an integer rate in DataSize's speed format; this override replaces the
 * icon cell's TextCallBack text. It shows gray at 0, red at int.MaxValue, and zero for null.
 */
using AldaVio.Core.Network;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewSpeedCell : DataGridViewIconCell<int>
    {
        public DataGridViewSpeedCell()
        {
            DefaultValue = 0;
            WarningValue = int.MaxValue;
        }

        protected override string FormatValue(object value)
        {
            return value == null ? new DataSize(0).ToString(SizeFormat.Speed) : new DataSize(CurrentValue).ToString(SizeFormat.Speed);
        }
    }
}
