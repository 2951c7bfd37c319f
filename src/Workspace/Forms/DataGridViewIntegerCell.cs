/*
 * Integer cell whose text comes from ValueCallBack when one is set, else from the grid's Value.
 * int.MinValue shows gray as the default and int.MaxValue shows red as the warning.
 */
using System;
using AldaVio.Startup;

namespace AldaVio.Workspace.Forms
{
    public class DataGridViewIntegerCell : DataGridViewSimpleCell<int>
    {
        public DataGridViewIntegerCell()
        {
            DefaultValue = int.MinValue;
            WarningValue = int.MaxValue;
        }

        protected override string FormatValue(object value)
        {
            return ValueCallBack == null ? Convert.ToString(Value) : ValueCallBack().ToString();
        }

        public VariableValueCallBack<int> ValueCallBack { get; set; }
    }
}
