/*
 * A dialog for setting up one or more downloads. It gathers them from clipboard text, from
 * properties passed in, or from an empty entry, and shows a link list with one general page and a
 * set of option tabs per download. `_downloads` keeps the order of the list items;
 * `CurrentDownload` selects which cached page in `PropertyControls` is shown; and the single
 * `Renderer` builds the option panels. `disableAutoUpdate` is raised around selection changes the
 * code makes itself, so the handlers ignore them. The constructor fills the list, Load builds the
 * first page, selection changes validate before switching, and closing with OK validates and then
 * writes page values back into the properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AldaVio.Configuration;
using AldaVio.Configuration.ComponentModel;
using AldaVio.DownloadManager.Network;
using AldaVio.DownloadManager.Network.ObjectModel;
using AldaVio.HostManager.Configuration;
using AldaVio.Startup.Resources;

namespace AldaVio.DownloadManager.Presentation
{
    public partial class ConfigureDownloadDialog : Form
    {
        #region Private Fields

        /// <summary>
        /// Raised while the code changes the list or its selection, so that
        /// `linksList_SelectedIndexChanged` and `UpdateLinkList` do not react to changes they did
        /// not come from the user.
        /// </summary>
        bool disableAutoUpdate;
        /// <summary>
        /// Replaced once construction ends, so `AddDownload(Uri)` uses the `UrlAnalyzer(true)`
        /// instance while the clipboard is processed and the `UrlAnalyzer(false)` one after that.
        /// </summary>
        UrlAnalyzer analyzer;
        /// <summary>
        /// Records whether the layout is collapsed at present; the `SingleLinkMode` setter moves
        /// controls only when this value changes.
        /// </summary>
        bool _singleLinkMode;
        /// <summary>
        /// Index i here matches item i of `linksList`; the selection handler and the revert loop
        /// rely on both lists keeping the same order.
        /// </summary>
        List<DownloadProperties> _downloads;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the clipboard by default.
        /// </summary>
        public ConfigureDownloadDialog() : this(true) { }

        public ConfigureDownloadDialog(bool processClipboard)
        {
            InitializeDownloads(processClipboard, null);
        }

        public ConfigureDownloadDialog(IEnumerable<DownloadProperties> properties)
        {
            InitializeDownloads(false, properties);
        }

        void InitializeDownloads(bool processClipboard, IEnumerable<DownloadProperties> properties)
        {
            // Must run first, because the `SingleLinkMode` setter below moves controls that only
            // exist once this call has run.
            InitializeComponent();

            _downloads = new List<DownloadProperties>();
            analyzer = new UrlAnalyzer(true);

            if (processClipboard)
            {
                string clipboardText = Clipboard.GetText();
                // Whatever the analyzer finds in the clipboard text goes through `AddDownload`; a
                // result with no downloads leaves the list empty.
                var analizeResult = analyzer.AnalyzeInput(new CurrentData { InputValue = clipboardText });
                if (analizeResult.Downloads != null)
                    foreach (var down in analizeResult.Downloads)
                        AddDownload(down);
            }

            if (properties != null && properties.Count() > 0)
            {
                // Passed-in properties go through the first analyzer before they join the list.
                analyzer.InitializeDownloads(properties);
                _downloads.AddRange(properties);
            }

            // With zero or one download the link list is collapsed. `_singleLinkMode` starts
            // false, so this call shrinks the layout the first time.
            SingleLinkMode = _downloads.Count < 2;
            analyzer = new UrlAnalyzer(false);

            // Created after the downloads are gathered; no page exists until Load calls
            // `AddPropertyPages`.
            PropertyControls = new Dictionary<DownloadProperties, GeneralPropertiesControl>();
            Renderer = new OptionPageRenderer();
            Renderer.SkipHeader = true;

        }

        #endregion

        #region Overrides

        /// <summary>
        /// Hides `Form.ShowDialog(IWin32Window)`, so it runs only when called through a
        /// `ConfigureDownloadDialog` reference. `CenterParent` has nothing to centre on when the
        /// owner is null or hidden, so the screen is used instead.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            if (owner == null || !((Control)owner).Visible)
                this.StartPosition = FormStartPosition.CenterScreen;

            return base.ShowDialog(owner);
        }

        #endregion

        #region Event Handlers

        private void ConfigureDownloadDialog_Load(object sender, EventArgs e)
        {
            // An empty dialog still gets one blank download, so `CurrentDownload` and its page
            // always exist after Load.
            if (_downloads.Count == 0)
            {
                CurrentDownload = new DownloadProperties();
                analyzer.InitializeDownload(CurrentDownload, null, null);
                _downloads.Add(CurrentDownload);
            }

            if (CurrentDownload == null)
                CurrentDownload = _downloads[0];

            AddPropertyPages(CurrentDownload);
            BuildLinkList();
            // The first item is the current download already, so selecting it switches nothing.
            disableAutoUpdate = true;
            if (linksList.Items.Count > 0)
                linksList.SelectedIndex = 0;
            disableAutoUpdate = false;

            // The designer stores string-table keys as control texts, and these lines replace each
            // key with its looked-up string.
            Text = StringTable.GetString(Text);
            acceptButton.Text = StringTable.GetString(acceptButton.Text);
            cancelButton.Text = StringTable.GetString(cancelButton.Text);
            applyAllCheckBox.Text = StringTable.GetString(applyAllCheckBox.Text);
            GeneralTabPage.Text = StringTable.GetString(GeneralTabPage.Text);
            linksLabel.Text = StringTable.GetString(linksLabel.Text);

        }

        /// <summary>
        /// Builds the general page for a download only once and caches it in `PropertyControls`, so
        /// values typed on it survive switching between links. The page is then put into
        /// `propPanel`, and the option tabs are rebuilt for this download.
        /// </summary>
        void AddPropertyPages(DownloadProperties properties)
        {
            GeneralPropertiesControl generalPage;
            if (!PropertyControls.TryGetValue(properties, out generalPage))
            {
                generalPage = new GeneralPropertiesControl();
                // The page's flag and the dialog's flag are both raised while the page is filled,
                // so filling it does not trigger the link-list handlers.
                generalPage.DisableAutoUpdate = disableAutoUpdate = true;
                generalPage.LimitedMode = LimitedMode;
                generalPage.BuildLinkList += (o, e) => BuildLinkList();
                generalPage.UpdateLinkList += (o, e) => UpdateLinkList(e.Properties);
                generalPage.AddEmptyDownload += (o, e) => AddEmptyDownload();
                generalPage.UpdateLink += (o, e) => UpdateLink();
                generalPage.HostRecognized += (o, e) => ProcessHost(e.Host);
                generalPage.Link = properties.Url != null ? properties.Url.ToString() : string.Empty;
                // The page's analyzer is told the link it was filled with, as if it had been typed.
                generalPage.UrlAnalyzer.ChangeState(generalPage.Link, properties.Url);
                generalPage.DownloadPath = properties.GeneralOptions.DownloadPath;
                generalPage.NewName = properties.NewName;
                generalPage.Adapter = properties.Adapter;
                // Takes the download's credentials only when the new page has none of its own.
                generalPage.Credentials = generalPage.Credentials ?? properties.Credentials;
                // The caption is chosen when the page is created; a later change of
                // `SingleLinkMode` does not update pages that already exist.
                generalPage.LinksCaption = SingleLinkMode ? StringTable.GetString("AddDownload.Link") : StringTable.GetString("AddDownload.Details");

                PropertyControls.Add(properties, generalPage);
                generalPage.DisableAutoUpdate = disableAutoUpdate = false;
            }

            if (propPanel.Controls.Count != 0)
                propPanel.Controls.Clear();

            propPanel.Controls.Add(generalPage);

            AddPage(properties.GeneralOptions, StringTable.GetString("AddDownload.Settings"));
            foreach (var options in properties.ProtocolOptions)
            {
                // The attribute's `ShortName` serves as the string-table key for the tab title.
                var att = OptionsAttribute.GetAttribute(options.GetType());
                AddPage(options, StringTable.GetString(att.ShortName));
            }
            AddPage(properties.Proxy, StringTable.GetString("AddDownload.ProxySettings"));

        }

        /// <summary>
        /// Runs when the page recognises a host. It puts the host's option values into the current
        /// download's rendered editors. Protocol options are matched by exact type, so `First`
        /// throws if the host has no options of a type the download has.
        /// </summary>
        void ProcessHost(Host host)
        {

            CompareControls(CurrentDownload.GeneralOptions, host.GeneralOptions);

            foreach (var opt in CurrentDownload.ProtocolOptions)
                CompareControls(opt, host.ProtocolOptions.First(o => o.GetType() == opt.GetType()));

        }

        void CompareControls(Options options, Options hostOptions)
        {
            // Options that have no rendered panel are skipped.
            var panel = Renderer.QueryOptions(options);
            if (panel == null)
                return;

            // DownloadPath is left out because it is edited on the general page and is never
            // rendered on the option tabs. A value the user changed from the download's own, and
            // did not leave empty, is kept.
            foreach (Control ctl in panel.Controls)
                if (ctl is IEditor && ((IEditor)ctl).RelatedProperty.Name != "DownloadPath")
                {
                    var ied = (IEditor)ctl;

                    var val = ied.RelatedProperty.GetValue(options, null);

                    // Example for an int property stored as 30. If the editor shows 30 or 0, the
                    // host value is used (0 is the default, so it counts as empty). If the editor
                    // shows 45, it is kept.
                    if (!(ied.Value != null && !ied.Value.Equals(val) && !IsEmpty(ied.RelatedProperty.PropertyType, ied.Value)))
                        ied.Value = ied.RelatedProperty.GetValue(hostOptions, null);
                }

        }

        bool IsEmpty(Type type, object val)
        {
            // For value types, the type's default counts as empty (0, false); for reference types,
            // only null does.
            return val == null || (type.IsValueType && Activator.CreateInstance(type).Equals(val));
        }

        private void UpdateLink()
        {
            disableAutoUpdate = true;
            // Replaces only the selected item's text. The flag keeps the selection handler from
            // reacting to the replacement.
            if (linksList.SelectedIndex != -1 && PropertyControls.ContainsKey(CurrentDownload))
                linksList.Items[linksList.SelectedIndex] = CompileDownloadDisplay(PropertyControls[CurrentDownload].Link);
            disableAutoUpdate = false;
        }

        void AddPage(Options options, string name)
        {
            TabPage page = null;

            // Tabs are matched by their displayed title, so a tab is reused and cleared instead of
            // duplicated when the pages are rebuilt for another download.
            foreach (TabPage tp in tabControl.TabPages)
                if (tp.Text == name)
                {
                    page = tp;
                    page.Controls.Clear();
                }

            if (page == null)
            {
                page = new TabPage();
                page.Padding = new Padding(10, 3, 10, 10);
                page.BackColor = Color.Transparent;
                page.Text = name;
                page.UseVisualStyleBackColor = true;
                tabControl.TabPages.Add(page);
            }

            // `DownloadPath` is left out here because the general page edits it.
            var panel = Renderer.RenderOptions(options, new[] { "DownloadPath" });
            page.Controls.Add(panel);
        }

        void BuildLinkList()
        {
            var previousSel = linksList.SelectedIndex;

            disableAutoUpdate = true;
            linksList.Items.Clear();
            // Each entry shows the URL if one is set, then the page's typed link, then the "Empty"
            // text. A download with no URL must already have a page, or the dictionary lookup
            // throws.
            foreach (var down in Downloads)
                linksList.Items.Add(down.Url != null ? CompileDownloadDisplay(down.Url.ToString()) :
                    !string.IsNullOrEmpty(PropertyControls[down].Link) ? CompileDownloadDisplay(PropertyControls[down].Link) : StringTable.GetString("AddDownload.Empty"));

            // Restores the old index number, not the old item, so after items are replaced it may
            // point at a different download.
            linksList.SelectedIndex = previousSel;
            disableAutoUpdate = false;
        }

        string CompileDownloadDisplay(string link)
        {
            Uri uri;
            if (Uri.TryCreate(link, UriKind.Absolute, out uri))
            {
                string pageDisplay = uri.ToString();

                if (uri.LocalPath.Length > 1)
                {
                    string pageName = string.Empty;
                    var lastSlash = uri.LocalPath.LastIndexOf("/");
                    pageDisplay = (lastSlash != -1 && (pageName = uri.LocalPath.Substring(lastSlash + 1)).Length > 1) ? pageName : uri.LocalPath;
                }
                return pageDisplay;
            }
            else
                return link;
        }

        /// <summary>
        /// The new download is set up by the current page's analyzer, not the dialog's own.
        /// Selecting the last item then runs the selection handler, which validates the current
        /// page before switching to the new entry.
        /// </summary>
        void AddEmptyDownload()
        {
            var newDownload = new DownloadProperties();
            PropertyControls[CurrentDownload].UrlAnalyzer.InitializeDownload(newDownload, null, null);
            _downloads.Add(newDownload);
            AddPropertyPages(newDownload);
            BuildLinkList();
            linksList.SelectedIndex = linksList.Items.Count - 1;
            PropertyControls[CurrentDownload].FocusLinkTextBox();
            // After an add, the count is usually two or more, so this expands the link list.
            SingleLinkMode = _downloads.Count == 1;
        }

        /// <summary>
        /// Replaces the current download with the downloads its page's link expanded into, and
        /// appends them at the end. The selection then moves to the last of them through the
        /// handler.
        /// </summary>
        void UpdateLinkList(List<DownloadProperties> downs)
        {
            if (disableAutoUpdate)
                return;

            _downloads.Remove(CurrentDownload);

            _downloads.AddRange(downs);
            BuildLinkList();
            SingleLinkMode = _downloads.Count < 2;

            // Turns auto-update back on for the replaced download's page, which stays cached under
            // its old key.
            PropertyControls[CurrentDownload].DisableAutoUpdate = false;
            linksList.SelectedIndex = linksList.Items.Count - 1;
        }

        /// <summary>
        /// An invalid current page on OK cancels the close so the user can correct it. Validate
        /// also switches to the first tab.
        /// </summary>
        private void ConfigureDownloadDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // `Validate` runs only when OK was pressed and a current download exists. Any other OK
            // closure is cancelled.
            if (DialogResult == DialogResult.OK && CurrentDownload != null && Validate())
                ApplyChanges();

            else if (this.DialogResult == DialogResult.OK)
                e.Cancel = true;
        }

        /// <summary>
        /// Only downloads whose page was ever built get their values copied back; the others keep
        /// what the analyzer gave them.
        /// </summary>
        void ApplyChanges()
        {
            foreach (var pro in PropertyControls.Keys)
            {
                var pc = PropertyControls[pro];
                pro.Url = new Uri(pc.Link);
                pro.NewName = pc.NewName;
                pro.Credentials = pc.Credentials;
                pro.Adapter = pc.Adapter;
                pro.GeneralOptions.DownloadPath = pc.DownloadPath;
            }

            foreach (var down in Downloads)
            {
                if (string.IsNullOrEmpty(down.Adapter))
                    down.Adapter = DownloadAdapterManager.ObtainAdaptersInformation(down.Url).First().Key;
            }


            Renderer.ApplyChanges();
            // Applied last, so the other downloads' pages and tabs do not write their own
            // settings over the current one's.
            if (applyAllCheckBox.Checked)
                ApplyCurrentSettingsForAll();
        }

        /// <summary>
        /// Switching to a download only rebuilds and shows its pages.
        /// </summary>
        void ReadDownload(DownloadProperties properties)
        {
            AddPropertyPages(properties);
        }

        /// <summary>
        /// Adds to the list only; the link list and `SingleLinkMode` are not updated, so call it
        /// before Load.
        /// </summary>
        public void AddDownload(Uri uri)
        {
            var download = new DownloadProperties();
            analyzer.InitializeDownload(download, null, uri);
            _downloads.Add(download);
        }

        public void AddDownload(DownloadProperties properties)
        {
            _downloads.Add(properties);
        }

        /// <summary>
        /// Yields items lazily, so changing the list while a caller enumerates it throws.
        /// </summary>
        public IEnumerable<DownloadProperties> EnumerateDownloads()
        {
            foreach (var down in _downloads)
                yield return down;
        }

        private void linksList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (disableAutoUpdate)
                return;

            // The index is -1, or the current page is invalid. The loop then selects the current
            // download again, with the flag raised so this handler does not run again.
            if (linksList.SelectedIndex == -1 || (CurrentDownload != null && !Validate()))
            {
                for (int i = 0; i < linksList.Items.Count; i++)
                    if (_downloads[i] == CurrentDownload)
                    {
                        disableAutoUpdate = true;
                        linksList.SelectedIndex = i;
                        disableAutoUpdate = false;
                    }
                return;
            }

            // Relies on list items and `_downloads` sharing the same index.
            CurrentDownload = _downloads[linksList.SelectedIndex];
            ReadDownload(CurrentDownload);

        }

        /// <summary>
        /// Requires the current download to have a cached page. Selecting tab 0 makes the general
        /// page's errors visible.
        /// </summary>
        private bool Validate()
        {
            var valid = PropertyControls[CurrentDownload].IsValid();
            if (!valid)
                tabControl.SelectedIndex = 0;
            return valid;
        }

        #endregion

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // `DialogResult` is already `Cancel` through the button's property, so closing applies
            // nothing.
            Close();
        }

        /// <summary>
        /// The current download is included in the loop. Each download gets its own Credentials
        /// instance rather than sharing the page's object, or none without a login.
        /// </summary>
        void ApplyCurrentSettingsForAll()
        {
            // Nothing is copied if the current page is invalid.
            if (!PropertyControls[CurrentDownload].IsValid())
                return;
            var credentials = PropertyControls[CurrentDownload].Credentials;
            foreach (var down in Downloads)
            {
                down.Credentials = credentials == null ? null : new AldaVio.Core.Network.Credentials(credentials.FullUserName, credentials.Password);
                // The path comes from the page, because the rendered option panels do not include
                // `DownloadPath`.
                down.GeneralOptions.DownloadPath = PropertyControls[CurrentDownload].DownloadPath;
                GroupSetProperties(Renderer.QueryOptions(CurrentDownload.GeneralOptions), down.GeneralOptions);
                foreach (var opt in CurrentDownload.ProtocolOptions)
                {
                    // Each download must have an options object of every protocol type the current
                    // download has, or `First` throws.
                    var option = down.ProtocolOptions.First(o => (o.GetType() == opt.GetType()));
                    GroupSetProperties(Renderer.QueryOptions(opt), option);
                }
            }
        }


        /// <summary>
        /// Every editor control in the panel writes its value into the same-named property of the
        /// target through reflection; controls that are not editors are skipped.
        /// </summary>
        void GroupSetProperties(Control source, Options target)
        {
            foreach (Control ctl in source.Controls)
                if (ctl is IEditor)
                {
                    var de = (IEditor)ctl;
                    de.RelatedProperty.SetValue(target, de.Value, null);
                }
        }


        #region Properties

        /// <summary>
        /// Stored as the list's `Enabled` state. A page receives the value only when it is created.
        /// </summary>
        public bool LimitedMode
        {
            get { return !linksList.Enabled; }
            set { linksList.Enabled = !value; }
        }

        public int DownloadCount { get { return _downloads.Count; } }

        /// <summary>
        /// Collapsing moves the page controls and buttons up by the list height plus the label
        /// height plus 10, and shrinks the tab control and form by the same amount. With a list 69
        /// high and a label 13 high, that is 92 pixels. Expanding adds the same offset back, so the
        /// layout is restored as long as those heights stay the same.
        /// </summary>
        public bool SingleLinkMode
        {
            get { return _singleLinkMode; }
            set
            {
                if (value && !_singleLinkMode)
                {
                    foreach (Control ctl in GeneralTabPage.Controls)
                        ctl.Top -= linksList.Height + linksLabel.Height + 10;
                    cancelButton.Top = acceptButton.Top = acceptButton.Top - (linksList.Height + linksLabel.Height + 10);
                    tabControl.Height -= linksList.Height + linksLabel.Height + 10;
                    Height -= linksList.Height + linksLabel.Height + 10;
                }
                else if (!value && _singleLinkMode)
                {
                    foreach (Control ctl in GeneralTabPage.Controls)
                        ctl.Top += linksList.Height + linksLabel.Height + 10;
                    cancelButton.Top = acceptButton.Top = acceptButton.Top + (linksList.Height + linksLabel.Height + 10);
                    tabControl.Height += (linksList.Height + linksLabel.Height + 10);
                    Height += (linksList.Height + linksLabel.Height + 10);
                }
                // Visibility is set on every call, even when the layout does not move.
                applyAllCheckBox.Visible = !value;
                linksList.Visible = linksLabel.Visible = !value;

                _singleLinkMode = value;
            }
        }

        /// <summary>
        /// The key into `PropertyControls` for the page that is shown; validation and applying
        /// settings to all use it.
        /// </summary>
        protected DownloadProperties CurrentDownload { get; private set; }

        internal IEnumerable<DownloadProperties> Downloads
        {
            get { return _downloads; }
        }

        /// <summary>
        /// One renderer serves every download, and `QueryOptions` looks up panels it rendered
        /// earlier.
        /// </summary>
        internal OptionPageRenderer Renderer { get; private set; }

        /// <summary>
        /// Holds a page for each download that has been shown, including ones later replaced by
        /// `UpdateLinkList`.
        /// </summary>
        internal Dictionary<DownloadProperties, GeneralPropertiesControl> PropertyControls { get; private set; }

        #endregion
    }
}
