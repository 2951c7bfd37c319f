/*
 * Enums for the recovery and window settings. Only members tagged with EnumName appear in
 * selection lists built from display names. Several members are aliases that share a number with
 * another, so a stored integer can be read under either name.
 */
using AldaVio.Startup.Resources;
using AldaVio.Configuration.ComponentModel;

namespace AldaVio.Configuration
{
    public enum OnLoadErrorAction
    {
        [EnumName("OnLoadErrorAction.None")]
        None,
        RenameAndLoadDefault,
        Exit,
        // 1, the stored default, tries the default folder before asking for another one.
        [EnumName("OnLoadErrorAction.TryLoadFromDefault")]
        TryLoadFromDefault = RenameAndLoadDefault,
        [EnumName("OnLoadErrorAction.ShowChangePathDialog")]
        ShowChangePathDialog = 3
    }

    public enum OnSaveErrorAction
    {
        Retry,
        SaveAsEmpty,
        Exit,
        // 0, the stored default, retries in a folder the user picks.
        [EnumName("OnSaveErrorAction.ShowChangePathDialog")]
        ShowChangePathDialog = Retry,
        [EnumName("OnSaveErrorAction.SaveDefaultLocation")]
        SaveDefaultLocation = 3
    }

    public enum WindowPositionSaveOption
    {
        [EnumName("WindowPositionSaveOption.AlwaysDefault")]
        AlwaysDefault,
        [EnumName("WindowPositionSaveOption.Save")]
        Save,
        /// <summary>
        /// Untagged aliases: 0 and 1 also go by these names, but lists show them only as
        /// AlwaysDefault and Save.
        /// </summary>
        WindowsControlled = AlwaysDefault,
        Restore = Save,
        UserSpecified = Save,
        [EnumName("WindowPositionSaveOption.AlwaysCentered")]
        AlwaysCentered = 2
    }

    public enum WindowStateSaveOption
    {
        [EnumName("WindowStateSaveOption.Never")]
        Never,
        /// <summary>
        /// Untagged, so not offered by that name; its value 1 is listed as OnlyMaximized.
        /// </summary>
        Maximized,
        [EnumName("WindowStateSaveOption.Normal")]
        Normal,
        [EnumName("WindowStateSaveOption.OnlyMaximized")]
        OnlyMaximized = Maximized,
        [EnumName("WindowStateSaveOption.OnlyMinimized")]
        OnlyMinimized = 3
    }
}
