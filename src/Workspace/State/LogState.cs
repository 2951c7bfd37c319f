/*
 * Enable conditions for log commands, each bound by attribute to an EnableConditions value. They
 * are computed from the main window's selected and total log-entry counts; the page argument is
 * not read. Each yields Disabled while there is no environment or main window.
 */
using AldaVio.Startup;
using AldaVio.Workspace.ComponentModel;

namespace AldaVio.Workspace.State
{
    public static class LogState
    {
        [EnableCondition(EnableConditions.HasCurrentOnlyOne)]
        public static State HasCurrentOnlyOne(IPage page)
        {
            // Enabled only for exactly one selected entry; none or several disable it.
            return MainForm == null || MainForm.SelectedLogEntries != 1 ? State.Disabled : State.Enabled;
        }

        /// <summary>
        /// One selected entry or more enables it.
        /// </summary>
        [EnableCondition(EnableConditions.HasCurrentAny)]
        public static State HasCurrentAny(IPage page)
        {
            return MainForm == null || MainForm.SelectedLogEntries <= 0 ? State.Disabled : State.Enabled;
        }

        [EnableCondition(EnableConditions.HasAny)]
        public static State HasAny(IPage page)
        {
            // Depends on the total entry count, not on the selection.
            return MainForm == null || MainForm.LogEntries <= 0 ? State.Disabled : State.Enabled;
        }

        private static IPage CurrentPage
        {
            get { return MainForm == null ? null : MainForm.CurrentPage; }
        }

        private static Main MainForm
        {
            get { return Program.Environment == null ? null : Program.Environment.MainForm; }
        }
    }
}
