/*
 * Writes the main window's layout to ApplicationRegistry keys and reads it back. The layout covers
 * window state, bounds, where the tool bar and menu are docked and placed, the current page,
 * splitter distances, and each grid's column widths, column order and sort. Grid keys are prefixed
 * with "Form" for the log view and with the page type's name for each page. RecoveryOptions
 * decides how much of the window state is kept and how the location is restored. When a key is
 * missing, loading keeps the control's current value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using AldaVio.Workspace.ComponentModel;
using System.Windows.Forms;
using AldaVio.Workspace;

namespace AldaVio.Configuration
{
    public static class EnvironmentViewState
    {
        public static void SaveState(Main form)
        {
            // Save global environment
            RecoveryOptions recoveryOption = Config.Query<RecoveryOptions>();
            // The state is saved as it is unless one of the rules below turns it into Normal.
            int state = (int)form.WindowState;

            // OnlyMaximized turns Minimized into Normal, and OnlyMinimized turns Maximized into
            // Normal. Never turns any non-normal state into Normal. Any other option saves the
            // state unchanged.
            if ((recoveryOption.WindowStateSave == WindowStateSaveOption.OnlyMaximized &&
                    form.WindowState == FormWindowState.Minimized) ||
                (recoveryOption.WindowStateSave == WindowStateSaveOption.OnlyMinimized &&
                    form.WindowState == FormWindowState.Maximized) ||
                (recoveryOption.WindowStateSave == WindowStateSaveOption.Never && form.WindowState != FormWindowState.Normal)
                )
            {
                state = (int)FormWindowState.Normal;
            }

            ApplicationRegistry.SetValue("Form.WindowState", state);

            // Bounds are written only in the Normal state, so the stored size is the restored size
            // rather than the maximized or minimized one.
            if (form.WindowState != FormWindowState.Maximized && form.WindowState != FormWindowState.Minimized)
            {
                ApplicationRegistry.SetValue("Form.Location.X", form.Location.X);
                ApplicationRegistry.SetValue("Form.Location.Y", form.Location.Y);
                ApplicationRegistry.SetValue("Form.Width", form.Width);
                ApplicationRegistry.SetValue("Form.Height", form.Height);
            }

            string dock = "Top";
            // The tool bar is checked against the left, right and bottom panels in that order. If
            // it is in none of them it is recorded as Top.
            if (form.ToolContainer.LeftToolStripPanel.Contains(form.ToolBar))
            {
                dock = "Left";
            }
            else if (form.ToolContainer.RightToolStripPanel.Contains(form.ToolBar))
            {
                dock = "Right";
            }
            else if (form.ToolContainer.BottomToolStripPanel.Contains(form.ToolBar))
            {
                dock = "Bottom";
            }

            ApplicationRegistry.SetValue("Form.ToolBar.Dock", dock);
            ApplicationRegistry.SetValue("Form.ToolBar.Y", form.ToolBar.Top);
            ApplicationRegistry.SetValue("Form.ToolBar.X", form.ToolBar.Left);


            dock = "Top";
            if (form.ToolContainer.LeftToolStripPanel.Contains(form.MainMenuStrip))
            {
                dock = "Left";
            }
            else if (form.ToolContainer.RightToolStripPanel.Contains(form.MainMenuStrip))
            {
                dock = "Right";
            }
            else if (form.ToolContainer.BottomToolStripPanel.Contains(form.MainMenuStrip))
            {
                dock = "Bottom";
            }

            ApplicationRegistry.SetValue("Form.Menu.Dock", dock);
            ApplicationRegistry.SetValue("Form.Menu.Y", form.MainMenuStrip.Top);
            ApplicationRegistry.SetValue("Form.Menu.X", form.MainMenuStrip.Left);

            ApplicationRegistry.SetValue("Form.CurrentPage", (int)form.CurrentPage.PageType);
            ApplicationRegistry.SetValue("Form.SplitterDistance", form.SplitterDistance);
            ApplicationRegistry.SetValue("Form.LeftPaneSplitterDistance", form.LeftPaneSplitterDistance);

            // The log view's grid shares the "Form" key prefix with the window keys.
            SaveGridState(form.LogView, "Form");

            // Each page's grid is stored under its own page-type prefix, which LoadState(IPage)
            // later reads.
            foreach (IPage page in form.Pages.Values)
            {
                EnvironmentViewState.SaveState(page);
            }
        }

        public static void LoadState(Main form)
        {
            // The form stays hidden while all the properties below are applied and is shown again
            // at the end.
            form.Visible = false;
            form.Width = ApplicationRegistry.GetValue<int>("Form.Width", form.Width);
            form.Height = ApplicationRegistry.GetValue<int>("Form.Height", form.Height);
            // The stored int is cast straight to FormWindowState; the size set above is the one
            // the window returns to when restored.
            form.WindowState = (FormWindowState)ApplicationRegistry.GetValue<int>("Form.WindowState", (int)form.WindowState);
            // Defaults to the DownloadManager page when nothing is stored.
            form.ChangeCurrentPage((Page)ApplicationRegistry.GetValue<int>("Form.CurrentPage", (int)Page.DownloadManager));
            form.SplitterDistance = ApplicationRegistry.GetValue<int>("Form.SplitterDistance", form.SplitterDistance);
            form.LeftPaneSplitterDistance = ApplicationRegistry.GetValue<int>("Form.LeftPaneSplitterDistance", form.LeftPaneSplitterDistance);

            form.ToolBar.Top = ApplicationRegistry.GetValue<int>("Form.ToolBar.Y", form.ToolBar.Top);
            form.ToolBar.Left = ApplicationRegistry.GetValue<int>("Form.ToolBar.X", form.ToolBar.Left);
            // The location is set only after the size is known, because centering depends on the
            // width and height.
            SetFormLocation(form);

            string dock = ApplicationRegistry.GetValue<string>("Form.ToolBar.Dock", "Top");
            // Adding the tool bar to another panel's Controls moves it there. "Top" adds nothing
            // and leaves the tool bar in the panel it is already in.
            if (dock == "Left")
            {
                form.ToolContainer.LeftToolStripPanel.Controls.Add(form.ToolBar);
            }
            else if (dock == "Right")
            {
                form.ToolContainer.RightToolStripPanel.Controls.Add(form.ToolBar);
            }
            else if (dock == "Bottom")
            {
                form.ToolContainer.BottomToolStripPanel.Controls.Add(form.ToolBar);
            }

            form.MainMenuStrip.Top = ApplicationRegistry.GetValue<int>("Form.Menu.Y", form.MainMenuStrip.Top);
            form.MainMenuStrip.Left = ApplicationRegistry.GetValue<int>("Form.Menu.X", form.MainMenuStrip.Left);

            dock = ApplicationRegistry.GetValue<string>("Form.Menu.Dock", "Top");
            if (dock == "Left")
            {
                form.ToolContainer.LeftToolStripPanel.Controls.Add(form.MainMenuStrip);
            }
            else if (dock == "Right")
            {
                form.ToolContainer.RightToolStripPanel.Controls.Add(form.MainMenuStrip);
            }
            else if (dock == "Bottom")
            {
                form.ToolContainer.BottomToolStripPanel.Controls.Add(form.MainMenuStrip);
            }

            LoadGridState(form.LogView, "Form");
            form.Visible = true;
        }

        public static void SetFormLocation(Form form)
        {
            RecoveryOptions recoveryOption = Config.Query<RecoveryOptions>();

            if (recoveryOption.WindowPositionSave == WindowPositionSaveOption.AlwaysCentered)
            {
                // Centres the form on the primary screen's working area. For example, a 1920x1040
                // area and an 800x600 form give (560, 220).
                form.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - form.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - form.Height) / 2);
            }
            else if (recoveryOption.WindowPositionSave == WindowPositionSaveOption.WindowsControlled)
            {
                // Only the start position changes, so this takes effect only if the form has not
                // been shown yet.
                form.StartPosition = FormStartPosition.WindowsDefaultLocation;
            }
            else if (recoveryOption.WindowPositionSave == WindowPositionSaveOption.Restore)
            {
                // When the keys are missing, the form keeps its current location and start
                // position; a saved location is used as it is, not centred.
                if (ApplicationRegistry.GetValue<string>("Form.Location.X", null) != null)
                    form.StartPosition = FormStartPosition.Manual;
                int x = ApplicationRegistry.GetValue<int>("Form.Location.X", form.Location.X);
                int y = ApplicationRegistry.GetValue<int>("Form.Location.Y", form.Location.Y);
                form.Location = new System.Drawing.Point(x, y);
            }
        }

        private static void LoadGridState(DataGridView gridView, string key)
        {
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                column.Width = ApplicationRegistry.GetValue<int>(String.Format("{0}.{1}.Width", key, column.Name), column.Width);
                int index = ApplicationRegistry.GetValue<int>(String.Format("{0}.{1}.DisplayIndex", key, column.Name), column.DisplayIndex);
                // A stored index at or above the current column count is ignored. With 5 columns,
                // a stored 7 keeps the present index.
                column.DisplayIndex = index >= gridView.Columns.Count ? column.DisplayIndex : index;
            }

            string sortColumn = ApplicationRegistry.GetValue<string>(String.Format("{0}.SortedColumn", key), null);
            if (sortColumn != null)
            {
                // The stored column name must still exist, or First throws. The saved SortOrder is
                // shifted down by one: Ascending (1) becomes ListSortDirection.Ascending (0) and
                // Descending (2) becomes Descending (1). The default of 1 gives ascending.
                gridView.Sort(Enumerable.First(gridView.Columns.Cast<DataGridViewColumn>(), c => c.Name == sortColumn),
                    (ListSortDirection)(ApplicationRegistry.GetValue<int>(String.Format("{0}.SortOrder", key), 1) - 1));
            }
        }

        private static void SaveGridState(DataGridView gridView, string key)
        {
            foreach (DataGridViewColumn column in gridView.Columns)
            {
                ApplicationRegistry.SetValue(String.Format("{0}.{1}.Width", key, column.Name), column.Width);
                ApplicationRegistry.SetValue(String.Format("{0}.{1}.DisplayIndex", key, column.Name), column.DisplayIndex);
            }

            // Sort keys are written only when a column is sorted. Otherwise keys from an earlier
            // save stay as they were.
            if (gridView.SortedColumn != null)
            {
                ApplicationRegistry.SetValue(String.Format("{0}.SortedColumn", key), gridView.SortedColumn.Name);
                ApplicationRegistry.SetValue(String.Format("{0}.SortOrder", key), (int)gridView.SortOrder);
            }
        }

        public static void LoadState(IPage page)
        {
            // Pages without a grid are skipped, both here and when saving.
            if (page.DisplayControl != null)
            {
                LoadGridState(page.DisplayControl, page.PageType.ToString());
            }
        }

        private static void SaveState(IPage page)
        {
            if (page.DisplayControl != null)
            {
                SaveGridState(page.DisplayControl, page.PageType.ToString());
            }
        }
    }
}
