using System.Windows.Forms;
using AldaVio.Logging;

namespace AldaVio.Workspace.ComponentModel
{
    /// <summary>
    /// A page of the main window. Main creates it once, calls Initialize, and Open each time it is
    /// shown.
    /// </summary>
    public interface IPage
    {
        Page PageType { get; }
        DataGridView DisplayControl { get; }
        Control NavigationPane { get; }

        /// <summary>
        /// The log the main log grid shows while the page is current; null for none.
        /// </summary>
        ILog ActiveLog { get; }
        DataGridView LogControl { get; set; }
        string CurrentStatus { get; }

        void Initialize(Main parent, DataGridView logControl);
        void Open();
        void ProcessState();
        bool CanClose();
    }

    /// <summary>
    /// The strips a page merges into the main window.
    /// </summary>
    public interface IControl
    {
        ToolStrip ToolBar { get; }
        MenuStrip MainMenu { get; }
        ContextMenuStrip ContextMenu { get; }
        ContextMenuStrip ColumnsMenu { get; }
    }

    /// <summary>
    /// The stored value of a page; 1, the download page, is shown when no layout is stored.
    /// </summary>
    public enum Page
    {
        None = 0,
        DownloadManager = 1,
        FtpExplorer = 2,
        HostManager = 3
    }
}
