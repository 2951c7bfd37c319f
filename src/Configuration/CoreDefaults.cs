using AldaVio.Video.DataSource.PublicApi;
using AldaVio.Startup.Localization;
using AldaVio.Startup.Resources;
using AldaVio.Video.VideoEncoding;

namespace AldaVio.Configuration
{
    public enum OnLoadErrorAction
    {
        None,
        RenameAndLoadDefault,
        Exit
    }

    public enum OnSaveErrorAction
    {
        Retry,
        SaveAsEmpty,
        Exit,
    }

    public enum WindowPositionSaveOption
    {
        AlwaysDefault,
        Save,
    }

    public enum WindowStateSaveOption
    {
        Never,
        Maximized,
        Normal,
    }
}
