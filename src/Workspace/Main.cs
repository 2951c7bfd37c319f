/*
 * Hosts pages that are created on first request from a fixed factory, kept in Pages, and swapped
 * into the upper half of a splitter above a log grid shared by all pages. Switching pages hides
 * the old one, merges the new one's menu and toolbar into the window's, and moves its navigation
 * pane into the left split. A 300 ms timer calls UpdateState, which refreshes the status text and
 * the enabled state of menu and toolbar items. Closing asks every page whether it may close, then
 * saves the view state and the configuration. CurrentPage, navigationPaneVisible and toolBarShown
 * are shared by these paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.Presentation;
using AldaVio.Logging;
using AldaVio.Logging.Configuration;
using AldaVio.Startup.Resources;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.Configuration;
using AldaVio.Workspace.State;

namespace AldaVio.Workspace
{
    /// <summary>
    /// The main window: menu and toolbar, the current page with its navigation pane on the left,
    /// the log grid under it and the status bar. Pages are created once, on first use.
    /// </summary>
    public partial class Main : Form, IControl
    {
        /// <summary>
        /// A Page with no entry here makes LoadPage return null, and ChangeCurrentPage then keeps
        /// the current page.
        /// </summary>
        private static readonly Dictionary<Page, Func<IPage>> pageFactory = new Dictionary<Page, Func<IPage>>
        {
            { Page.DownloadManager, () => new DownloadManager.Presentation.DownloadPage() },
            { Page.HostManager, () => new HostManager.Presentation.HostManagerPage() },
            { Page.FtpExplorer, () => new FtpManager.Presentation.FtpManagerPage() },
        };

        /// <summary>
        /// Holds the user's choice. The left panel can also collapse because a page has no pane, so
        /// this choice can't be read back from Panel1Collapsed.
        /// </summary>
        private bool navigationPaneVisible = true;
        /// <summary>
        /// FitTopStripPanel reads this instead of toolBar.Visible, because Control.Visible reads
        /// false while the window itself is not yet shown.
        /// </summary>
        private bool toolBarShown = true;

        public Main()
        {
            InitializeComponent();
            Pages = new Dictionary<Page, IPage>();

            // The groups are registered before the timer starts, so every ApplyState call already
            // knows them.
            EnableConditionManager.RegisterGroup("Log", typeof(LogState));
            EnableConditionManager.RegisterGroup("HostManager", typeof(HostManagerState));
            EnableConditionManager.RegisterGroup("DownloadManager", typeof(DownloadManagerState));
            EnableConditionManager.RegisterGroup("FtpManager", typeof(FtpManager.Presentation.FtpManagerState));
            EnableConditionManager.RegisterCommon(typeof(VisibleElementsState));
            EnableConditionManager.RegisterGroup("View", typeof(VisibleElementsState));

            LocalizationManager.Localize(this);
            ApplyLogOptions();
            EventHandler applyLogOptions = (o, e) => ApplyLogOptions();
            Config.ConfigurationChanged += applyLogOptions;
            // The handler is removed on Disposed, so the configuration event does not keep calling
            // into a disposed window.
            Disposed += (o, e) => Config.ConfigurationChanged -= applyLogOptions;

            // The strips start where the Workspace options put them; a layout saved elsewhere
            // moves them on.
            DockStrip(toolBar, ThemeManager.ToolbarPosition);
            DockStrip(mainMenu, ThemeManager.MenuPosition);
            ThemeManager.ApplyTheme(this);

            // Runs after DockStrip, so a saved layout can move the strips away from their
            // option-based places.
            EnvironmentViewState.LoadState(this);
            // The strips may have left the top panel during LoadState, and FitTopStripPanel only
            // counts the strips it still contains.
            FitTopStripPanel();
            // Started last, so UpdateState never runs on a half-built window.
            stateTimer.Start();
        }

        public Dictionary<Page, IPage> Pages { get; private set; }

        public IPage CurrentPage { get; private set; }

        public IPage LoadPage(Page page)
        {
            IPage result;
            Func<IPage> create;
            // An existing page is returned as is. A new one is built only when the factory knows
            // the Page; otherwise result stays null from the failed lookup.
            if (!Pages.TryGetValue(page, out result) && pageFactory.TryGetValue(page, out create))
            {
                result = create();
                Pages.Add(page, result);

                Control control = (Control)result;
                control.Visible = false;
                // New pages start hidden inside the upper splitter panel, and only
                // ChangeCurrentPage makes one visible.
                mainSplit.Panel1.Controls.Add(control);

                IControl strips = result as IControl;
                if (strips != null)
                    strips.ContextMenu.Opening += (o, e) => EnableConditionManager.ApplyState(strips.ContextMenu.Items, result);
                // Detaches the page's own menu at once, so a page that is loaded but not current
                // does not answer shortcuts.
                ActivateShortcuts(result, false);

                // Every page gets the same log grid; rows shown by one page are cleared when
                // another becomes current.
                result.Initialize(this, logView);
                EnvironmentViewState.LoadState(result);
            }

            return result;
        }

        /// <summary>
        /// Shows the page, merging its menu and toolbar into the window's and handing it the log
        /// grid; an unknown page leaves the current one.
        /// </summary>
        public IPage ChangeCurrentPage(Page page)
        {
            IPage next = LoadPage(page);
            if (next == null || next == CurrentPage)
                return CurrentPage;

            // The outgoing page gives up its log, its visibility, its shortcuts and its merged
            // items before the next page merges its own. Skipping RevertMerge would leave the old
            // items in the window's strips.
            if (CurrentPage != null)
            {
                if (CurrentPage.ActiveLog != null)
                    CurrentPage.ActiveLog.Active = false;
                ((Control)CurrentPage).Visible = false;
                ActivateShortcuts(CurrentPage, false);
                ToolStripManager.RevertMerge(mainMenu);
                ToolStripManager.RevertMerge(toolBar);
            }

            CurrentPage = next;
            // The grid is shared, so the previous page's rows are dropped.
            logView.Rows.Clear();

            IControl strips = next as IControl;
            if (strips != null)
            {
                // The page's menu is put back into the page before its items are merged, which
                // keeps shortcut handling in step with the current page.
                ActivateShortcuts(next, true);
                ToolStripManager.Merge(strips.MainMenu, mainMenu);
                ToolStripManager.Merge(strips.ToolBar, toolBar);
            }

            leftSplit.Panel1.Controls.Clear();
            if (next.NavigationPane != null)
            {
                next.NavigationPane.Dock = DockStyle.Fill;
                leftSplit.Panel1.Controls.Add(next.NavigationPane);
            }
            // The pane stays collapsed when the user hid it or the page has none.
            // navigationPaneItem_Click uses the same rule.
            leftSplit.Panel1Collapsed = !NavigationPaneVisible || next.NavigationPane == null;

            // Merged items can change the strip heights, so the top panel is refitted.
            FitTopStripPanel();
            ((Control)next).Visible = true;
            next.Open();
            // Refreshes the status and enabled states at once instead of waiting for the next
            // timer tick.
            UpdateState();

            return next;
        }

        /// <summary>
        /// Brings the window back from the taskbar or a minimized state.
        /// </summary>
        public void DisplayForm()
        {
            // Show comes first, so a hidden window is made visible. A minimized one is then
            // restored to normal before it is activated.
            Show();
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// Opens the options dialog at the options class whose short name's text is name (null:
        /// the first).
        /// </summary>
        public void ShowOptionsDialog(string name)
        {
            using (OptionsDialog dialog = new OptionsDialog(name))
                dialog.ShowDialog(this);
        }

        public ToolStrip ToolBar
        {
            get { return toolBar; }
        }

        public ToolStripContainer ToolContainer
        {
            get { return toolContainer; }
        }

        MenuStrip IControl.MainMenu
        {
            get { return mainMenu; }
        }

        ContextMenuStrip IControl.ContextMenu
        {
            get { return logMenu; }
        }

        /// <summary>
        /// The window has no column menu of its own; the log's menu stands for it.
        /// </summary>
        ContextMenuStrip IControl.ColumnsMenu
        {
            get { return logMenu; }
        }

        public DataGridView LogView
        {
            get { return logView; }
        }

        /// <summary>
        /// Counts the rows of the shared grid, which belong to whichever page is current.
        /// </summary>
        public int LogEntries
        {
            get { return logView.Rows.Count; }
        }

        public int SelectedLogEntries
        {
            get { return logView.SelectedRows.Count; }
        }

        /// <summary>
        /// The distance between the page area above and the log grid below, because mainSplit is
        /// split horizontally.
        /// </summary>
        public int SplitterDistance
        {
            get { return mainSplit.SplitterDistance; }
            set { mainSplit.SplitterDistance = value; }
        }

        /// <summary>
        /// The width of the navigation pane. The designer fixes Panel1, so this width holds when
        /// the window is resized.
        /// </summary>
        public int LeftPaneSplitterDistance
        {
            get { return leftSplit.SplitterDistance; }
            set { leftSplit.SplitterDistance = value; }
        }

        /// <summary>
        /// The log grid lives in mainSplit's Panel2, which logItem_Click collapses and restores.
        /// </summary>
        public bool LogVisible
        {
            get { return !mainSplit.Panel2Collapsed; }
        }

        public bool NavigationPaneVisible
        {
            get { return navigationPaneVisible; }
        }

        public bool StatusBarVisible
        {
            get { return statusStrip.Visible; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Any stops at the first page that refuses, so later pages are not asked. Setting
            // Cancel before the base call lets FormClosing handlers see it.
            if (Pages.Values.Any(p => !p.CanClose()))
                e.Cancel = true;

            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer stops first, so UpdateState does not run while the state is being saved.
            stateTimer.Stop();
            EnvironmentViewState.SaveState(this);
            // The view state is saved before the configuration is written.
            Config.Save();

            base.OnFormClosed(e);
        }

        private void UpdateState()
        {
            if (CurrentPage != null)
            {
                // The page updates its own state before its status text is read, so the label
                // shows the fresh value.
                CurrentPage.ProcessState();
                statusLabel.Text = CurrentPage.CurrentStatus;
            }

            // The View conditions read this window through Program.Environment, which holds it
            // once the constructor has returned.
            if (Startup.Program.Environment == null || Startup.Program.Environment.MainForm != this)
                return;
            // CurrentPage may be null here, before any page has been opened.
            EnableConditionManager.ApplyState(mainMenu.Items, CurrentPage);
            EnableConditionManager.ApplyState(toolBar.Items, CurrentPage);
        }

        /// <summary>
        /// Mono's ToolStripPanel keeps the height of a single row, so the top panel is given the
        /// height of the strips it holds.
        /// </summary>
        private void FitTopStripPanel()
        {
            ToolStripPanel panel = toolContainer.TopToolStripPanel;
            panel.AutoSize = false;
            // For example, with a 24-pixel menu and a 31-pixel toolbar both in the top panel, the
            // height is 55. It is 24 when the toolbar is hidden and 31 when the menu is docked
            // elsewhere.
            panel.Height = (panel.Contains(mainMenu) ? mainMenu.Height : 0) + (panel.Contains(toolBar) && toolBarShown ? toolBar.Height : 0);
        }

        /// <summary>
        /// Mono hands a shortcut to every menu item of the window, a hidden page's among them (a
        /// merged item keeps its page's menu as owner): a page's menu lies in the window, and its
        /// context menu is enabled, only while the page is current.
        /// </summary>
        private static void ActivateShortcuts(IPage page, bool active)
        {
            IControl strips = page as IControl;
            if (strips == null)
                return;
            if (active)
                ((Control)page).Controls.Add(strips.MainMenu);
            else
                ((Control)page).Controls.Remove(strips.MainMenu);
            // A page that is not current keeps its context menu disabled.
            strips.ContextMenu.Enabled = active;
        }

        private void DockStrip(ToolStrip strip, StripPosition position)
        {
            // Top, or any value not listed, leaves the strip in the top panel where the designer
            // put it.
            if (position == StripPosition.Bottom)
                toolContainer.BottomToolStripPanel.Controls.Add(strip);
            else if (position == StripPosition.Left)
                toolContainer.LeftToolStripPanel.Controls.Add(strip);
            else if (position == StripPosition.Right)
                toolContainer.RightToolStripPanel.Controls.Add(strip);
        }

        private void ApplyLogOptions()
        {
            // Runs at construction and again on every configuration change. Each of the three
            // columns shows only when its bit is set, so Number and Time hide Date. The Message
            // column is never touched.
            LogOptions options = Config.Query<LogOptions>();
            logView.Columns["Number"].Visible = (options.LogColumns & LogColumns.Number) == LogColumns.Number;
            logView.Columns["Date"].Visible = (options.LogColumns & LogColumns.Date) == LogColumns.Date;
            logView.Columns["Time"].Visible = (options.LogColumns & LogColumns.Time) == LogColumns.Time;
            logView.AllowUserToResizeColumns = options.AllowResizeColumns;
            logView.AllowUserToOrderColumns = options.AllowRegroupColumns;
            logView.BackgroundColor = options.BackgroundColor;
        }

        private ILog ActiveLog
        {
            // Null when no page is current or the page has no log.
            get { return CurrentPage == null ? null : CurrentPage.ActiveLog; }
        }

        private void stateTimer_Tick(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void exitItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void downloadPageItem_Click(object sender, EventArgs e)
        {
            ChangeCurrentPage(Page.DownloadManager);
        }

        private void ftpPageItem_Click(object sender, EventArgs e)
        {
            ChangeCurrentPage(Page.FtpExplorer);
        }

        private void hostPageItem_Click(object sender, EventArgs e)
        {
            ChangeCurrentPage(Page.HostManager);
        }

        private void optionsItem_Click(object sender, EventArgs e)
        {
            ShowOptionsDialog(null);
        }

        private void statusBarItem_Click(object sender, EventArgs e)
        {
            statusStrip.Visible = !statusStrip.Visible;
        }

        private void toolBarItem_Click(object sender, EventArgs e)
        {
            // Flips the stored flag and applies it to the toolbar in one step, then refits the top
            // panel to the new height.
            toolBar.Visible = toolBarShown = !toolBarShown;
            FitTopStripPanel();
        }

        private void navigationPaneItem_Click(object sender, EventArgs e)
        {
            navigationPaneVisible = !navigationPaneVisible;
            // The pane collapses when the user hid it, when no page is current, or when the page
            // has no pane.
            leftSplit.Panel1Collapsed = !navigationPaneVisible || CurrentPage == null || CurrentPage.NavigationPane == null;
        }

        private void logItem_Click(object sender, EventArgs e)
        {
            mainSplit.Panel2Collapsed = !mainSplit.Panel2Collapsed;
        }

        private void activeDownloadsItem_Click(object sender, EventArgs e)
        {
            // Toggles the active-downloads window according to whether it is shown now.
            if (DownloadManager.Presentation.ActiveDownloadsManager.WindowShown)
                DownloadManager.Presentation.ActiveDownloadsManager.HideActiveDownloadsWindow();
            else
                DownloadManager.Presentation.ActiveDownloadsManager.ShowActiveDownloadsWindow();
        }

        private void logMenu_Opening(object sender, CancelEventArgs e)
        {
            EnableConditionManager.ApplyState(logMenu.Items, CurrentPage);
            // The menu opens only when a log exists at that moment, and the click handlers below
            // call ActiveLog without checking it.
            e.Cancel = ActiveLog == null;
        }

        private void copyLogItem_Click(object sender, EventArgs e)
        {
            ActiveLog.Copy();
        }

        private void copyAllLogItem_Click(object sender, EventArgs e)
        {
            ActiveLog.CopyAll();
        }

        private void clearLogItem_Click(object sender, EventArgs e)
        {
            ActiveLog.Clear();
        }

        private void saveLogItem_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = StringTable.GetString("Log.SaveFilter");
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // FilterIndex counts from 1. Index 2 saves comma-delimited, 3 saves HTML, and
                    // 1 or any other value saves tab-delimited. The filters in the string table
                    // must come in that order.
                    LogSaveType type = dialog.FilterIndex == 2 ? LogSaveType.CommaDelimited : dialog.FilterIndex == 3 ? LogSaveType.Html : LogSaveType.TabDelimited;
                    ActiveLog.Save(type, new FileInfo(dialog.FileName));
                }
            }
        }
    }
}
