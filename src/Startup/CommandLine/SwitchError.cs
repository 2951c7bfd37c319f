/*
 * One rejected argument: Source holds its trimmed text and ErrorType the reason, which ToString
 * renders as, for example, Type=UnrecognizedSwitch;Source=-foo.
 */
using System;

namespace AldaVio.Startup.CommandLine
{
    public class SwitchError
    {
        const string ERROR_FORMAT = "Type={0};Source={1}";
        internal SwitchError(string source, SwitchErrorType errorType)
        {
            this.Source = source;
            this.ErrorType = errorType;
        }

        public override string ToString()
        {
            return String.Format(ERROR_FORMAT, ErrorType.ToString(), Source);
        }

        public string Source { get; private set; }

        public SwitchErrorType ErrorType { get; private set; }
    }
}
