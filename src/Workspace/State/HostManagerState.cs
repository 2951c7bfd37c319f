using AldaVio.Workspace.ComponentModel;

namespace AldaVio.Workspace.State
{
    /// <summary>
    /// Enable conditions of the host manager page's items: selected hosts, and any host.
    /// </summary>
    public static class HostManagerState
    {
        [EnableCondition(EnableConditions.HasCurrentAny)]
        public static State HasCurrentAny(IPage page)
        {
            return page == null || page.DisplayControl.SelectedRows.Count == 0 ? State.Disabled : State.Enabled;
        }

        [EnableCondition(EnableConditions.HasAny)]
        public static State HasAny(IPage page)
        {
            return page == null || page.DisplayControl.Rows.Count == 0 ? State.Disabled : State.Enabled;
        }
    }
}
