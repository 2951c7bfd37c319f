/*
 * Holds the workspace settings shown on an options page, with the defaults set in the constructor
 * and editor metadata on each property. Language, theme and both strip positions are marked as
 * needing a restart; PromptDialogs is edited as flags.
 */
using System;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.Workspace.Configuration
{
    [Options(ShortName = "WorkspaceOptions.ShortName", LongName = "WorkspaceOptions.LongName", Category = "WorkspaceOptions.Category")]
    public sealed class WorkspaceOptions : Options
    {
        public WorkspaceOptions()
        {
            Language = "en-US";
            // Both confirmations are on by default, a combined value of 3.
            PromptDialogs = PromptDialogs.RemoveHost | PromptDialogs.ClearLog;
            // The chained assignment puts both the toolbar and the menu at the top.
            ToolbarPosition = MenuPosition = StripPosition.Top;
            Theme = VisualTheme.ApplicationControlled;
        }

        [Editor("WorkspaceOptions.Language", Editor = PropertyEditor.LanguageComboBox, RequiresRestart = true)]
        public string Language { get; set; }

        [Editor("WorkspaceOptions.Theme", RequiresRestart = true)]
        public VisualTheme Theme { get; set; }

        [Editor("WorkspaceOptions.ToolbarPosition", RequiresRestart = true)]
        public StripPosition ToolbarPosition { get; set; }

        [Editor("WorkspaceOptions.MenuPosition", RequiresRestart = true)]
        public StripPosition MenuPosition { get; set; }

        [Editor("WorkspaceOptions.PromptDialogs", Editor = PropertyEditor.FlagsEditor, ColSpan = true, Height = 50)]
        public PromptDialogs PromptDialogs { get; set; }
    }

    /// <summary>
    /// Top is the zero value, the same as the constructor's default.
    /// </summary>
    public enum StripPosition
    {
        [EnumName("StripPosition.Top")]
        Top,
        [EnumName("StripPosition.Bottom")]
        Bottom,
        [EnumName("StripPosition.Left")]
        Left,
        [EnumName("StripPosition.Right")]
        Right
    }

    /// <summary>
    /// System is the zero value, but the constructor chooses ApplicationControlled.
    /// </summary>
    public enum VisualTheme
    {
        [EnumName("VisualTheme.System")]
        System,
        [EnumName("VisualTheme.ApplicationControlled")]
        ApplicationControlled
    }

    /// <summary>
    /// The confirmations the program asks before an action.
    /// </summary>
    [Flags]
    public enum PromptDialogs
    {
        /// <summary>
        /// None turns off every confirmation.
        /// </summary>
        None = 0,
        [EnumName("PromptDialogs.RemoveHost")]
        RemoveHost = 1,
        [EnumName("PromptDialogs.ClearLog")]
        ClearLog = 2
    }
}
