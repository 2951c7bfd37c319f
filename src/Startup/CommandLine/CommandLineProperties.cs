/*
 * Switches the program accepts: a bare argument becomes Url, -minimize is a flag, and -log takes
 * the next argument as ErrorLog.
 */
namespace AldaVio.Startup.CommandLine
{
    public sealed class CommandLineProperties
    {
        public CommandLineProperties()
        {
        }

        [CommandLineAttribute("url", Default = true)]
        public string Url { get; set; }

        [CommandLineAttribute("minimize")]
        public bool Minimize { get; set; }

        [CommandLineAttribute("log")]
        public string ErrorLog { get; set; }
    }
}
