namespace AldaVio.Integration{
    /// <summary>
    /// An integration of the program into a browser's link context menu
    /// </summary>
    public interface IBrowserIntegration{
        bool IsInstalled();
        bool IsAvailable();
        bool Install();
        bool Uninstall();
        bool Repair();
    }
}
