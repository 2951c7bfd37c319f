/// <summary>
/// Holds a version string as a constant, which compilation copies into each caller.
/// </summary>
public static class VersionData {
    public const string Version = "1.1.0.0";
}
