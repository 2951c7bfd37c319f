/*
 * Shows listing results in a WinForms DataGridView and reports state through a toolbar label icon.
 * FtpExplorer drives it through IExplorer: Clear or StartListing empties the grid, ListNode adds
 * one row per entry, FinishListing shows and resorts the grid, and ListError marks the label with
 * the error. Every grid or label change runs inside a delegate passed to SafeExecute or to
 * Control.Invoke, which runs it on the grid's UI thread.
 */
using System;
namespace AldaVio.FtpManager.Presentation
{
    using Core.Network;
    using Core.Runtime;
    using Startup.Resources;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Workspace.Forms;

    public sealed class Explorer : IExplorer
    {
        public Explorer(ToolStripLabel label, DataGridView dataGrid, ImageList imageList, ImageList imageList1, ContextMenuStrip contextMenu)
        {
            this.label = label;
            this.dataGrid = dataGrid;
            this.imageList = imageList;
            this.imageList1 = imageList1;
            this.contextMenu = contextMenu;
        }

        public void Clear()
        {
            dataGrid.SafeExecute(new MethodInvoker(() => { label.Image = imageList1.Images["normalstate"]; label.ToolTipText = string.Empty; dataGrid.Rows.Clear(); }));
        }

        /// <summary>
        /// The grid stays hidden while rows are added and is shown again by FinishListing.
        /// </summary>
        public void StartListing(int count)
        {
            dataGrid.SafeExecute(new MethodInvoker(() => dataGrid.Visible = false));
            Clear();
        }

        /// <summary>
        /// Ignored for a null node or a missing or disposed grid. The "..." placeholder gets one
        /// bold cell and no Tag. Every other node gets its name with a folder or file icon, type
        /// text, size (blank for folders) and change date, with the node itself in Tag for later
        /// lookup.
        /// </summary>
        public void ListNode(FileNode node)
        {
            if (dataGrid != null && !dataGrid.IsDisposed && node is FileNode)
            {
                dataGrid.Invoke(new MethodInvoker(() =>
                    {
                        label.Image = imageList1.Images["normalstate"];
                        label.ToolTipText = string.Empty;
                        DataGridViewRow row = new DataGridViewRow();
                        row.ContextMenuStrip = contextMenu;
                        if (node.FileName == "...")
                        {
                            row.Cells.Add(CreateCell(node.FileName, true));
                        }
                        else
                        {
                            row.Cells.AddRange(
                                    CreateImageCell(node.FileName, node.IsDirectory ? "folder" : "file"),
                                    CreateCell(node.IsDirectory ? StringTable.GetString("Explorer.Directory") : StringTable.GetString("Explorer.File"), false),
                                    CreateCell(node.IsDirectory ? string.Empty : CalculateLength(node.Size), false),
                                    CreateCell(node.ChangeDate.ToString(), false)
                                );
                            row.Tag = node;
                        }

                        dataGrid.Rows.Add(row);
                    }));
            }
        }

        /// <summary>
        /// When FtpExplorer's current location has a parent, a "..." placeholder row is added after
        /// Process's Clear. The label then shows the errorstate icon with the message as its
        /// tooltip.
        /// </summary>
        public void ListError(string error)
        {
            if (FtpExplorer.Instance.HasParent)
            {
                FileNode node = new FileNode();
                node.FileName = "...";
                ListNode(node);
            }
            if (dataGrid != null && !dataGrid.IsDisposed)
            {
                dataGrid.Invoke(new MethodInvoker(() =>
                {
                    label.Image = imageList1.Images["errorstate"];
                    label.ToolTipText = error;
                }));
            }
        }

        public void FinishListing()
        {
            dataGrid.SafeExecute(new MethodInvoker(() =>
            {
                dataGrid.Visible = true;
                // Rows were added in arrival order, so an existing sort column and direction are
                // applied again.
                if (dataGrid.SortedColumn != null)
                    dataGrid.Sort(dataGrid.SortedColumn, dataGrid.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }));
        }

        private DataGridViewCell CreateImageCell(string message, string imageKey)
        {
            DataGridViewIconCell<string> cell = new DataGridViewIconCell<string>();
            cell.Value = message;
            cell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
            cell.Style.WrapMode = DataGridViewTriState.True;
            cell.Image = imageList.Images[imageKey];
            return cell;
        }

        private DataGridViewCell CreateCell(string message, bool bold)
        {
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = message;
            cell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
            cell.Style.WrapMode = DataGridViewTriState.True;
            if (bold)
            {
                cell.Style.Padding = new Padding(8, 0, 0, 0);
                // Bold cells get 8 pixels of left padding and a bold copy of the grid's font.
                cell.Style.Font = new System.Drawing.Font(dataGrid.Font, System.Drawing.FontStyle.Bold);
            }
            return cell;
        }

        private string CalculateLength(long value)
        {
            return new DataSize(value).ToString(Core.Network.SizeFormat.Regular);
        }

        private DataGridView dataGrid;
        /// <summary>
        /// imageList supplies the folder and file row icons; imageList1 supplies the normalstate
        /// and errorstate label icons.
        /// </summary>
        private ImageList imageList;
        private ImageList imageList1;
        private ToolStripLabel label;
        private ContextMenuStrip contextMenu;

    }
}
