namespace AldaVio.Workspace.Forms
{
    /// <summary>
    /// Gives a cell the value it shows at paint time.
    /// </summary>
    public delegate T VariableValueCallBack<T>();
}
