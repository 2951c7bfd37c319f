/*
 * Shows a TimeSpan. Null or negative values show as zero, TimeSpan.MaxValue shows the string
 * table's unknown text in red, and zero shows gray.
 */
using System;
using AldaVio.Startup;
using Resources = AldaVio.Startup.Resources;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewTimeCell : DataGridViewSimpleCell<TimeSpan>
    {
        public DataGridViewTimeCell()
        {
            DefaultValue = TimeSpan.Zero;
            WarningValue = TimeSpan.MaxValue;
        }

        protected override string FormatValue(object value)
        {
            return value == null || CurrentValue.Ticks < 0 ? new TimeSpan(0).ToString() : CurrentValue == WarningValue ? Resources.StringTable.GetString("Progress.Unknown") : CurrentValue.ToString();
        }
    }
}
