using System;

namespace AldaVio.Workspace.ComponentModel
{
    /// <summary>
    /// Marks a static method taking an IPage and returning a State as the answer to a condition
    /// named in menu and toolbar item tags.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class EnableConditionAttribute : Attribute
    {
        public EnableConditionAttribute(EnableConditions condition)
        {
            Condition = condition;
        }

        public EnableConditions Condition { get; private set; }
    }

    public enum EnableConditions
    {
        HasCurrentOnlyOne,
        HasCurrentAny,
        HasAny,
        StatusBar,
        ToolBar,
        DownloadPage,
        FtpManagerPage,
        HostManagerPage,
        ActiveDownloads,
        NavigationPane,
        Log,
        NotWorking,
        HasParent,
        HasUri,
        CanStop
    }
}
