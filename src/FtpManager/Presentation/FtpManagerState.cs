/*
 * Maps a page to Enabled or Disabled for each tagged EnableCondition, accepting a null page. Two
 * checks look at the page's grid rows and one asks an FTP page for its URI. The other two ignore
 * the page and read the shared FtpExplorer.Instance.
 */
using System;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.State;

namespace AldaVio.FtpManager.Presentation
{
    /// <summary>
    /// Enable conditions of the FTP explorer's menu and toolbar items (group "FtpManager").
    /// </summary>
    public static class FtpManagerState
    {
        [EnableCondition(EnableConditions.HasAny)]
        public static State HasAny(IPage page)
        {
            // A null page and an empty grid both disable, and the null test comes first so
            // DisplayControl is never read on null.
            return page == null || page.DisplayControl.Rows.Count == 0 ? State.Disabled : State.Enabled;
        }

        [EnableCondition(EnableConditions.HasCurrentAny)]
        public static State HasCurrentAny(IPage page)
        {
            return page == null || page.DisplayControl.SelectedRows.Count == 0 ? State.Disabled : State.Enabled;
        }

        [EnableCondition(EnableConditions.HasParent)]
        public static State HasParent(IPage page)
        {
            return FtpExplorer.Instance.HasParent ? State.Enabled : State.Disabled;
        }

        [EnableCondition(EnableConditions.HasUri)]
        public static State HasUri(IPage page)
        {
            // The type test before the cast makes any other kind of page disable instead of
            // throwing InvalidCastException.
            return page is FtpManagerPage && ((FtpManagerPage)page).GetUri() != null ? State.Enabled : State.Disabled;
        }

        [EnableCondition(EnableConditions.CanStop)]
        public static State CanStop(IPage page)
        {
            return FtpExplorer.Instance.IsWorking ? State.Enabled : State.Disabled;
        }
    }
}
