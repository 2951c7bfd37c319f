using AldaVio.Workspace;

namespace AldaVio.Startup
{
    /// <summary>
    /// What the running program holds for its parts: the main window.
    /// </summary>
    public sealed class ProgramEnvironment
    {
        internal ProgramEnvironment(Main mainForm)
        {
            MainForm = mainForm;
        }

        public Main MainForm { get; private set; }
    }
}
