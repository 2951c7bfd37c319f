/*
 * Sets grip style and render mode on a window's strips from workspace options. The three options
 * are read from configuration on first access and then kept in static fields, so ApplyTheme later
 * reuses the first values read. A strip docked at the top has its grip hidden; one anywhere else
 * has it shown. One render mode is then set on the four strips and, when a main window can be
 * found, on its four tool strip panels.
 */
using System;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Startup;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.Configuration;

namespace AldaVio.Workspace.State
{
    public static class ThemeManager
    {
        /// <summary>
        /// Null until first read; the properties below fill these from configuration once.
        /// </summary>
        private static StripPosition? _toolbarPosition;
        private static StripPosition? _menuPosition;
        private static VisualTheme? _theme;

        public static void ApplyTheme(IControl cont)
        {
            cont.ToolBar.GripStyle = ToolbarPosition == StripPosition.Top ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;
            cont.MainMenu.GripStyle = MenuPosition == StripPosition.Top ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;

            // ApplicationControlled uses ToolStripManager's renderer; any other theme uses the
            // system renderer.
            ChangeRenderMode(cont, Theme == VisualTheme.ApplicationControlled ? ToolStripRenderMode.ManagerRenderMode : ToolStripRenderMode.System);
        }

        private static void ChangeRenderMode(IControl cont, ToolStripRenderMode mode)
        {
            cont.MainMenu.RenderMode = mode;
            cont.ToolBar.RenderMode = mode;
            cont.ContextMenu.RenderMode = mode;
            cont.ColumnsMenu.RenderMode = mode;

            // Strip panels are reachable through the main window, the one given or the
            // environment's, so they are skipped when there is neither.
            Main main = cont as Main ?? (Program.Environment != null ? Program.Environment.MainForm : null);
            if (main != null)
            {
                ToolStripContainer container = main.ToolContainer;
                container.TopToolStripPanel.RenderMode = mode;
                container.BottomToolStripPanel.RenderMode = mode;
                container.LeftToolStripPanel.RenderMode = mode;
                container.RightToolStripPanel.RenderMode = mode;
            }
        }

        public static StripPosition ToolbarPosition
        {
            get
            {
                // The second check inside the lock stops a thread that waited on the lock from
                // querying configuration again once another has filled the field.
                if (!_toolbarPosition.HasValue)
                    lock (typeof (ThemeManager))
                        if (!_toolbarPosition.HasValue)
                            _toolbarPosition = Config.Query<WorkspaceOptions>().ToolbarPosition;

                return _toolbarPosition.Value;
            }
        }

        public static StripPosition MenuPosition
        {
            get
            {
                if (!_menuPosition.HasValue)
                    lock (typeof (ThemeManager))
                        if (!_menuPosition.HasValue)
                            _menuPosition = Config.Query<WorkspaceOptions>().MenuPosition;

                return _menuPosition.Value;
            }
        }

        public static VisualTheme Theme
        {
            get
            {
                if (!_theme.HasValue)
                    lock (typeof (ThemeManager))
                        if (!_theme.HasValue)
                            _theme = Config.Query<WorkspaceOptions>().Theme;

                return _theme.Value;
            }
        }
    }
}
