using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration.ComponentModel;
using AldaVio.Startup.Resources;

namespace AldaVio.Configuration.Presentation
{
    /// <summary>
    /// Lists the registered options classes by category and edits the selected one; OK applies,
    /// announces and saves every page shown, Cancel leaves the options as they were.
    /// </summary>
    public partial class OptionsDialog : Form
    {
        private readonly OptionPageRenderer renderer = new OptionPageRenderer();
        private readonly List<Options> options = new List<Options>();

        /// <summary>
        /// Opens at the class whose short name's text is name; otherwise at the first.
        /// </summary>
        public OptionsDialog(string name)
        {
            InitializeComponent();
            LocalizationManager.Localize(this);

            int selected = 0;
            foreach (var category in Config.RegisteredOptions.Where(i => !i.Hidden).GroupBy(i => StringTable.GetString(i.Category)))
            {
                optionsList.Items.Add(">" + category.Key);
                foreach (RegistrationInfo info in category)
                {
                    string shortName = StringTable.GetString(info.ShortName);
                    if (shortName == name)
                        selected = optionsList.Items.Count;
                    optionsList.Items.Add(shortName + "|" + options.Count);
                    options.Add(Config.Query(info.Id));
                }
            }
            // A header skips to the item below it.
            optionsList.SelectedIndex = selected;
        }

        private void optionsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = optionsList.GetSelectedValue();
            if (index == -1)
                return;

            ScrollableControl page = (ScrollableControl)renderer.RenderOptions(options[index]);
            page.AutoScroll = true;
            pagePanel.Controls.Clear();
            pagePanel.Controls.Add(page);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (renderer.ApplyChanges())
                MessageBox.Show(this, StringTable.GetString("OptionsDialog.RestartRequired"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

            Config.Update();
            Config.Save();
        }
    }
}
