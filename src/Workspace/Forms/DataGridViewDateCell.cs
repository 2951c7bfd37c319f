/*
 * Shows a date in the string table's date format and leaves the cell blank while the value equals
 * DateTime.MinValue, which is also its gray default.
 */
using System;
using AldaVio.Startup;
using Resources = AldaVio.Startup.Resources;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewDateCell : DataGridViewSimpleCell<DateTime>
    {
        public DataGridViewDateCell()
        {
            DefaultValue = DateTime.MinValue;
        }

        protected override string FormatValue(object value)
        {
            // This formats the typed CurrentValue; the value argument is not read.
            return CurrentValue == DefaultValue ? string.Empty : CurrentValue.ToString(Resources.StringTable.GetString("General.DateFormat"));
        }
    }
}
