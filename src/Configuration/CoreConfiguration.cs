/*
 * Declares two option groups that are shown on option pages and stored by the options serializer.
 * RecoveryOptions covers where and how the configuration is stored, password encoding, what to do
 * when loading or saving fails, and window restore choices. Several of its properties only forward
 * to static Config members and are marked to be skipped on save, so their values live there and
 * not in the serialized options. HostManagerOptions holds the column display choices and the host
 * list, which is saved as a collection of Host children.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using AldaVio.Core.Network;
using AldaVio.HostManager;
using AldaVio.HostManager.Configuration;
using AldaVio.Startup.Resources;


namespace AldaVio.Configuration
{
    [ComponentModel.OptionsAttribute
    (
        Category = "RecoveryOptions.Category",
        LongName = "RecoveryOptions.LongName",
        ShortName = "RecoveryOptions.ShortName"
    )]
    public sealed class RecoveryOptions : ComponentModel.Options
    {
        /// <summary>
        /// These defaults stand until stored values are read over them. The forwarding properties
        /// need none here, since they read Config directly.
        /// </summary>
        public RecoveryOptions()
        {
            UsePasswordEncryption = true;
            WindowStateSave = WindowStateSaveOption.Never;
            WindowPositionSave = WindowPositionSaveOption.Save;
        }

        /// <summary>
        /// Spans both columns with a folder picker. Applying the page's changes writes straight
        /// into Config.ConfigPath.
        /// </summary>
        [ComponentModel.Editor("RecoveryOptions.ConfigFileLocation", Editor = ComponentModel.PropertyEditor.FolderPicker, ColSpan = true)]
        [ComponentModel.SaveRuleAttribute(Ignore = true)]
        public string ConfigFileLocation
        {
            get { return Config.ConfigPath; }
            set { Config.ConfigPath = value; }
        }

        /// <summary>
        /// OptionsSerializer reads this when it has no explicit setting of its own, to decide
        /// whether stored passwords are Base64-encoded.
        /// </summary>
        [ComponentModel.Editor("RecoveryOptions.UsePasswordEncryption")]
        public bool UsePasswordEncryption { get; set; }

        [ComponentModel.Editor("RecoveryOptions.ConfigEncoding", Editor = ComponentModel.PropertyEditor.EncodingComboBox)]
        public int ConfigEncoding
        {
            get { return Config.ConfigEncoding; }
            set { Config.ConfigEncoding = value; }
        }

        [ComponentModel.Editor("RecoveryOptions.OnSaveError")]
        [ComponentModel.SaveRuleAttribute(Ignore = true)]
        public OnSaveErrorAction OnSaveError
        {
            get { return Config.OnSaveErrorAction; }
            set { Config.OnSaveErrorAction = value; }
        }

        [ComponentModel.Editor("RecoveryOptions.OnLoadError")]
        [ComponentModel.SaveRuleAttribute(Ignore = true)]
        public OnLoadErrorAction OnLoadError
        {
            get { return Config.OnLoadErrorAction; }
            set { Config.OnLoadErrorAction = value; }
        }

        [ComponentModel.Editor("RecoveryOptions.WindowPositionSave")]
        public WindowPositionSaveOption WindowPositionSave { get; set; }

        [ComponentModel.Editor("RecoveryOptions.WindowStateSave")]
        public WindowStateSaveOption WindowStateSave
        {
            get;
            set;
        }
    }

    [ComponentModel.OptionsAttribute
    (
        Category = "HostManagerOptions.Category",
        LongName = "HostManagerOptions.LongName",
        ShortName = "HostManagerOptions.ShortName"
    )]
    public sealed class HostManagerOptions : ComponentModel.Options
    {
        public HostManagerOptions()
        {
            Hosts = new List<Host>();
            // Flags value with four columns shown by default; the FlagsEditor declared below, 70
            // pixels high, lets each one be toggled.
            DisplayColumns = HostManagerColumns.Description | HostManagerColumns.Timeout | HostManagerColumns.ErrorLimit | HostManagerColumns.Priority;
            AllowRegroupColumns = AllowResizeColumns = true;
        }

        [ComponentModel.Editor("HostManagerOptions.AllowResizeColumns")]
        public bool AllowResizeColumns { get; set; }

        [ComponentModel.Editor("HostManagerOptions.AllowRegroupColumns")]
        public bool AllowRegroupColumns { get; set; }

        [ComponentModel.Editor("HostManagerOptions.DisplayColumns", ColSpan = true, Editor = ComponentModel.PropertyEditor.FlagsEditor, Height = 70)]
        public HostManagerColumns DisplayColumns { get; set; }

        /// <summary>
        /// Has no Editor attribute, so option pages leave it out. The setter is private, so loading
        /// never replaces the list; it appends new Host objects read from child elements named
        /// Host.
        /// </summary>
        [ComponentModel.SaveRuleAttribute(Rule = ComponentModel.SaveRule.Collection, ChildType = typeof(Host))]
        public List<Host> Hosts { get; private set; }
    }
}
