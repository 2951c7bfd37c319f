using System;

namespace AldaVio.DownloadManager
{
    /// <summary>
    /// What the add-download dialog must do after UrlAnalyzer has read its input.
    /// </summary>
    [Flags]
    public enum RequiredActions
    {
        None = 0,
        AddEmptyDownload = 1,
        ClearCredentials = 2,
        ClearRenameValue = 4,
        SetCredentials = 8,
        SetHostDefaultData = 16,
        SetRenameValue = 32,
        UpdateInput = 64,
        UpdateLink = 128,
        UpdateLinkList = 256
    }
}
