/*
 * Names four kinds of error a command-line switch can have.
 */
namespace AldaVio.Startup.CommandLine
{
    public enum SwitchErrorType
    {
        UnrecognizedSwitch,
        MissingSwitch,
        MissingValue,
        InvalidArgumentType
    }
}
