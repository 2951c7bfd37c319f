/*
 * Shows the hosts registered in HostManagerOptions in a read-only grid and lets the user add,
 * edit, remove and copy them. Initialize fills the grid with one row per host, and each row keeps
 * its Host in Tag so handlers can map a selected row back to its configuration entry. Adding and
 * editing go through ShowHostDialog, which either refreshes the selected row or appends the new
 * host to both the configuration list and the grid. The columns menu writes DisplayColumns flags
 * and the resize and reorder switches into the options object, and ProcessState applies them to
 * the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using AldaVio.Workspace;
using AldaVio.Workspace.Forms;
using AldaVio.Workspace.ComponentModel;
using AldaVio.Workspace.State;
using AldaVio.Workspace.Configuration;
using AldaVio.Logging;

using AldaVio.HostManager.Configuration;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;

using AldaVio.Core.Runtime;
using AldaVio.Startup.Resources;

namespace AldaVio.HostManager.Presentation
{
	public class HostManagerPage : UserControl, IPage, IControl
	{
		private DataGridView _logControl;

		/// <summary>
		/// InitializeComponent runs first so the localization and theme calls have the
		/// designer-built controls to work on.
		/// </summary>
		public HostManagerPage()
		{
			InitializeComponent();

			LocalizationManager.Localize(this);
			ThemeManager.ApplyTheme(this);

			this.Dock = DockStyle.Fill;
		}

		public bool CanClose()
		{
			return true;
		}

		public void ProcessState()
		{
			// The columns follow the options the column menu and the options dialog change.
			var options = Config.Query<HostManagerOptions>();
			// Columns whose Name does not parse as a HostManagerColumns value keep their current
			// visibility.
			foreach (DataGridViewColumn column in hostGrid.Columns)
			{
				HostManagerColumns flag;
				// A column is shown only when every bit of its flag is set in DisplayColumns; a
				// flag sharing bits with another needs all of them.
				if (Enum.TryParse(column.Name, out flag))
					column.Visible = (options.DisplayColumns & flag) == flag;
			}
			hostGrid.AllowUserToResizeColumns = options.AllowResizeColumns;
			hostGrid.AllowUserToOrderColumns = options.AllowRegroupColumns;
		}

		public void Open()
		{
		}

		/// <summary>
		/// Rows are appended without clearing the grid, so each call adds a full set of rows.
		/// </summary>
		public void Initialize(Main parent, DataGridView logControl)
		{
			foreach (Host h in Config.Query<HostManagerOptions>().Hosts)
			{
				hostGrid.Rows.Add(CreateRow(h));
			}

			_logControl = logControl;
		}

		/// <summary>
		/// Cell order must match the designer column order, because UpdateRow writes by index 0 to
		/// 5.
		/// </summary>
		private DataGridViewRow CreateRow(Host h)
		{
			return new DataGridViewRow()
			{
				Cells = {
					CreateCell(h.HostName), 
          CreateCell(h.Description), 
          CreateCell(h.GeneralOptions.Timeout.ToDisplayString()), 
          CreateCell(h.GeneralOptions.ErrorLimit.ToDisplayString()), 
          CreateCell(h.GeneralOptions.Priority.ToDisplayString()), 
          CreateCell(h.GeneralOptions.MaximumDownloadConnections.ToDisplayString()), 
				},
				Tag = h,
				ContextMenuStrip = contextMenu,
			};
		}

		private void UpdateRow(DataGridViewRow tr, Host h)
		{
			tr.Cells[0].Value = h.HostName;
			tr.Cells[1].Value = h.Description;
			tr.Cells[2].Value = h.GeneralOptions.Timeout.ToDisplayString(); 
			tr.Cells[3].Value = h.GeneralOptions.ErrorLimit.ToDisplayString();
			tr.Cells[4].Value = h.GeneralOptions.Priority.ToDisplayString();
			tr.Cells[5].Value = h.GeneralOptions.MaximumDownloadConnections.ToDisplayString();
		}

		private DataGridViewCell CreateCell(string value)
		{
			return new DataGridViewTextBoxCell()
			{
				Value = value,
			};
		}

		#region IPage Members

		public Page PageType
		{
			get { return Page.HostManager; }
		}

		public MenuStrip MainMenu
		{
			get { return hostMenu; }
		}

		public new ContextMenuStrip ContextMenu
		{
			get { return contextMenu; }
		}

		public ContextMenuStrip ColumnsMenu
		{
			get { return columnsMenu; }
		}

		public ILog ActiveLog
		{
			get { return null; }
		}

		public DataGridView LogControl
		{
			get { return _logControl; }
			set { _logControl = value; }
		}

		public DataGridView DisplayControl
		{
			get { return hostGrid; }
		}

		public ToolStrip ToolBar
		{
			get { return toolStrip; }
		}

		public string CurrentStatus
		{
			get { return String.Empty; }
		}

		public Control NavigationPane
		{
			get { return null; }
		}
		#endregion

		private void addNewHostToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Host h = new Host();
			ShowHostDialog(h, false);
		}

		/// <summary>
		/// MultiSelect is off, so at most one row is selected; with none selected nothing happens.
		/// </summary>
		private void hostPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (hostGrid.SelectedRows.Count > 0)
			{
				Host h = (Host)hostGrid.SelectedRows[0].Tag;
				ShowHostDialog(h, true);
			}
		}

		/// <summary>
		/// With replace true, the selected row is refreshed from h. With replace false, the name is
		/// compared case-insensitively with every registered host, so "alpha" matches an existing
		/// "Alpha". On a match a warning shows and the dialog reopens with frm.Host, keeping the
		/// user's input, until the name is unique or the dialog is not confirmed. A dialog result
		/// other than OK adds nothing.
		/// </summary>
		private void ShowHostDialog(Host h, bool replace)
		{
			HostPropertiesDialog frm = new HostPropertiesDialog();
			frm.Host = h;
			var r = frm.ShowDialog(this);
			if (r == DialogResult.OK)
			{
				if (replace)
				{
					DataGridViewRow dr = hostGrid.SelectedRows[0];
					UpdateRow(dr, h);
				}
				else
				{
					var h_cfg = Config.Query<HostManagerOptions>();

					if (h_cfg.Hosts.Count(ht => String.Compare(ht.HostName, frm.Host.HostName, true) == 0) > 0)
					{
						MessageBox.Show(this, String.Format( StringTable.GetString("HostManager.HostAlreadyRegistered"), h.HostName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						ShowHostDialog(frm.Host, replace);
					}
					else
					{
						h_cfg.Hosts.Add(frm.Host);
						hostGrid.Rows.Add(CreateRow(frm.Host));
					}
				}
			}
		}

    /// <summary>
    /// Double-click and Enter both reach the properties handler, which acts on the selected row.
    /// </summary>
    void hostGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
      { hostPropertiesToolStripMenuItem_Click(sender, EventArgs.Empty); }

    void removeSelectedHostToolStripMenuItem_Click(object sender, EventArgs e)
			{
        // The prompt appears only when the RemoveHost bit is set in PromptDialogs; declining it
        // removes nothing.
        if ((Config.Query<WorkspaceOptions>().PromptDialogs & PromptDialogs.RemoveHost) == PromptDialogs.RemoveHost && !Confirm())
          return;

				// Each selected row and its Host are removed together, so the grid and the
				// configuration list stay in step.
				foreach (DataGridViewRow dr in hostGrid.SelectedRows)
				{
					Host h = (Host)dr.Tag;
          hostGrid.Rows.Remove(dr);
          Config.Query<HostManagerOptions>().Hosts.Remove(h);
				}
			}

    /// <summary>
    /// Returns true only for a Yes answer.
    /// </summary>
    private bool Confirm()
    {
      if (MessageBox.Show(this, StringTable.GetString("HostManager.HostRemovePrompt"), ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
        return false;

      return true;
    }

		private void copyHostNameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopyHostNames(hostGrid.SelectedRows);
		}

		private void copyAllHostNamesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopyHostNames(hostGrid.Rows);
		}

	 	/// <summary>
	 	/// Takes IList so both SelectedRows and Rows can be passed. With hosts "a" and "b", the
	 	/// clipboard gets "a", a newline, "b" and a trailing newline, since AppendLine ends every
	 	/// name.
	 	/// </summary>
	 	private void CopyHostNames(IList rows)
	 	{
	 		StringBuilder sb = new StringBuilder();
	 		foreach (DataGridViewRow dr in rows)
	 		{
	 			Host h = (Host)dr.Tag;
	 			sb.AppendLine(h.HostName);
	 		}
	 		Clipboard.SetText(sb.ToString());
	 	}

		private void hostGrid_EnterPressed(object sender, EventArgs e)
		{
			hostPropertiesToolStripMenuItem_Click(sender, e);
		}

		private void columnsMoreItem_Click(object sender, EventArgs e)
		{
			// The cast requires the page to sit on a Main form.
			Main parent = (Main)this.ParentForm;
			parent.ShowOptionsDialog("Host Manager");
		}

		/// <summary>
		/// Items are built on the first open: the designer leaves only one separator, so a count of
		/// 1 marks that first time. Later opens only refresh the check marks.
		/// </summary>
		private void columnsMenu_Opening(object sender, CancelEventArgs e)
		{
			var options = Config.Query<HostManagerOptions>();
			if (columnsMenu.Items.Count == 1)
			{
				foreach (ValuePair<string, int> vp in options.DisplayColumns.GetDisplayNames())
				{
					EventHandler action = new EventHandler((object o, EventArgs evt) =>
					{
						// A checked item has its flag removed by XOR, and an unchecked one has it
						// added by OR. For example, if Timeout is shown and its item is checked,
						// XOR clears the Timeout bits.
						if(((ToolStripMenuItem)o).Checked)
							options.DisplayColumns = options.DisplayColumns ^ (HostManagerColumns)((ToolStripMenuItem)o).Tag;
						else
							options.DisplayColumns = options.DisplayColumns | (HostManagerColumns)((ToolStripMenuItem)o).Tag;
					});
					// Inserting at Count - 1 keeps each column item above the separator, in the
					// order GetDisplayNames returns them.
					columnsMenu.Items.Insert(columnsMenu.Items.Count - 1, new ToolStripMenuItem().Initialize(vp.Name, vp.Value, action));
				}

				// The two toggles go after the separator. Their Func reads the current option
				// value each time the menu opens.
				columnsMenu.Items.Insert(columnsMenu.Items.Count, new ToolStripMenuItem().Initialize("HostManagerOptions.AllowResizeColumns", new Func<Boolean>(() => { return options.AllowResizeColumns; }), new EventHandler((object o, EventArgs ev) => { options.AllowResizeColumns = !options.AllowResizeColumns; })));
				columnsMenu.Items.Insert(columnsMenu.Items.Count, new ToolStripMenuItem().Initialize("HostManagerOptions.AllowRegroupColumns", new Func<Boolean>(() => { return options.AllowRegroupColumns; }), new EventHandler((object o, EventArgs ev) => { options.AllowRegroupColumns = !options.AllowRegroupColumns; })));
			}
			// The loop expects a Func<Boolean> in Tag for a toggle and a HostManagerColumns value
			// in any other non-null Tag. The separator's Tag is null, so it is skipped.
			foreach (ToolStripItem ti in columnsMenu.Items)
			{
				if (ti.Tag is Func<Boolean>)
					((ToolStripMenuItem)ti).Checked = ((Func<Boolean>)ti.Tag).Invoke();
				else if (ti.Tag != null)
				{
					HostManagerColumns flag = (HostManagerColumns)ti.Tag;
					((ToolStripMenuItem)ti).Checked = (options.DisplayColumns & flag) == flag;
				}
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Holds both context menus, so Dispose releases them with the page.
		/// </summary>
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The grid is read-only, single-select and full-row select, which the handlers rely on
		/// when they read SelectedRows[0]. hostMenu and toolStrip start hidden; the page hands them
		/// out through MainMenu and ToolBar.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(HostManagerPage));
			this.contextMenu = new ContextMenuStrip(this.components);
			this.toolStripMenuItem2 = new ToolStripMenuItem();
			this.toolStripMenuItem3 = new ToolStripMenuItem();
			this.toolStripMenuItem4 = new ToolStripSeparator();
			this.removeHostItem = new ToolStripMenuItem();
			this.propertiesToolStripMenuItem = new ToolStripMenuItem();
			this.hostMenu = new MenuStrip();
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.copyHostNameToolStripMenuItem = new ToolStripMenuItem();
			this.copyAllHostNamesToolStripMenuItem = new ToolStripMenuItem();
			this.hostManagerToolStripMenuItem = new ToolStripMenuItem();
			this.registryANewHostToolStripMenuItem = new ToolStripMenuItem();
			this.removeSelectedHostToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripMenuItem1 = new ToolStripSeparator();
			this.hostPropertiesToolStripMenuItem = new ToolStripMenuItem();
			this.toolStrip = new ToolStrip();
			this.addHostButton = new ToolStripButton();
			this.removeHostButton = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.propertiesStripButton = new ToolStripButton();
			this.columnsMenu = new ContextMenuStrip(this.components);
			this.toolStripMenuItem10 = new ToolStripSeparator();
			this.hostGrid = new BufferedDataGridView();
			this.HostName = new DataGridViewTextBoxColumn();
			this.Description = new DataGridViewTextBoxColumn();
			this.Timeout = new DataGridViewTextBoxColumn();
			this.ErrorLimit = new DataGridViewTextBoxColumn();
			this.Priority = new DataGridViewTextBoxColumn();
			this.MaximumConnections = new DataGridViewTextBoxColumn();
			this.contextMenu.SuspendLayout();
			this.hostMenu.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.columnsMenu.SuspendLayout();
			((ISupportInitialize)(this.hostGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem2,
				this.toolStripMenuItem3,
				this.toolStripMenuItem4,
				this.removeHostItem,
				this.propertiesToolStripMenuItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.RenderMode = ToolStripRenderMode.System;
			this.contextMenu.Size = new Size(301, 98);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Image = ((Image)(resources.GetObject("toolStripMenuItem2.Image")));
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
			this.toolStripMenuItem2.Size = new Size(300, 22);
			this.toolStripMenuItem2.Tag = "HostManager,HasCurrentAny";
			this.toolStripMenuItem2.Text = "$HostManager.CopyItems";
			this.toolStripMenuItem2.Click += new EventHandler(this.copyHostNameToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Image = ((Image)(resources.GetObject("toolStripMenuItem3.Image")));
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.C)));
			this.toolStripMenuItem3.Size = new Size(300, 22);
			this.toolStripMenuItem3.Tag = "HostManager,HasAny";
			this.toolStripMenuItem3.Text = "$HostManager.CopyItemsAll";
			this.toolStripMenuItem3.Click += new EventHandler(this.copyAllHostNamesToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new Size(297, 6);
			// 
			// removeHostItem
			// 
			this.removeHostItem.Image = ((Image)(resources.GetObject("removeHostItem.Image")));
			this.removeHostItem.Name = "removeHostItem";
			this.removeHostItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.R)));
			this.removeHostItem.Size = new Size(300, 22);
			this.removeHostItem.Tag = "HostManager,HasCurrentAny";
			this.removeHostItem.Text = "$HostManager.Remove";
			this.removeHostItem.Click += new EventHandler(this.removeSelectedHostToolStripMenuItem_Click);
			// 
			// propertiesToolStripMenuItem
			// 
			this.propertiesToolStripMenuItem.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.propertiesToolStripMenuItem.Image = ((Image)(resources.GetObject("propertiesToolStripMenuItem.Image")));
			this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
			this.propertiesToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Enter)));
			this.propertiesToolStripMenuItem.Size = new Size(300, 22);
			this.propertiesToolStripMenuItem.Tag = "HostManager,HasCurrentAny";
			this.propertiesToolStripMenuItem.Text = "$HostManager.Properties";
			this.propertiesToolStripMenuItem.Click += new EventHandler(this.hostPropertiesToolStripMenuItem_Click);
			// 
			// hostMenu
			// 
			this.hostMenu.Items.AddRange(new ToolStripItem[] {
				this.editToolStripMenuItem,
				this.hostManagerToolStripMenuItem});
			this.hostMenu.Location = new Point(0, 0);
			this.hostMenu.Name = "hostMenu";
			this.hostMenu.RenderMode = ToolStripRenderMode.System;
			this.hostMenu.Size = new Size(1010, 24);
			this.hostMenu.TabIndex = 1;
			this.hostMenu.Text = "menuStrip1";
			this.hostMenu.Visible = false;
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.copyHostNameToolStripMenuItem,
				this.copyAllHostNamesToolStripMenuItem});
			this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.editToolStripMenuItem.MergeIndex = 1;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new Size(103, 20);
			this.editToolStripMenuItem.Tag = "HostManager,HasCurrentAny";
			this.editToolStripMenuItem.Text = "$MainForm.Edit";
			// 
			// copyHostNameToolStripMenuItem
			// 
			this.copyHostNameToolStripMenuItem.Image = ((Image)(resources.GetObject("copyHostNameToolStripMenuItem.Image")));
			this.copyHostNameToolStripMenuItem.Name = "copyHostNameToolStripMenuItem";
			this.copyHostNameToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
			this.copyHostNameToolStripMenuItem.Size = new Size(300, 22);
			this.copyHostNameToolStripMenuItem.Tag = "HostManager,HasCurrentAny";
			this.copyHostNameToolStripMenuItem.Text = "$HostManager.CopyItems";
			this.copyHostNameToolStripMenuItem.Click += new EventHandler(this.copyHostNameToolStripMenuItem_Click);
			// 
			// copyAllHostNamesToolStripMenuItem
			// 
			this.copyAllHostNamesToolStripMenuItem.Image = ((Image)(resources.GetObject("copyAllHostNamesToolStripMenuItem.Image")));
			this.copyAllHostNamesToolStripMenuItem.Name = "copyAllHostNamesToolStripMenuItem";
			this.copyAllHostNamesToolStripMenuItem.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.C)));
			this.copyAllHostNamesToolStripMenuItem.Size = new Size(300, 22);
			this.copyAllHostNamesToolStripMenuItem.Tag = "HostManager,HasAny";
			this.copyAllHostNamesToolStripMenuItem.Text = "$HostManager.CopyItemsAll";
			this.copyAllHostNamesToolStripMenuItem.Click += new EventHandler(this.copyAllHostNamesToolStripMenuItem_Click);
			// 
			// hostManagerToolStripMenuItem
			// 
			this.hostManagerToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.registryANewHostToolStripMenuItem,
				this.removeSelectedHostToolStripMenuItem,
				this.toolStripMenuItem1,
				this.hostPropertiesToolStripMenuItem});
			this.hostManagerToolStripMenuItem.MergeAction = MergeAction.Insert;
			this.hostManagerToolStripMenuItem.MergeIndex = 3;
			this.hostManagerToolStripMenuItem.Name = "hostManagerToolStripMenuItem";
			this.hostManagerToolStripMenuItem.Size = new Size(203, 20);
			this.hostManagerToolStripMenuItem.Text = "$HostManager.HostManagerMenu";
			// 
			// registryANewHostToolStripMenuItem
			// 
			this.registryANewHostToolStripMenuItem.Image = ((Image)(resources.GetObject("registryANewHostToolStripMenuItem.Image")));
			this.registryANewHostToolStripMenuItem.Name = "registryANewHostToolStripMenuItem";
			this.registryANewHostToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
			this.registryANewHostToolStripMenuItem.Size = new Size(265, 22);
			this.registryANewHostToolStripMenuItem.Text = "$HostManager.Register";
			this.registryANewHostToolStripMenuItem.Click += new EventHandler(this.addNewHostToolStripMenuItem_Click);
			// 
			// removeSelectedHostToolStripMenuItem
			// 
			this.removeSelectedHostToolStripMenuItem.Image = ((Image)(resources.GetObject("removeSelectedHostToolStripMenuItem.Image")));
			this.removeSelectedHostToolStripMenuItem.Name = "removeSelectedHostToolStripMenuItem";
			this.removeSelectedHostToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.R)));
			this.removeSelectedHostToolStripMenuItem.Size = new Size(265, 22);
			this.removeSelectedHostToolStripMenuItem.Tag = "HostManager,HasCurrentAny";
			this.removeSelectedHostToolStripMenuItem.Text = "$HostManager.Remove";
			this.removeSelectedHostToolStripMenuItem.Click += new EventHandler(this.removeSelectedHostToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(262, 6);
			// 
			// hostPropertiesToolStripMenuItem
			// 
			this.hostPropertiesToolStripMenuItem.Image = ((Image)(resources.GetObject("hostPropertiesToolStripMenuItem.Image")));
			this.hostPropertiesToolStripMenuItem.Name = "hostPropertiesToolStripMenuItem";
			this.hostPropertiesToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Alt | Keys.Enter)));
			this.hostPropertiesToolStripMenuItem.Size = new Size(265, 22);
			this.hostPropertiesToolStripMenuItem.Tag = "HostManager,HasCurrentAny";
			this.hostPropertiesToolStripMenuItem.Text = "$HostManager.Properties";
			this.hostPropertiesToolStripMenuItem.Click += new EventHandler(this.hostPropertiesToolStripMenuItem_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.ImageScalingSize = new Size(24, 24);
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.addHostButton,
				this.removeHostButton,
				this.toolStripSeparator1,
				this.propertiesStripButton});
			this.toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.System;
			this.toolStrip.Size = new Size(1010, 31);
			this.toolStrip.Stretch = true;
			this.toolStrip.TabIndex = 2;
			this.toolStrip.Text = "toolStrip";
			this.toolStrip.Visible = false;
			// 
			// addHostButton
			// 
			this.addHostButton.AutoToolTip = false;
			this.addHostButton.Image = ((Image)(resources.GetObject("addHostButton.Image")));
			this.addHostButton.ImageTransparentColor = Color.Magenta;
			this.addHostButton.Name = "addHostButton";
			this.addHostButton.Size = new Size(174, 28);
			this.addHostButton.Tag = "";
			this.addHostButton.Text = "$HostManager.ButtonAdd";
			this.addHostButton.Click += new EventHandler(this.addNewHostToolStripMenuItem_Click);
			// 
			// removeHostButton
			// 
			this.removeHostButton.AutoToolTip = false;
			this.removeHostButton.Image = ((Image)(resources.GetObject("removeHostButton.Image")));
			this.removeHostButton.ImageTransparentColor = Color.Magenta;
			this.removeHostButton.Name = "removeHostButton";
			this.removeHostButton.Size = new Size(195, 28);
			this.removeHostButton.Tag = "HostManager,HasCurrentAny";
			this.removeHostButton.Text = "$HostManager.ButtonRemove";
			this.removeHostButton.Click += new EventHandler(this.removeSelectedHostToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 31);
			// 
			// propertiesStripButton
			// 
			this.propertiesStripButton.AutoToolTip = false;
			this.propertiesStripButton.Image = ((Image)(resources.GetObject("propertiesStripButton.Image")));
			this.propertiesStripButton.ImageTransparentColor = Color.Magenta;
			this.propertiesStripButton.Name = "propertiesStripButton";
			this.propertiesStripButton.Size = new Size(205, 28);
			this.propertiesStripButton.Tag = "HostManager,HasCurrentAny";
			this.propertiesStripButton.Text = "$HostManager.ButtonProperties";
			this.propertiesStripButton.Click += new EventHandler(this.hostPropertiesToolStripMenuItem_Click);
			// 
			// columnsMenu
			// 
			this.columnsMenu.Items.AddRange(new ToolStripItem[] {
				this.toolStripMenuItem10});
			this.columnsMenu.Name = "columnsMenu";
			this.columnsMenu.Size = new Size(61, 10);
			this.columnsMenu.Opening += new CancelEventHandler(this.columnsMenu_Opening);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new Size(57, 6);
			// 
			// hostGrid
			// 
			this.hostGrid.AllowUserToAddRows = false;
			this.hostGrid.AllowUserToDeleteRows = false;
			this.hostGrid.AllowUserToOrderColumns = true;
			this.hostGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.hostGrid.BackgroundColor = SystemColors.Window;
			this.hostGrid.BorderStyle = BorderStyle.Fixed3D;
			this.hostGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.hostGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.hostGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.HostName,
				this.Description,
				this.Timeout,
				this.ErrorLimit,
				this.Priority,
				this.MaximumConnections});
			this.hostGrid.ContextMenuStrip = this.columnsMenu;
			this.hostGrid.Dock = DockStyle.Fill;
			this.hostGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.hostGrid.Location = new Point(0, 0);
			this.hostGrid.MultiSelect = false;
			this.hostGrid.Name = "hostGrid";
			this.hostGrid.ReadOnly = true;
			this.hostGrid.RowHeadersVisible = false;
			this.hostGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.hostGrid.ScrollBars = ScrollBars.Vertical;
			this.hostGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.hostGrid.ShowCellErrors = false;
			this.hostGrid.ShowCellToolTips = false;
			this.hostGrid.ShowEditingIcon = false;
			this.hostGrid.ShowRowErrors = false;
			this.hostGrid.Size = new Size(1010, 587);
			this.hostGrid.TabIndex = 3;
			this.hostGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.hostGrid_CellDoubleClick);
			this.hostGrid.EnterPressed += new EventHandler(this.hostGrid_EnterPressed);
			// 
			// HostName
			// 
			this.HostName.HeaderText = "$HostManager.HostName";
			this.HostName.Name = "HostName";
			this.HostName.ReadOnly = true;
			this.HostName.Width = 220;
			// 
			// Description
			// 
			this.Description.HeaderText = "$HostManager.Description";
			this.Description.Name = "Description";
			this.Description.ReadOnly = true;
			this.Description.Width = 250;
			// 
			// Timeout
			// 
			this.Timeout.HeaderText = "$HostManager.Timeout";
			this.Timeout.Name = "Timeout";
			this.Timeout.ReadOnly = true;
			this.Timeout.Width = 70;
			// 
			// ErrorLimit
			// 
			this.ErrorLimit.HeaderText = "$HostManager.ErrorLimit";
			this.ErrorLimit.Name = "ErrorLimit";
			this.ErrorLimit.ReadOnly = true;
			this.ErrorLimit.Width = 70;
			// 
			// Priority
			// 
			this.Priority.HeaderText = "$HostManager.Priority";
			this.Priority.Name = "Priority";
			this.Priority.ReadOnly = true;
			this.Priority.Width = 70;
			// 
			// MaximumConnections
			// 
			this.MaximumConnections.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.MaximumConnections.HeaderText = "$HostManager.Maximum";
			this.MaximumConnections.Name = "MaximumConnections";
			this.MaximumConnections.ReadOnly = true;
			// 
			// HostManagerPage
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.hostGrid);
			this.Controls.Add(this.hostMenu);
			this.Controls.Add(this.toolStrip);
			this.Name = "HostManagerPage";
			this.Size = new Size(1010, 587);
			this.contextMenu.ResumeLayout(false);
			this.hostMenu.ResumeLayout(false);
			this.hostMenu.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.columnsMenu.ResumeLayout(false);
			((ISupportInitialize)(this.hostGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ContextMenuStrip contextMenu;
		private MenuStrip hostMenu;
		private ToolStripMenuItem hostManagerToolStripMenuItem;
		private ToolStrip toolStrip;
		private BufferedDataGridView hostGrid;
		private ToolStripMenuItem editToolStripMenuItem;
		private ToolStripMenuItem propertiesToolStripMenuItem;
		private ToolStripMenuItem removeHostItem;
		private ToolStripMenuItem copyHostNameToolStripMenuItem;
		private ToolStripMenuItem copyAllHostNamesToolStripMenuItem;
		private ToolStripMenuItem registryANewHostToolStripMenuItem;
		private ToolStripMenuItem removeSelectedHostToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem hostPropertiesToolStripMenuItem;
		private ToolStripButton addHostButton;
		private ToolStripButton removeHostButton;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripSeparator toolStripMenuItem4;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton propertiesStripButton;
		private ContextMenuStrip columnsMenu;
		private ToolStripSeparator toolStripMenuItem10;
		/// <summary>
		/// These column Names are the strings ProcessState parses as HostManagerColumns values.
		/// </summary>
		private DataGridViewTextBoxColumn HostName;
		private DataGridViewTextBoxColumn Description;
		private DataGridViewTextBoxColumn Timeout;
		private DataGridViewTextBoxColumn ErrorLimit;
		private DataGridViewTextBoxColumn Priority;
		private DataGridViewTextBoxColumn MaximumConnections;

		#endregion
	}
}
