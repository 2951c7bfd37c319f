/*
 * Shows log entries in a DataGridView, one grid row per line of an entry, and keeps every row in
 * its own list. AddEntry filters by LoggingMode, splits the text and builds bordered cells. It
 * puts them in the grid only while Active is true and Closed is false. Setting Active to true
 * replays the list into the grid. The list and the grid are both trimmed from the front to
 * MaxEntry rows.
 */
using AldaVio.Configuration;
using AldaVio.Core.Runtime;
using AldaVio.Logging.Configuration;
using AldaVio.Startup.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.IO;
using AldaVio.Workspace.Forms;
using AldaVio.Workspace.Configuration;

namespace AldaVio.Logging
{
    public sealed class GridLog : Parallel, ILog
    {
        #region Fields

        /// <summary>
        /// Above this many stored rows, FillGrid hides the grid while it refills it.
        /// </summary>
        private const int SHOW_LIMIT = 5;

        private DataGridView grid;
        /// <summary>
        /// Every row built, whether shown or not; while Active, the grid holds these same row
        /// objects.
        /// </summary>
        private List<DataGridViewRow> rows;
        /// <summary>
        /// Captured once at construction and used by CreateCell for background colors. AddEntry
        /// reads a fresh LogOptions for the mode and the text colors.
        /// </summary>
        private LogOptions conf;
        /// <summary>
        /// Running entry number shown in column 0. Only the first line of an entry takes a number,
        /// and Clear resets the count to 0.
        /// </summary>
        private int messageCount = 0;
        private bool _active;

        #endregion

        #region Public

        public GridLog(DataGridView grid)
        {
            conf = Config.Query<LogOptions>();
            this.grid = grid;
            this.rows = new List<DataGridViewRow>();
        }

        public void AddEntry(LogEntryType type, string message, params object[] args)
        {
            // message is looked up as a string-table key and then formatted with args.
            LogEntry entry = new LogEntry(type, string.Format(StringTable.GetString(message), args));
            AddEntry(entry);
        }

        public void AddEntries(params LogEntry[] entries)
        {
            // Hiding the grid for the batch keeps it from painting after each row.
            grid.SafeExecute(()  => grid.Visible = false);
            foreach (LogEntry entry in entries)
                AddEntry(entry);
            grid.SafeExecute(() => grid.Visible = true);
        }

        public void AddEntry(LogEntry entry)
        {
            // A header becomes its own first line: header "H" with message "a\r\nb" gives
            // "H\r\na\r\nb".
            string msg = string.IsNullOrEmpty(entry.Header) ? StringTable.GetString(entry.Message) : StringTable.GetString(entry.Header) + "\r\n" + StringTable.GetString(entry.Message);

            LogOptions conf = Config.Query<LogOptions>();
            // System drops Verbose and Information, Normal drops only Verbose, and any other mode
            // keeps every type.
            switch (conf.LoggingMode)
            {
                case LoggingMode.System:
                    if (entry.Type == LogEntryType.Verbose || entry.Type == LogEntryType.Information)
                        return;
                    break;
                case LoggingMode.Normal:
                    if (entry.Type == LogEntryType.Verbose)
                        return;
                    break;
            }

            bool first = true;
            // Empty lines vanish, so "a\r\n\r\nb" yields two rows. If nothing is left, no row is
            // made and messageCount stays the same.
            string[] msgs = msg.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // At most 50 lines per entry. With 60 lines, only indexes 0 to 49 are shown, and index
            // 49 gets the closing bottom border.
            for (int i = 0; i < ((msgs.Length > 50) ? 50 : msgs.Length) ; i++)
            {
                bool last = ((msgs.Length > 50) ? 50 : msgs.Length) - 1 == i;
                string mesg = msgs[i];

                DataGridViewRow row = new DataGridViewRow();
                Color color = entry.Type == LogEntryType.Error ? conf.ErrorColor :
                              entry.Type == LogEntryType.Warning ? conf.WarningColor :
                              entry.Type == LogEntryType.Verbose ? conf.VerboseColor :
                              entry.Type == LogEntryType.Important ? conf.ImportantColor :
                              entry.Type == LogEntryType.Success ? conf.SuccessColor : conf.InformationColor;

                // Only the first line carries number, date and time; later lines leave columns 0
                // to 2 empty. SaveHelper's HTML writer uses that empty number to spot continuation
                // lines.
                row.Cells.Add(CreateCell(color, first ? (++messageCount).ToString() : string.Empty, msgs.Length > 1, 0, last, i == 0, !string.IsNullOrEmpty(entry.Header)));
                row.Cells.Add(CreateCell(color, first ? DateTime.Now.ToString(StringTable.GetString("General.DateFormat")) : string.Empty, msgs.Length > 1, 1, last, i == 0, !string.IsNullOrEmpty(entry.Header)));
                row.Cells.Add(CreateCell(color, first ? DateTime.Now.ToLongTimeString() : string.Empty, msgs.Length > 1, 2, last, i ==0 , !string.IsNullOrEmpty(entry.Header)));
                row.Cells.Add(CreateCell(color, mesg, msgs.Length > 1, 3, last, i == 0, !string.IsNullOrEmpty(entry.Header)));
                rows.Add(row);

                // row is declared inside the loop, so each queued lambda adds its own row. When
                // Closed, only the list is kept and trimmed.
                if (!Closed)
                    grid.SafeExecute(() =>
                    {
                        // The Contains check stops a row that is already in the grid from being
                        // added a second time.
                        if (Active && !grid.Rows.Contains(row))
                        {
                            grid.Rows.Add(row);
                            // Scrolls to the newest row when ScrollRule is the zero value of
                            // LogScroll or WhenEntryAdded.
                            if (conf.ScrollRule == 0 || conf.ScrollRule == LogScroll.WhenEntryAdded)
                            {
                                if (grid.Rows.Count > 0)
                                    grid.FirstDisplayedScrollingRowIndex = grid.Rows.Count - 1;
                            }
                        }
                        // Trimming runs per physical row, so the cap counts rows, not entries; a
                        // 3-line entry takes 3 slots. It also runs when Active is false, but grid
                        // row 0 is removed only while the grid shows this log.
                        if (rows.Count > (int)Config.Query<LogOptions>().MaxEntry)
                        {
                            rows.RemoveAt(0);
                            if (Active)
                                grid.Rows.RemoveAt(0);
                        }
                    });
                else if (rows.Count > (int)conf.MaxEntry)
                    rows.RemoveAt(0);

                first = false;
            }
        }

        public void ScrollToEnd()
        {
            grid.SafeExecute(() =>
            {
                if (grid.Rows.Count > 0)
                    grid.FirstDisplayedScrollingRowIndex = grid.Rows.Count - 1;
            });
        }

        public void Clear()
        {
            // Asks first only when the ClearLog flag is set in the workspace prompt options; any
            // answer but Yes keeps the log.
            if ((Config.Query<WorkspaceOptions>().PromptDialogs & PromptDialogs.ClearLog) == PromptDialogs.ClearLog)
                if (MessageBox.Show(grid, StringTable.GetString("Log.ClearPrompt"), grid.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    return;

            grid.SafeExecute(() =>
                {
                    rows.Clear();
                    if (!grid.IsDisposed)
                        grid.Rows.Clear();
                    // Restarting the count makes the next entry number 1.
                    messageCount = 0;
                });
        }

        public void Copy()
        {
            grid.SafeExecute(() =>
                {
                    if (!grid.IsDisposed)
                        if (grid.SelectedRows.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder(grid.SelectedRows.Count * 500);
                            // Selected rows are appended in reverse of the SelectedRows
                            // collection's order.
                            foreach (DataGridViewRow row in grid.SelectedRows.OfType<DataGridViewRow>().Reverse())
                                sb.AppendLine(ReadRow(row));
                            Clipboard.SetText(sb.ToString());
                        }
                });
        }

        public void CopyAll()
        {
            grid.SafeExecute(() =>
                {
                    if (!grid.IsDisposed)
                    {
                        StringBuilder sb = new StringBuilder(grid.Rows.Count * 500);
                        foreach (DataGridViewRow row in grid.Rows)
                            sb.AppendLine(ReadRow(row));
                        Clipboard.SetText(sb.ToString());
                    }
                });
        }

        private string ReadRow(DataGridViewRow row)
        {
            // Cells holding null give empty fields, so a continuation line reads as three tabs and
            // then its text.
            return string.Format("{0}\t{1}\t{2}\t{3}", row.Cells[0].Value as string, row.Cells[1].Value as string, row.Cells[2].Value as string, row.Cells[3].Value as string);
        }

        private DataGridViewBorderCell CreateCell(Color color, string message, bool paint, int cellIndex, bool last, bool first, bool hasHeader)
        {
            DataGridViewBorderCell cell = new DataGridViewBorderCell();
            // In a multi-line entry with a header, lines after the first are indented by four
            // spaces under the italic header line.
            cell.Value = paint && !first && cellIndex == 3 && hasHeader ? "    " + message : message;

            // paint marks a multi-line entry. Its rows share the multiline background and have no
            // top borders, so the entry draws as one box. The box closes at the bottom only on the
            // last line, and the right borders of each cell separate the columns.
            if (paint)
            {
                cell.Style.BackColor = conf.MultilineBackgroundColor;
                cell.Top = DataGridViewAdvancedCellBorderStyle.None;
                cell.Left = cellIndex == 0 ? DataGridViewAdvancedCellBorderStyle.Outset : DataGridViewAdvancedCellBorderStyle.None;
                cell.Right = DataGridViewAdvancedCellBorderStyle.Outset;
                cell.Bottom = last ? DataGridViewAdvancedCellBorderStyle.Outset : DataGridViewAdvancedCellBorderStyle.None;
                if (first && cellIndex == 3 && hasHeader)
                    cell.Style.Font = new Font(grid.DefaultCellStyle.Font, FontStyle.Italic);
            }
            else
            {
                cell.Style.BackColor = conf.BackgroundColor;
                cell.Top = cell.Bottom = cell.Right = cell.Left = DataGridViewAdvancedCellBorderStyle.Outset;
            }

            cell.Style.ForeColor = color;
            cell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            cell.Style.WrapMode = DataGridViewTriState.False;
            return cell;
        }

        private void FillGrid()
        {
            grid.SafeExecute(()  =>
            {
                if (Active)
                {
                    if (rows.Count > SHOW_LIMIT)
                        grid.Visible = false;

                    // The grid is cleared and then refilled in list order, so it matches the list,
                    // including trims done while inactive.
                    grid.Rows.Clear();
                    if (rows.Count > 0)
                        for (int i = 0; i < rows.Count; i++)
                            grid.Rows.Add(rows[i]);

                    if (rows.Count > SHOW_LIMIT)
                        grid.Visible = true;
                }
            });
        }

        public void Save(LogSaveType type, FileInfo file)
        {
            // SaveHelper gets the row list, not the grid, so rows stored while inactive are saved
            // too.
            SaveHelper helper = new SaveHelper(file, rows);
            grid.SafeExecute(() => helper.Save(type));
        }
        #endregion

        public bool Active
        {
            get { return _active; }
            set 
            { 
                _active = value;
                // Only true refills the grid; setting false leaves the grid rows as they are.
                if (value)
                    FillGrid();
            }
        }

        /// <summary>
        /// When true, AddEntry stops touching the grid but still records and trims rows.
        /// </summary>
        public bool Closed { get; set;}
        
    }
}
