/*
 * Collects parse errors; ToString gives a heading line and then one line per error, for example
 * Type=MissingValue;Source=-log.
 */
using System.Collections.Generic;
using System.Text;

namespace AldaVio.Startup.CommandLine
{
    public sealed class ErrorList : List<SwitchError>
    {
        public ErrorList()
        {
        }

        public override string ToString()
        {
            StringBuilder errorValue = new StringBuilder("Unable to read command line parameters:\r\n");
            foreach (SwitchError err in this)
            {
                errorValue.AppendLine(err.ToString());
            }

            return errorValue.ToString();
        }
    }
}
