/*
 * Builds the filter sidebar of the download page and keeps it in step with
 * DownloadManagerDisplayOptions. On load it translates the labels, fills the period, status and
 * file-type lists from enum display names, and writes each new selection straight back into the
 * configuration. The tag list is rebuilt from the queue's downloads whenever a tag changes or a
 * download is added or removed. Entry 0 of the tag list is always the "all tags" item, and
 * SelectedTags returns null when that item is checked. The public properties let the page read or
 * set the current filters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Core.Runtime;
using AldaVio.DownloadManager.Configuration;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.Properties;
using AldaVio.Startup.Resources;
using AldaVio.Workspace;
using AldaVio.Workspace.Forms;
using System.Linq;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.DownloadManager.Presentation
{
	public partial class NavigationPane : UserControl
	{
		private DownloadPage page;

		public NavigationPane(DownloadPage page)
		{
			this.page = page;
			InitializeComponent();
		}

		private void NavigationPane_Load(object sender, EventArgs e)
		{
			// The designer stores string-table keys in each label's Text, so each key is replaced
			// here by its translated text.
			showLabel.Text = StringTable.GetString(showLabel.Text);
			statusLabel.Text = StringTable.GetString(statusLabel.Text);
			typeLabel.Text = StringTable.GetString(typeLabel.Text);
			infoLabel.Text = StringTable.GetString(infoLabel.Text);
			tagLabel.Text = StringTable.GetString(tagLabel.Text);
			pictureBox.Image = imageList.Images["Exclamation"];

			DownloadManagerDisplayOptions conf = Config.Query<DownloadManagerDisplayOptions>();

			// The calendar image is the default icon for period entries, which carry no icon of
			// their own.
			periodComboBox.DefaultImage = Image.FromStream(typeof(NavigationPane).Assembly.GetManifestResourceStream("AldaVio.Images.calendar.png"));
			periodComboBox.DisplayMember = statusComboBox.DisplayMember = typeListBox.DisplayMember = "Name";
			periodComboBox.ValueMember = statusComboBox.ValueMember = typeListBox.ValueMember = "Value";

			// set filter
			periodComboBox.DataSource = EnumExtension.GetDisplayNames(conf.FilterTime);
			// The selection is set by the enum's integer value, which must match the Value member
			// of the bound entries.
			periodComboBox.SelectedValue = (int)conf.FilterTime;
			periodComboBox.SelectedIndexChanged += (o, ev) => conf.FilterTime = (TimePeriod)periodComboBox.SelectedValue;

			var items = new List<IconListEntry>();
			// Each status entry gets its icon from the page by the enum member's name, so each
			// FilterStatus member needs an image under the same key.
			foreach (var t in EnumExtension.GetDisplayNames(conf.FilterStatus))
			{
				items.Add(
					new IconListEntry()
					{
						Text = t.Name,
						Value = t.Value,
						Icon = page.GetDownloadImage(((FilterStatus)t.Value).ToString())
					});
			}
			statusComboBox.DataSource = items;
			statusComboBox.SelectedValue = (int)conf.FilterStatus;
			statusComboBox.SelectedIndexChanged += (o, ev) => conf.FilterStatus = (FilterStatus)statusComboBox.SelectedValue;

			items = new List<IconListEntry>();
			foreach (var t in EnumExtension.GetDisplayNames(conf.FilterFileType))
			{
				items.Add(
					new IconListEntry()
					{
						Text = t.Name,
						Value = t.Value,
						Icon = page.GetDownloadImage(((FileType)t.Value).ToString())
					});
			}
			typeListBox.DataSource = items;
			typeListBox.SelectedValue = (int)conf.FilterFileType;
			typeListBox.SelectedValueChanged += (o, ev) => conf.FilterFileType = (FileType)typeListBox.SelectedValue;

			// Tags are filled once now, and then again after each queue event below.
			UpdateTagList();
			QueueManager.Instance.DownloadTagChanged += (o, ev) => UpdateTagList();
			QueueManager.Instance.DownloadAdded += (o, ev) => UpdateTagList();
			QueueManager.Instance.DownloadRemoved += (o, ev) => UpdateTagList();
		}

		private void UpdateTagList()
		{
			// Update tag list
			tagList.Items.Clear();
			// The "all" entry is always at index 0; SelectedTags and the check handler both rely
			// on that position.
			tagList.Items.Add(StringTable.GetString("DownloadsNav.TagAll"));
			var added = new Dictionary<string, string>();
			// A download's tag field can hold several tags split by ';' or ','. The dictionary
			// keeps each distinct tag once, in order of first appearance. For example,
			// "video;music" and "music,docs" give All, video, music, docs.
			foreach (IDownloadProcess dp in QueueManager.Instance.Query(p => !String.IsNullOrEmpty(p.Properties.GeneralOptions.DownloadTag)))
			{
				var tags = dp.Properties.GeneralOptions.DownloadTag.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var tag in tags)
				{
					if (added.ContainsKey(tag)) continue;

					tagList.Items.Add(tag);
					added.Add(tag, tag);
				}
			}

			var filter = Config.Query<DownloadManagerDisplayOptions>().FilterTag;
			// The checks are restored from the saved filter after the rebuild, because Items.Clear
			// dropped them.
			SelectedTags = filter != null ? filter.Split(new[] { ';', ',' }) : null;
		}

		public void Update()
		{
			var conf = Config.Query<DownloadManagerDisplayOptions>();
			// The selection is only synced once Load has bound the lists. The period box is not
			// touched here.
			if (statusComboBox.Items.Count > 0)
				statusComboBox.SelectedValue = (int)conf.FilterStatus;
			if (typeListBox.Items.Count > 0)
				typeListBox.SelectedValue = (int)conf.FilterFileType;
		}

		/// <summary>
		/// Gets all values of all available tags.
		/// </summary>
		public string[] AllTags
		{
			get
			{ return tagList.Items.Cast<string>().ToArray(); }
		}

		/// <summary>
		/// Gets all selected tags or null if all tags are selected.
		/// </summary>
		public string[] SelectedTags
		{
			get
			{
				return tagList.GetItemChecked(0) == false // 0 = ALL Tags
					? tagList.CheckedItems.Cast<string>().ToArray()
					: null;
			}

			set
			{
				// int.MaxValue matches no index, so every item, including "all", is unchecked
				// first.
				ClearExcept(int.MaxValue);

				// Update tag list
				if (value != null)
				{
					foreach (var str in value)
					{
						var i = tagList.Items.IndexOf(str);
						if (i != -1)
							tagList.SetItemChecked(i, true);
					}
					return;
				}
				tagList.SetItemChecked(0, true);
			}
		}

		private void ClearExcept(int index)
		{
			for (int i = 0; i < tagList.Items.Count; i++)
			{
				if (i != index)
					tagList.SetItemChecked(i, false);
			}
		}

		public TimePeriod FilterTime
		{
			get { return (TimePeriod)periodComboBox.SelectedValue; }
			set { periodComboBox.SelectedValue = (int)value; }
		}

		public FilterStatus FilterStatus
		{
			get { return (FilterStatus)statusComboBox.SelectedValue; }
			set { statusComboBox.SelectedValue = (int)value; }
		}

		public FileType FilterFileType
		{
			get { return (FileType)typeListBox.SelectedValue; }
			set { typeListBox.SelectedValue = (int)value; }
		}

		public bool InfoVisible
		{
			get { return infoPanel.Visible; }
			set { infoPanel.Visible = value; }
		}

		private void tagList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing "all" unchecks every tag and keeps "all" checked. Choosing any other item
			// checks "all" only when nothing at all is checked, so the list never ends up with an
			// empty selection.
			if (tagList.SelectedIndex == 0)
			{
				ClearExcept(0);
				tagList.SetItemChecked(0, true);
			}
			else
			{
				tagList.SetItemChecked(0, tagList.CheckedItems.Count == 0);
			}

			// Update Config
			Config.Query<DownloadManagerDisplayOptions>().FilterTag = SelectedTags == null ? null : String.Join(",", SelectedTags);
		}

		private void tagList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double click runs the same rule again, so the "all" entry and the saved filter
			// match the final check states.
			tagList_SelectedIndexChanged(sender, EventArgs.Empty);
		}
	}
}
