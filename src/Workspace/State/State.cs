using System;

namespace AldaVio.Workspace.State
{
    /// <summary>
    /// The answer of an enable condition: Disabled and Checked are flags over the zero values.
    /// </summary>
    [Flags]
    public enum State
    {
        Enabled = 0,
        Unchecked = 0,
        Disabled = 1,
        Checked = 2
    }
}
